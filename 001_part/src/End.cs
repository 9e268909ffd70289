/*
 * Builds the ending screen. It fills the label with an epilogue in the saved language, using NGUI
 * color tags, and keeps the next button hidden for three seconds. Button_Next then messages
 * Move_Scene with "Main".
 */
using UnityEngine;
using System.Collections;

public class End : MonoBehaviour {
	public GameObject button_next;
	public UILabel label;
	
	void Start () {
		Set_Label();
		StartCoroutine(Enabled_Button_Next());
	}
	
	void Set_Label()
	{
		// The saved value is compared with SystemLanguage names such as "Korean"; any other or
		// missing value falls through to English.
		string language = PlayerPrefs.GetString("LANGUAGE");
		
		if(language == SystemLanguage.Korean.ToString())
		{
			// A bracketed hex code sets the NGUI text color, and [-] goes back to the previous
			// color.
			label.text = "[FF0000]떠돌이 늑대[-]\n\n모든 이야기는 [FFAA00]위대한 늑대무리의 우두머리[-]를\n만나면서부터 시작되었지만\n[00A000]나의 이야기[-]의 끝은 아직 끝나지 않았다.\n\n계속...\n\n\n"; 
		}
		else if(language == SystemLanguage.Japanese.ToString())
		{
			label.text = "[FF0000]さすらい狼[-]\n\nすべての物語は[FFAA00]偉大な狼群れのボス[-]との出会いから始まったが、\n[00A000]私の物語はまだ終わっていない。[-]\n\n[CCCC66]継続...[-]\n\n\n"; 
		}
		else if(language == SystemLanguage.Russian.ToString())
		{
			label.text = "[FF0000]Я был бродящим волком.[-]\n\nМоя история началась с встречи с великим вождем волков\n[00A000]еще не закончилась до сих пор.[-]\n\n[CCCC66]продолжение...[-]\n\n\n";
		}
		else if(language == SystemLanguage.German.ToString())
		{
			label.text = "[FF0000]wandernder Wolf[-]\n\nAlle Geschichten haben mit der Begegnung mit dem Leitwolf des Rudels angefangen. Aber nun ist es nicht das Ende der Geschichte.\n\n[CCCC66]Fortsetzung...[-]\n\n\n"; 
		}
		else
		{
			label.text = "[FF0000]wandering wolf[-]\n\nAll the stories began after meeting [FFAA00]the great head \nof the wolf pack[-] \nbut [00A000]my story[-] has not ended yet. \nContinue…\n\n\n\n"; 
		}	
	}
	
	void Button_Next()
	{
		SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator Enabled_Button_Next()
	{
		button_next.SetActive(false);
		// WaitForSeconds runs on scaled time, so while timeScale is 0 the button stays hidden.
		yield return new WaitForSeconds(3);
		button_next.SetActive(true);
	}
}
