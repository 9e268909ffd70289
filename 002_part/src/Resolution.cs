/*
 * On load, screens at most 960 by 640 switch to fullscreen 480 by 320, then the main scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class Resolution : MonoBehaviour
{
	public virtual   void  Awake (){
		if(Screen.width <= 960 && Screen.height <= 640)
			Screen.SetResolution(480,320,true);
		
		Application.LoadLevel("Life Of Leopard Main");
	}
	
	public virtual   void  Main (){
	}
}
