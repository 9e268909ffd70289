/*
 * Spawns the player animal when _Create_Player is received. Saved game type and mission pick the
 * prefab and the spawn point. The spawned animal gets its saved skin and is handed to the main
 * camera and the Info object, and then this spawner removes itself.
 */
using UnityEngine;

public class Create_Player : MonoBehaviour {
	public int create_number;
	
	public GameObject[] player;
	public Transform[] create_position;
	
	public NewInfo info;
	
	void _Create_Player()
	{
		info = GameObject.Find("Info").GetComponent<NewInfo>();
		
		int curMission = PlayerPrefs.GetInt ("MISSION");
		
		// Type 0 maps mission 6 to prefab 1, mission 14 to prefab 18 and every other mission to 0.
		// Type 1 uses the selected animal at the OPEN_MISSION point, and type 2 uses it at point
		// 0. Any other type keeps the inspector's create_number and the MISSION point.
		if (PlayerPrefs.GetInt ("GAME_TYPE") == 0) 
		{
			if(curMission == 6)
				create_number = 1;
			else if(curMission == 14)
				create_number = 18;
			else
				create_number = 0;
		} 
		else if (PlayerPrefs.GetInt ("GAME_TYPE") == 1) 
		{
			create_number = PlayerPrefs.GetInt ("SELECTE_ANIMAL");
			curMission = PlayerPrefs.GetInt ("OPEN_MISSION");
		}
		else if (PlayerPrefs.GetInt ("GAME_TYPE") == 2) 
		{
			create_number = PlayerPrefs.GetInt ("SELECTE_ANIMAL");
			curMission = 0;
		}
		
		// An empty spawn slot falls back to the first point, but the mission index must still be
		// within the array.
		Transform create_pos = create_position[curMission];
		
		if(create_pos == null)
			create_pos = create_position[0];
		
		GameObject tPlayer = Instantiate(player[create_number], create_pos.position, create_pos.rotation) as GameObject;
		string texName = null;
		if(create_number == 0)
		{
			texName = PlayerPrefs.GetString ("SELECTE_ANIMAL_WOLF");
			// GetString returns an empty string for a missing key, so a player with no saved
			// choice gets the default skin.
			if(texName == string.Empty)
				texName = "STANDARD_WOLF_0";
			tPlayer.SendMessage("Set_Texture", texName, SendMessageOptions.DontRequireReceiver);
		}
		else if(create_number == 1)
		{
			texName = PlayerPrefs.GetString ("SELECTE_ANIMAL_RABBIT");
			if(texName == string.Empty)
				texName = "Rabbit_0";
			tPlayer.SendMessage("Set_Texture", texName, SendMessageOptions.DontRequireReceiver);
		}
		else if(create_number == 2)
		{
			texName = PlayerPrefs.GetString ("SELECTE_ANIMAL_CHICKEN");
			if(texName == string.Empty)
				texName = "Chicken_Diffuse_0";
			tPlayer.SendMessage("Set_Texture", texName, SendMessageOptions.DontRequireReceiver);
		}
		
		Camera.main.SendMessage("SetTarget", tPlayer,SendMessageOptions.DontRequireReceiver);
		info.SendMessage("SetTarget", tPlayer,SendMessageOptions.DontRequireReceiver);
		
		// Instantiate adds "(Clone)" to the name. The elephant gets a camera range of 8 to 13 on
		// whichever controller CameraCheck leaves active for this platform.
		if(tPlayer.name == "Elephant Player(Clone)")
		{
			if(Application.platform == RuntimePlatform.OSXEditor)
			{
				SimpleRpgCamera cam = Camera.main.GetComponent<SimpleRpgCamera>();
				cam.minDistance = 8;
				cam.maxDistance = 13;
			}
			else
			{
				MobileSimpleRpgCamera cam = Camera.main.GetComponent<MobileSimpleRpgCamera>();
				cam.minDistance = 8;
				cam.maxDistance = 13;
			}
			
		}
		
		// Removing the spawner means the player is created only once.
		Destroy(gameObject);
	}
}
