/*
 * Runs on an animal's ragdoll. It can play a sound, removes the whole object after a delay, and
 * heals the player when the body is eaten through Start_Destroy.
 */
using UnityEngine;
using System.Collections;

public class Ragdoll_Animal : MonoBehaviour {
	
	public bool eat_flag = true;
	public float heal = 10;
	public float time_destroy = 10;
	float time_destroy_start;
	public float time_destroy_max = 60;
	
	public AudioClip clip;
	
	Transform player;
	
	ExtraShaders_Dissolve dissolve;
	
	
	bool destroy_flag;
	
	void Start () {
		
		// Player ragdolls don't use this behaviour.
		if(tag == "Player"){
			Destroy(this);
		}
		
		time_destroy_start = Time.time;
		player = GameObject.FindWithTag("Player").GetComponent<Transform>();
		
		
		if(clip){
			gameObject.AddComponent("AudioSource");
			audio.clip = clip;
			audio.Play();
		}
		
	}
	

	/// <summary>
	/// Destruction happens on the frame after destroy_flag is set. A non-edible body goes
	/// time_destroy seconds after start. An edible one stays at least time_destroy_max seconds, and
	/// then goes only once the player is more than 30 units away.
	/// </summary>
	void Update () {
		
		if(destroy_flag){
			Destroy(transform.root.gameObject);
		}else if(!eat_flag){
			if(Time.time >= time_destroy_start + time_destroy){
				destroy_flag = true;
			}
		}else if(eat_flag){
			if(Time.time >= time_destroy_start + time_destroy_max){
				if(player){
					if((transform.position-player.position).magnitude > 30){
						destroy_flag = true;
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Eating heals the player by heal through Set_HP, schedules destruction, and sends
	/// CheckForPlayers to every AIBehaviors object.
	/// </summary>
	void Start_Destroy () {
		destroy_flag = true;
		GameObject.FindWithTag("Player").SendMessage("Set_HP", heal, SendMessageOptions.DontRequireReceiver);
		
		AIBehaviors[] list = FindObjectsOfType(typeof(AIBehaviors)) as AIBehaviors[];
		foreach (AIBehaviors item in list){
			item.SendMessage("CheckForPlayers", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	/// <summary>
	/// Zooms the main camera for 3 seconds.
	/// </summary>
	IEnumerator Camera_Zoom () {
		Camera.mainCamera.SendMessage("StartZoom", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(3);
		Camera.mainCamera.SendMessage("EndZoom", SendMessageOptions.DontRequireReceiver);
	}
	
}
