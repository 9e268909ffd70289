/*
 * On start, moves this object to the spawn point whose index is the saved "MISSION", when that
 * slot is set.
 */
using UnityEngine;

public class Player_Position : MonoBehaviour {
	
	public Transform[] position;
	
	void Start () {
		Set_Position();
	}
	
	void Set_Position () {
		int mission = PlayerPrefs.GetInt("MISSION");
		
		if(position[mission]){
			gameObject.transform.position = position[mission].position;
		}
	}
}
