/*
 * Drives the mission-select screen. The selection is kept between 1 and the highest unlocked
 * mission, saved as "OPEN_MISSION", and announced through Set_Mission to other components on this
 * object. The arrow buttons step the selection, and Set_Button hides any arrow that would leave
 * the range.
 */
using UnityEngine;

public class Open_Mission : MonoBehaviour {
	
	public int open_mission;
	public int open_mission_max;
	public int open_mission_cur;
	
	public GameObject button_left;
	public GameObject button_right;
	public GameObject button_lock;
	public GameObject button_next;


	/// <summary>
	/// Both saved values are raised to at least 1. Example: MISSION 3 with OPEN_MISSION 0 gives
	/// selection 1, with the left arrow hidden and the right arrow shown.
	/// </summary>
	void Start () {
		open_mission = PlayerPrefs.GetInt("OPEN_MISSION");
		open_mission_max = PlayerPrefs.GetInt("MISSION");
		
		if(open_mission <= 0){
			open_mission = 1;
		}
		if(open_mission_max <= 0){
			open_mission_max = 1;
		}
		
		SendMessage("Set_Mission", open_mission, SendMessageOptions.DontRequireReceiver);
		
		Set_Button();
	}
	
	void Set_Button () {
		if(open_mission <= 1){
			button_left.SetActive(false);
		}else{
			button_left.SetActive(true);
		}
		
		if(open_mission_max <= open_mission){
			button_right.SetActive(false);
		}else{
			button_right.SetActive(true);
		}
		
		// Saving here keeps the stored selection in step with every arrow press.
		PlayerPrefs.SetInt("OPEN_MISSION", open_mission);
	}
	
	void MissionButton_Next () {
		SendMessage("Move_Scene", "Scene Animals", SendMessageOptions.DontRequireReceiver);
	}
	
	void MissionButton_Back () {
		SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
	}
	
	void MissionButton_Right () {
		open_mission++;
		Set_Button();
		SendMessage("Set_Mission", open_mission, SendMessageOptions.DontRequireReceiver);
	}
	
	void MissionButton_Left () {
		open_mission--;
		Set_Button();
		SendMessage("Set_Mission", open_mission, SendMessageOptions.DontRequireReceiver);
	}
}
