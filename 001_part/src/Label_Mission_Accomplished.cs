/*
 * Hides the next button, the mission-complete label and the bar background at Start, and
 * Start_Mission_Accomplished shows all three again; if it is called before Start runs, Start hides
 * them once more.
 */
using UnityEngine;

public class Label_Mission_Accomplished : MonoBehaviour {
	
	public GameObject button_next;
	
	public GameObject label_misson_accomplished;
	
	public GameObject sprite_img_bar_bg;
	
	private void Start(){
		button_next.SetActive(false);
		label_misson_accomplished.SetActive(false);
		sprite_img_bar_bg.SetActive(false);
	}
	
	public void Start_Mission_Accomplished(){
		button_next.SetActive(true);
		label_misson_accomplished.SetActive(true);
		sprite_img_bar_bg.SetActive(true);
	}
	
}
