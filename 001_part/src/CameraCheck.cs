/*
 * Leaves the desktop camera controller active in the macOS editor and the mobile one on every
 * other platform.
 */
using UnityEngine;

public class CameraCheck : MonoBehaviour {
	
	void Start () {
		if(Application.platform == RuntimePlatform.OSXEditor)
			GetComponent<MobileSimpleRpgCamera>().enabled = false;
		else
			GetComponent<SimpleRpgCamera>().enabled = false;
	}
}
