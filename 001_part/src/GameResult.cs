/*
 * Shows the end-of-mission screen: on Start it reads the mission outcome, mission number, game
 * type and run totals from PlayerPrefs, fills the labels, and hides either the retry or the next
 * button. A success in game type 0 below mission 24 also saves the next mission number under
 * "MISSION". The button handlers reuse the fields cached by Set_Result to pick a scene name, which
 * SendMessage hands to a Move_Scene receiver on the same GameObject.
 */
using UnityEngine;

public class GameResult : MonoBehaviour {

	public UILabel title;
	public UILabel content_played_time;
	public UILabel content_points;
	public UILabel content_animal_hunted;
	public UILabel content_points_total;
	public UILabel content_animal_hunted_total;

	public GameObject button_retry;
	public GameObject button_next;

	/// <summary>
	/// Any value above zero counts as success.
	/// </summary>
	private int mission_result;
	private int mission;
	private int game_type;

	void Start () {

		Set_Result ();
	}

	void Set_Result() {

		mission_result = PlayerPrefs.GetInt ("MISSION_RESULT");
		mission = PlayerPrefs.GetInt ("PLAY_MISSION");
		game_type = PlayerPrefs.GetInt ("GAME_TYPE");
		Debug.Log ("game_type: " + game_type);
		Debug.Log ("PLAY_MISSION: " + mission);
		if (mission_result > 0) {
			title.text = "MISSION SUCCESS";

			button_retry.SetActive (false);
			if (game_type == 0) {
				// From mission 24 upward nothing new is saved; instead, Button_Next sends that
				// success to the End scene.
				if (mission < 24) {
					Debug.Log ("game_type == 0 && mission < 24");
					PlayerPrefs.SetInt ("MISSION", mission+1);
				}
			}
			Debug.Log ("Set_Result: " + PlayerPrefs.GetInt ("MISSION"));
		} else {
			title.text = "MISSION FAILED";

			button_next.SetActive (false);
		}

		int played_time = PlayerPrefs.GetInt ("PLAYEDTIME");
		// The stored time is whole seconds; for example, 3725 splits into 1 hr, 2 mins and 5 sec.
		int hours = played_time / 3600;
		int minutes = (played_time % 3600) / 60;
		int seconds = (played_time % 3600) % 60;

		content_played_time.text = "PLAYED TIME:                        " + hours + " HRS     " + minutes + " MINS     " + seconds + " SEC";
		content_points.text = "POINTS PENALIZED:                   " + PlayerPrefs.GetInt ("POINTS");
		content_animal_hunted.text = "ANIMALS HUNTED:                    " + PlayerPrefs.GetInt ("ANIMALS_HUNTED");
		content_points_total.text = "TOTAL POINTS:                     " + PlayerPrefs.GetInt ("POINTS_TOTAL");
		content_animal_hunted_total.text = "TOTAL ANIMALS HUNTED:     " + PlayerPrefs.GetInt ("ANIMALS_HUNTED_TOTAL");
	}

	void Button_Next() {
		// The ending check covers game types 0 and 1 only; any other type always falls through to
		// the open hunt scene.
		if ((game_type == 0 || game_type == 1) && mission >= 24 && mission_result > 0) {
			SendMessage("Move_Scene", "End", SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetInt ("ENDFLAG", 1);
		} else if (game_type == 0) {
			SendMessage("Move_Scene", "Scene Mission", SendMessageOptions.DontRequireReceiver);
		} else if (game_type == 1) {
			SendMessage("Move_Scene", "Scene Open Mission", SendMessageOptions.DontRequireReceiver);
		} else {
			SendMessage("Move_Scene", "Scene Open Hunt Animals", SendMessageOptions.DontRequireReceiver);
		}
	}

	void Button_Main() {
		SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
	}
	
}
