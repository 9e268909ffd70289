/*
 * Immediately loads the scene named "Data Doawnload".
 */
using UnityEngine;

public class Default : MonoBehaviour {
	
	void Start () {
		Application.LoadLevel("Data Doawnload");
	}
}
