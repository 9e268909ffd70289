/*
 * Button_Click stops game time, shows the menu and hides the attack and joystick controls; Resume
 * starts game time again, hides the menu and shows those controls again.
 */
using UnityEngine;

public class Button_Menu : MonoBehaviour {
	public GameObject menu;
	public GameObject button_attack;
	public GameObject button_joystick;
	private bool button_flag;
	
	
	
	void Start()
	{
		// The menu always begins hidden, whatever its state in the scene.
		menu.SetActive(false);
	}
	
	void Button_Click()
	{
		Time.timeScale = 0f;
		
		menu.SetActive(true);
		
		button_attack.SetActive(false);
		button_joystick.SetActive(false);
	}
	
	void Resume()
	{
		Debug.Log("Resume");
		Time.timeScale = 1f;
		menu.SetActive(false);
		
		button_attack.SetActive(true);
		button_joystick.SetActive(true);
	}
	
	void Update()
	{
		
	}
}
