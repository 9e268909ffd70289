/*
 * Lets the player cycle hunt targets with left and right buttons, wrapping at both ends, and aims
 * the main camera at the chosen one. The index is saved in PlayerPrefs, so it survives scene
 * changes. Next and Back move scenes by sending Move_Scene to this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Scene_Open_Hunt_Animals : MonoBehaviour
{
	public  Transform[]  animals ;
	private  int  select_open_hunt_animal_cur ;
	
	public virtual   void  Start (){
		select_open_hunt_animal_cur = PlayerPrefs.GetInt("OPEN_HUNT_ANIMAL_CUR");
		SetCamaraTarget();
	}
	
	public virtual   void  Update (){}
	
	public   void  SetCamaraTarget (){
		Camera.main.SendMessage("SetTarget", animals[select_open_hunt_animal_cur], SendMessageOptions.DontRequireReceiver);
	}	
	
	public   void  Button_Next (){
		SendMessage("Move_Scene", "Scene Animals", SendMessageOptions.DontRequireReceiver);
	}
	
	public   void  Button_Back (){
		SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
	}
	
	public   void  Button_Right (){
		select_open_hunt_animal_cur += 1;
		if( select_open_hunt_animal_cur >= animals.Length )
			select_open_hunt_animal_cur = 0;
		
		Set_select_open_hunt_animal_cur();
	}
	
	public   void  Button_Left (){
		select_open_hunt_animal_cur -= 1;
		if( select_open_hunt_animal_cur < 0 )
			select_open_hunt_animal_cur = animals.Length - 1;
		
		Set_select_open_hunt_animal_cur();
	}
	
	public   void  Set_select_open_hunt_animal_cur (){
		PlayerPrefs.SetInt("OPEN_HUNT_ANIMAL_CUR", select_open_hunt_animal_cur);
		// The animal selection screen reads this second key to choose the hunt scene, so both keys
		// hold the same index.
		PlayerPrefs.SetInt("OPEN_HUNT_ANIMALS", select_open_hunt_animal_cur);
		
		SetCamaraTarget();
	}
	
	public virtual   void  Main (){
	}
}
