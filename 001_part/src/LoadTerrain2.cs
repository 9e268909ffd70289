/*
 * Sends the same three setup messages as LoadTerrain, in the same order, directly at Start without
 * loading any bundle; Info or Create_Player objects that are not found are skipped.
 */
using UnityEngine;

public class LoadTerrain2 : MonoBehaviour
{
    private void Start()
    {

		GameObject info = GameObject.Find("Info");
		if(info){
			info.SendMessage("_NewInfo", SendMessageOptions.DontRequireReceiver);
		}
		
		GameObject create_Player = GameObject.Find("Create_Player");
		if(create_Player){
			create_Player.SendMessage("_Create_Player", SendMessageOptions.DontRequireReceiver);
		}
		
		Camera.main.SendMessage("_Scene_Game", SendMessageOptions.DontRequireReceiver);
    }
}
