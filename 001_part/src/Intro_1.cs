/*
 * Shows the intro story text in the player's chosen language and keeps the next button hidden for
 * three seconds. Pressing next records that the intro was played and asks this object to move to
 * the Main scene.
 */
using UnityEngine;
using System.Collections;

/* 인트로 씬 라벨 초기화 */
public class Intro_1 : MonoBehaviour {
	
	public GameObject button_next;
	
	/// <summary>
	/// Story text uses NGUI colour markup: a bracketed hex code starts a colour and [-] ends it.
	/// </summary>
	public UILabel label;
	
	private void Start(){
		Set_Label();
		
		StartCoroutine(Enabled_Button_Next());
	}
	
	// 언어에 따라 설정 텍스트 뿌리기
	private void Set_Label(){
		 // A missing LANGUAGE key returns an empty string, which matches no language name and so
		 // falls through to English.
		 string Lang = PlayerPrefs.GetString("LANGUAGE");
		
		
		
		// The stored value is compared with SystemLanguage enum names, so it has to be saved in
		// that form, for example "Korean", not as a locale code.
		if(Lang == SystemLanguage.Korean.ToString()) { 
    		label.text = "[FF0000]운명적인 만남[-]\n\n나는 떠돌이 늑대였다.\n어느 날 사악한 늑대무리에게 쫓기던 나를 구해준\n위대한 늑대무리의 우두머리를 만나기 전까지는…\n\n늑대 무리의 우두머리가 되기 위한 [FFAA00]나의 이야기는\n지금부터 시작[-]된다.\n\n\n\n";
		}else if(Lang == SystemLanguage.Japanese.ToString()) { 
    		label.text = "[FF0000]運命的な出会い[-]\n\n私はさすらい狼だった。\nある日、邪悪な狼の群れに追われていた私を救ってくれた \n偉大な狼の群れのボスに会う前までは...。\n[FFAA00]狼の群れのボスになるための私の物語は今から始まる。[-]\n\n\n\n";
		}else if(Lang == SystemLanguage.Russian.ToString()) { 
    		label.text = "[FF0000]Судьбоносная встреча[-]\n\nЯ был бродящим волком.\nОднажды до встречи с великим вождем волчьей стаи,\nкоторая спас меня от злых волков…\n[FFAA00]Сейчас начинается моя история, чтобы стать вождем волчьей стаи.[-]\n\n\n\n";
		}else if(Lang == SystemLanguage.German.ToString()) { 
    		label.text = "[FF0000]Eine schicksalshafte Begegnung[-]\n\nIch war ein wandernder Wolf\nfolgen von bösen Wölfen, bevor ich eines Tages gerettet wurde vom großen Leitwolf eines Rudels.\n[FFAA00]Nun beginnt meine Geschichte, wie ich zum Leitwolf des Rudels aufgestiegen bin.[-]\n\n\n\n";
		}else { // 모두 아니면 영어
    		label.text = "[FF0000]It was an encounter of destiny.[-]\n\nI was a wandering wolf.\nIt was until the day when I came across the head of the wolf pack\nwhich saved me from the evil group of other wolves.\n\n[FFAA00]The story of how I fought to become[-] the head of the wolf pack\nstarts here.\n\n\n\n";
		}   
	}
	
	private void Button_Next(){
		// Sets the intro flag to 1 before asking for the scene change.
		PlayerPrefs.SetInt("INTRO_PLAY", 1);
		
		// DontRequireReceiver keeps this from failing when no component on this object handles
		// Move_Scene.
		gameObject.SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
	}
	
	private IEnumerator Enabled_Button_Next(){ // 잠시 있다가 버튼 보이기: 3초
		
		button_next.SetActive(false);
		
		yield return new WaitForSeconds(3f);
		
		button_next.SetActive(true);
	}
}
