/*
 * Runs one mission scene: it sets up the HUD, drives a four-step touch tutorial when the shared
 * NewInfo object's purpose_number is 0, and ends the mission as failed or accomplished. The init
 * method finds NewInfo and the radar, then either starts the tutorial or plays the objective label
 * animation. Update moves the tutorial forward only after each control has been used without a
 * break for a set time, and Enabled_Attack drives step 3. Both end paths hide the HUD, put every
 * AIBehaviors object to Idle and switch it off, set info.game_end_flag, and write the result, play
 * time and mission number to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Scene_Game : MonoBehaviour {

#region Menu
	public GameObject gameUI;
	public GameObject menu_game;
	public GameObject objective;
	public GameObject gameOver;

	/// <summary>
	/// Must run before Update can do anything, because Update returns while info is null. The
	/// whole-second start time is later subtracted from Time.time to get PLAYEDTIME.
	/// </summary>
	private void _Scene_Game(){
		time_Start_Game = (int)Time.time;
		
		radarSystem = GetComponent<RadarSystem>();
		info = GameObject.FindGameObjectWithTag("Info").GetComponent<NewInfo>();
		
		if(info.purpose_number == 0){
			
			joystick = gameUI.GetComponentInChildren<UIJoystick>();
			
			player.SendMessage("Set_tutorial_flag",true,SendMessageOptions.DontRequireReceiver);
			
		}
		
		menu_game.SetActive(false);
		if(player){
			player.SendMessage("SetCharacterHUD",false,SendMessageOptions.DontRequireReceiver);
		}
		
		if(info.purpose_number == 0){
			if(tutorial_step == -1){
				tutorial_step = 0;
				// Set_GameUI(false) hides every HUD part, and the gameUI root is then switched
				// back on, so only the joystick and the labels that Show_Label picks are usable.
				Set_GameUI(false);
				gameUI.SetActive(true);
				button_Attack.SetActive(false);
				
				Show_Label(0);
				Set_TutorialContent();
			}
		}else{
			
			// In missions 6 and 14 a second objective label is animated alongside the first.
			StartCoroutine(Enabled_Objective(label_objective));
			
			if(info.purpose_number == 6 || info.purpose_number == 14){
				StartCoroutine(Enabled_Objective(label_objective2));
			}
		}
	}
	
	private void Set_GameOver(bool flag) {
		// Mission 18 counts a game over as success, so it skips the failure bookkeeping below
		// completely.
		if(info.purpose_number == 18){
			
			Mission_Accomplished();
			return;
		}else{
			gameOver.SetActive(flag);
		}
		
		// Set_GameUI disables both drag textures, and they are turned back on straight after, so
		// the end screen still allows camera move and zoom.
		Set_GameUI(!flag);
		
		Search_Target_Animal_ChangeActiveState("Idle");
		Search_Target_Animal_SetActive(false);
		texture_Move.enabled = true;
		texture_Zoom.enabled = true;
		objective.SetActive(false);
		info.progressBar.gameObject.SetActive(false);
		info.End_Label_Time();
		info.game_end_flag = true;
		if(flag){
			 if(player){
				player.SendMessage("Set_StateIDLE",SendMessageOptions.DontRequireReceiver);
			}
		}
		// MISSION_RESULT 0 marks failure. PLAYEDTIME is whole seconds: a start of 12.7 s is stored
		// as 12, so an end at 95.3 s gives 95 − 12 = 83.
		PlayerPrefs.SetInt("MISSION_RESULT",0);
		
		PlayerPrefs.SetInt("PLAYEDTIME", (int)Time.time - time_Start_Game);
		PlayerPrefs.SetInt("PLAY_MISSION", info.purpose_number);
		
	}
	
	private void Button_Menu() {
		// timeScale 0 also freezes the WaitForSeconds in Enabled_Objective until play resumes.
		Time.timeScale = 0;
		menu_game.SetActive(true);
		Set_GameUI(false);
	}
	
	private void Button_Objective_Open() {
		Time.timeScale = 0;
		objective.SetActive(true);
		Set_GameUI(false);
	}
	
	private void Button_Objective_Close() {
		Time.timeScale = 1;
		objective.SetActive(false);
		Set_GameUI(true);
		// Reopening the panel plays the label again: it shows for 3 seconds, then its tweens run.
		StartCoroutine(Enabled_Objective(label_objective));
		
	}
	
	private void Search_Target_Animal_ChangeActiveState(string state) {
		
		AIBehaviors[] animals = 
			FindObjectsOfType(typeof(AIBehaviors)) as AIBehaviors[];
		
		foreach (AIBehaviors animal in animals) {
			// In mission 5 only the object named Beast_Wolf_Boss_Hunt_Rabbit(Clone) is sent into
			// Seek. Every other state goes to all animals.
			if (info.purpose_number == 5 && state == "Seek") {
				if(animal.name == "Beast_Wolf_Boss_Hunt_Rabbit(Clone)"){
					animal.ChangeActiveStateByName(state);
				}
			}else{
				animal.ChangeActiveStateByName(state);
			}
			
		}
		
			
	}
	private void Search_Target_Animal_SetActive(bool flag) {
		AIBehaviors[] animals = 
			FindObjectsOfType(typeof(AIBehaviors)) as AIBehaviors[];
		
		foreach (AIBehaviors animal in animals) {
			animal.SetActive(flag);
		}
		
			
	}
	
	
	void ExitGame_Yes(){
		SendMessage("Move_Scene","Main",SendMessageOptions.DontRequireReceiver);
		Time.timeScale = 1;
	}
	void ExitGame_No(){
		// Leaves the game paused with the menu panel showing again.
		exitGame.SetActive(false);
		Time.timeScale = 1;
		menu_game.SetActive(true);
		Time.timeScale = 0;
		
	}
	void ExitGame() {
		exitGame.SetActive(true);
		Time.timeScale = 1;
		menu_game.SetActive(false);
		
		Time.timeScale = 0;
	}
	/// <summary>
	/// Resume shows the HUD and Button_Objective_Open hides it again, so the net effect is the
	/// objective panel shown, the menu closed and the game paused.
	/// </summary>
	private void Button_Objective() {
		Resume();
		Button_Objective_Open();
	}
	
	private void Resume() {
		Time.timeScale = 1;
		menu_game.SetActive(false);
		Set_GameUI(true);
	}
	
	/// <summary>
	/// Reached through Set_GameOver in mission 18 and through Enabled_Eat. MISSION_RESULT 1 marks
	/// success.
	/// </summary>
	private void Mission_Accomplished() {
		Debug.Log("Mission_Accomplished");
		Label_Mission_Accomplished labelMissionAccomplished = 
			FindObjectOfType(typeof(Label_Mission_Accomplished)) as Label_Mission_Accomplished;
		labelMissionAccomplished.Start_Mission_Accomplished();
		
		if(player){
			Debug.Log("player: "+player);
			player.SendMessage("Set_isControllable",false,SendMessageOptions.DontRequireReceiver);
			
			// In missions 6 and 14 the player goes idle; in all other missions the player howls.
			if(info.purpose_number == 6 || info.purpose_number == 14){
				player.SendMessage("Set_StateIDLE",SendMessageOptions.DontRequireReceiver);
			}else{
				player.SendMessage("PlayHowl",SendMessageOptions.DontRequireReceiver);
			}
		}
		
		Set_GameUI(false);
		// As in Set_GameOver, the drag textures stay enabled after the HUD is hidden.
		texture_Move.enabled = true;
		texture_Zoom.enabled = true;
		Search_Target_Animal_ChangeActiveState("Idle");
		Search_Target_Animal_SetActive(false);
	
		info.game_end_flag = true;
		PlayerPrefs.SetInt("PLAYEDTIME", (int)Time.time - time_Start_Game);
		PlayerPrefs.SetInt("PLAY_MISSION", info.purpose_number);
		
		PlayerPrefs.SetInt("MISSION_RESULT",1);
	}
	
	
	
	/// <summary>
	/// Turns every HUD part on or off together; texture_Move and texture_Zoom are used on both
	/// branches. Showing the HUD also resets the joystick so it does not keep an old offset.
	/// </summary>
	private void Set_GameUI(bool flag){
		if(flag){
			gameUI.SetActive(true);
			UIJoystick joystickComp = gameUI.GetComponentInChildren<UIJoystick>();
			joystickComp.SendMessage("ResetJoystick",SendMessageOptions.DontRequireReceiver);
			texture_Move.enabled = true;
			texture_Zoom.enabled = true;
			button_menu.SetActive(true);
			label_objective.SetActive(true);
			if(radarSystem){
				radarSystem.enabled = true;
			}
			Camera.main.SendMessage("CharacterHUD_SetOnOff",true,SendMessageOptions.DontRequireReceiver);
			
		}else{
			gameUI.SetActive(false);
			texture_Move.enabled = false;
			texture_Zoom.enabled = false;
			button_menu.SetActive(false);
			label_objective.SetActive(false);
			if(radarSystem){
				radarSystem.enabled = false;
			}
			Camera.main.SendMessage("CharacterHUD_SetOnOff",false,SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// The collider is off while the label is shown, so it cannot be tapped during the 3-second
	/// scaled-time wait, which pauses while timeScale is 0. After the wait the tweens run and taps
	/// are allowed again.
	/// </summary>
	IEnumerator Enabled_Objective(GameObject label) {
		
		label.GetComponent<UILabel>().enabled = true;
		if(label.GetComponent<BoxCollider>()){
			label.GetComponent<BoxCollider>().enabled = false;
		}
		yield return new WaitForSeconds(3);
		label.GetComponent<TweenPosition>().enabled = true;
		label.GetComponent<TweenScale>().enabled = true;
		if(label.GetComponent<BoxCollider>()){
			label.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public GameObject label_objective;
	public GameObject label_objective2;
	
	public GameObject button_menu;
	
	/// <summary>
	/// Runs only in tutorial mode (purpose_number 0). Steps 0–2 each need their input held without
	/// a break: the first frame stores time_start, later frames check the elapsed time, and any
	/// frame without input clears time_flag. Example for step 0: the stick moves at 10.0 s, 10.5 s
	/// is not enough, and at 11.0 s 1.0 + 10.0 ≤ 11.0, so step 1 starts.
	/// </summary>
	void Update () {
		if(info == null || info.purpose_number > 0){
			return;
		}
		if(tutorial_step == 0){
			if(joystick.position.x != 0 || joystick.position.y != 0){
				if(!time_flag){
					time_start = Time.time;
				}else if(1.0f + time_start <= Time.time){
					tutorial_step = 1;
					time_flag = false;
					time_start = 0;
					Enabled_Texture_Move(true);
					Set_TutorialContent();
					
					return;
				}
				time_flag = true;
			}else{
				time_flag = false;
			}
		}else if(tutorial_step == 1){
			dragTexture();
			if(drag_Flag){
				if(!time_flag){
					time_start = Time.time;
				}else if(0.5f + time_start <= Time.time){
					tutorial_step = 2;
					time_flag = false;
					time_start = 0;
					Set_Texture_Color(texture_Move,0);
					Enabled_Texture_Zoom(true);
					Set_TutorialContent();

					return;
				}
				time_flag = true;
			}else{
				time_flag = false;
			}	
		}else if(tutorial_step == 2){
			dragTexture_Zoom();
			if(drag_Flag){
				if(!time_flag){
					time_start = Time.time;
				}else if(0.2f + time_start <= Time.time){
					tutorial_step = 3;
					time_flag = false;
					time_start = 0;
					Set_Texture_Color(texture_Zoom,0);
					button_Attack.SetActive(true);
					Show_Label(3);
					Set_TutorialContent();
					return;
				}
				time_flag = true;
			}else{
				time_flag = false;
			}	
		}else if(tutorial_step == 4){
			
			GetComponent<RadarSystem>().enabled = true;
			
			info.SendMessage("Search_Target_Animal","Rabbit(Clone)",SendMessageOptions.DontRequireReceiver);
			Camera.main.SendMessage("CharacterHUD_SetOnOff",true,SendMessageOptions.DontRequireReceiver);
			tutorial_step = 5;
		}
    }
	
	/// <summary>
	/// Any LANGUAGE value that does not match the Korean, Japanese, Russian or German enum names,
	/// including an empty one, falls through to English. Labels are looked up by GameObject name,
	/// and steps outside 0–3 leave the text as it is.
	/// </summary>
	private void Set_TutorialContent(){
		string language = PlayerPrefs.GetString("LANGUAGE");
		Debug.Log("Set_TutorialContent language: "+language);
		
		if(language == SystemLanguage.Korean.ToString()){//Korean KR
			if(tutorial_step == 0){
				UILabel label = GameObject.Find("Label Move").GetComponent<UILabel>();
				UILabelContent(label, "이동");
			}else if(tutorial_step == 1){
				UILabel label = GameObject.Find("Label Drag_Texture_Move").GetComponent<UILabel>();
				UILabelContent(label, "[FFAA00]카메라 조작지역[-]\n스크린 터치 & 좌우로 드래그");
			}else if(tutorial_step == 2){
				UILabel label = GameObject.Find("Label Drag_Texture_Zoom").GetComponent<UILabel>();
				UILabelContent(label, "카메라 줌 인/줌 아웃");
			}else if(tutorial_step == 3){
				UILabel label = GameObject.Find("Label Attack").GetComponent<UILabel>();
				UILabelContent(label, "공격");
			}
		}else if(language == SystemLanguage.Japanese.ToString()){//Japanese JP
			if(tutorial_step == 0){
				UILabel label = GameObject.Find("Label Move").GetComponent<UILabel>();
				UILabelContent(label, "移動");
			}else if(tutorial_step == 1){
				UILabel label = GameObject.Find("Label Drag_Texture_Move").GetComponent<UILabel>();
				UILabelContent(label, "[FFAA00]カメラの操作エリア[-]\n画面タッチ＆左右にドラッグ");
			}else if(tutorial_step == 2){
				UILabel label = GameObject.Find("Label Drag_Texture_Zoom").GetComponent<UILabel>();
				UILabelContent(label, "カメラのズーム/ズームアウト");
			}else if(tutorial_step == 3){
				UILabel label = GameObject.Find("Label Attack").GetComponent<UILabel>();
				UILabelContent(label, "攻撃");
			}
		}else if(language == SystemLanguage.Russian.ToString()){//Russian RU
			if(tutorial_step == 0){
				UILabel label = GameObject.Find("Label Move").GetComponent<UILabel>();
				UILabelContent(label, "движение ");
			}else if(tutorial_step == 1){
				UILabel label = GameObject.Find("Label Drag_Texture_Move").GetComponent<UILabel>();
				UILabelContent(label, "[FFAA00]Управление камерой область[-]\nНажмите и перетащите экран");
			}else if(tutorial_step == 2){
				UILabel label = GameObject.Find("Label Drag_Texture_Zoom").GetComponent<UILabel>();
				UILabelContent(label, "Камера зум / уменьшения");

			}else if(tutorial_step == 3){
				UILabel label = GameObject.Find("Label Attack").GetComponent<UILabel>();
				UILabelContent(label, "нападение");
			}
		}else if(language == SystemLanguage.German.ToString()){//German GE
			if(tutorial_step == 0){
				UILabel label = GameObject.Find("Label Move").GetComponent<UILabel>();
				UILabelContent(label, "Bewegung");
			}else if(tutorial_step == 1){
				UILabel label = GameObject.Find("Label Drag_Texture_Move").GetComponent<UILabel>();
				UILabelContent(label, "[FFAA00]Kamera bewegen Umgebung[-]\nBildschirm Touch und Drag");
			}else if(tutorial_step == 2){
				UILabel label = GameObject.Find("Label Drag_Texture_Zoom").GetComponent<UILabel>();
				UILabelContent(label, "Kamera-Zoom in/out");
			}else if(tutorial_step == 3){
				UILabel label = GameObject.Find("Label Attack").GetComponent<UILabel>();
				UILabelContent(label, "Angriff");
			}
		}else{//English
			if(tutorial_step == 0){
				UILabel label = GameObject.Find("Label Move").GetComponent<UILabel>();
				UILabelContent(label, "MOVE");
			}else if(tutorial_step == 1){
				UILabel label = GameObject.Find("Label Drag_Texture_Move").GetComponent<UILabel>();
				UILabelContent(label, "[FFAA00]Camera Move Area[-]\nScreen Touch And Drag Left/Right");
			}else if(tutorial_step == 2){
				UILabel label = GameObject.Find("Label Drag_Texture_Zoom").GetComponent<UILabel>();
				UILabelContent(label, "Camera Zoom In/Out");
			}else if(tutorial_step == 3){
				UILabel label = GameObject.Find("Label Attack").GetComponent<UILabel>();
				UILabelContent(label, "Attack");
			}
		}
	}
	private void UILabelContent(UILabel label, string content){
		label.text = content;
	}
	
	public GUITexture texture_Move;
	public GUITexture texture_Zoom;
	
	/// <summary>
	/// Partly shows the texture at alpha 0.2 while its step is being taught; reaching the next step
	/// sets the alpha to 0.
	/// </summary>
	private void Enabled_Texture_Move(bool flag){
		texture_Move.enabled = flag;
		Set_Texture_Color(texture_Move,0.2f);
		Show_Label(1);
	}
	
	private void Enabled_Texture_Zoom(bool flag){
		texture_Zoom.enabled = flag;
		Set_Texture_Color(texture_Zoom,0.2f);
		Show_Label(2);
	}
	
	/// <summary>
	/// Has an effect only at tutorial step 3, so a repeated call does nothing. Show_Label(99) is
	/// past the end of the label array, so it hides every tutorial label.
	/// </summary>
	private void Enabled_Attack(){
		if(tutorial_step == 3){
			Show_Label(99);
			tutorial_step = 4;
			label_objective.SetActive(true);
			StartCoroutine(Enabled_Objective(label_objective));
		}
	}
	
	
	private void Enabled_Eat(){
		
		Mission_Accomplished();
	}
	
	/// <summary>
	/// Scratch copy, needed because a GUITexture colour has to be read, changed and written back as
	/// a whole.
	/// </summary>
	Color color = Color.black; 
	
	private void Set_Texture_Color(GUITexture texture, float a){
		color = texture.color;
		color.a = a;
		texture.color = color;
	}
	/// <summary>
	/// Shows only tutorial_label[num]. Any num outside the array hides them all.
	/// </summary>
	private void Show_Label(int num){
		for(int i = 0; i < tutorial_label.Length; i++){
			tutorial_label[i].SetActive(false);
			
			if( i == num ){
				tutorial_label[i].SetActive(true);
			}
		}
	}
	

	/// <summary>
	/// drag_Flag is cleared every frame and set only when the finger that began on texture_Move
	/// moves while still over it. The loop stops at the first Began, Moved or Ended event that
	/// matches.
	/// </summary>
	private void dragTexture() {
		
		if( texture_Move == null || texture_Move.enabled == false){
			return;
		}
		
        int i = 0; 
		drag_Flag = false;
        for (; i < Input.touchCount; i++) {
			
            if (Input.GetTouch(i).phase == TouchPhase.Began) {
		    	if (texture_Move.HitTest(Input.GetTouch(i).position)) {
					drag_begin = true;
					drag_ID = Input.GetTouch(i).fingerId;
				    break;
				}
			}else if(Input.GetTouch(i).phase == TouchPhase.Moved){
				if(texture_Move.HitTest(Input.GetTouch(i).position)){
					if( drag_ID == Input.GetTouch(i).fingerId && drag_begin == true){
						drag_Flag = true;
						break;
					}
				}
			}else if(Input.GetTouch(i).phase == TouchPhase.Ended){
				if( drag_ID == Input.GetTouch(i).fingerId && drag_begin == true){
					drag_begin = false;
					break;
				}
			}
        }
    }
	
	/// <summary>
	/// Same tracking as dragTexture but for texture_Zoom, with its own begin flag and finger id. It
	/// shares drag_Flag, which Update reads only in the step that calls it.
	/// </summary>
	private void dragTexture_Zoom() {
		
		if( texture_Zoom == null || texture_Zoom.enabled == false){
			return;
		}
		
        int i = 0; 
		drag_Flag = false;
        for (; i < Input.touchCount; i++) {
			
            if (Input.GetTouch(i).phase == TouchPhase.Began) {
		    	if (texture_Zoom.HitTest(Input.GetTouch(i).position)) {
					drag_zoom_begin = true;
					drag_zoom_ID = Input.GetTouch(i).fingerId;
				    break;
				}
			}else if(Input.GetTouch(i).phase == TouchPhase.Moved){
				if(texture_Zoom.HitTest(Input.GetTouch(i).position)){
					if( drag_zoom_ID == Input.GetTouch(i).fingerId && drag_zoom_begin == true){
						drag_Flag = true;
						break;
					}
				}
			}else if(Input.GetTouch(i).phase == TouchPhase.Ended){
				if( drag_zoom_ID == Input.GetTouch(i).fingerId && drag_zoom_begin == true){
					drag_zoom_begin = false;
					break;
				}
			}
        }
    }
	
	/// <summary>
	/// Hold timer state shared by all tutorial steps and reset on each step change.
	/// </summary>
	bool time_flag = false;
	float time_start = 0;
	
	bool drag_Flag = false;
	bool drag_begin = false;
	int  drag_ID = 0;
	
	bool drag_zoom_begin = false;
	int  drag_zoom_ID = 0;
	
	public GameObject button_Attack;
	public GameObject[] tutorial_label;
	
	public float playerTime;
	
	private void MissionAccomplished_Button_Next() {
		info.SendMessage("Move_Scene","Scene Game Result",SendMessageOptions.DontRequireReceiver);
	}
	
	GameObject player;
	
	public GameObject[] player_animals;
	
	/// <summary>
	/// Player target used for the SendMessage calls above. Those calls, apart from the one in the
	/// tutorial branch of the init method, check it for null first.
	/// </summary>
	private void SetTarget(GameObject _player){
		player = _player;
	}
	
	
	RadarSystem radarSystem;
	
	public GameObject exitGame;
	
	private NewInfo info;
	
	private UIJoystick joystick;
	
	private int time_Start_Game;
	
	private int tutorial_step = -1;

#endregion
}
