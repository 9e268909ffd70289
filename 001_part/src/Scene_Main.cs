/*
 * Main menu scene: on start it records a device-language flag and first-launch defaults in
 * PlayerPrefs. Each button asks this GameObject to move to another scene and stores a GAME_TYPE
 * code from 0 to 3 for the chosen mode.
 */
using UnityEngine;

public class Scene_Main : MonoBehaviour {
	void Start () {
		string language = PlayerPrefs.GetString("LANGUAGE");
		Debug.Log("language: "+language);
		Debug.Log("Main MISSION: "+PlayerPrefs.GetInt("MISSION"));
		// SYSTEMLANGUAGE is only ever set to 1 here; it is not reset for other device languages.
		if(Application.systemLanguage == SystemLanguage.Korean){//Korean KR
			 PlayerPrefs.SetInt("SYSTEMLANGUAGE",1);
		}
		// FIRST_FLAG reads 0 until it is first set, so SELECT_ANIMALS_FOCUS is set to 1 once, on
		// the first launch.
		if(PlayerPrefs.GetInt("FIRST_FLAG") == 0){
			PlayerPrefs.SetInt("SELECT_ANIMALS_FOCUS",1);
			PlayerPrefs.SetInt("FIRST_FLAG",1);
		}
	}
	
	void Update () {
		
	}
	private void Button_LifeStory() {
		gameObject.SendMessage("Move_Scene","Scene Mission",SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("GAME_TYPE",0);
	}
	private void Button_Open_Mission() {
		gameObject.SendMessage("Move_Scene","Scene Open Mission",SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("GAME_TYPE",1);
	}
	private void Button_Open_Hunt_Animals() {
		gameObject.SendMessage("Move_Scene","Scene Open Hunt Animals",SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("GAME_TYPE",2);
	}
	
	/// <summary>
	/// Opens a store search page through the platform URL handler.
	/// </summary>
	private void Button_More() {
		Application.OpenURL("market://search?q=pub:SampleStudio");
	}
	
	private void Button_Exit() {
		Application.Quit();
	}
	private void Button_Animals_Status() {
		gameObject.SendMessage("Move_Scene","Scene Animals",SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("GAME_TYPE",3);
	}
}
