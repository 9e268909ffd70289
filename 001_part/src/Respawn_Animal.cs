/*
 * Spawn point that keeps at most one living animal, spawning another only after the previous one
 * is gone. It reads the NewInfo object tagged "Info" for the player position, the end-of-game flag
 * and the mission number.
 */
using UnityEngine;

public class Respawn_Animal : MonoBehaviour {
	
	public GameObject animal;
	
	public bool create_flag;
	public float create_distance = 30;
	
	public float create_time_delay = 18;
	
	public int create_count_max = 99;
	
	private GameObject _animal;
	
	private float create_time;
	
	private int create_Count;
	
	private NewInfo info;
	
	void Start () {
		GameObject _info = GameObject.FindGameObjectWithTag("Info");
		if(_info){
			info = _info.GetComponent<NewInfo>();
		}
		
		if(create_flag){
			Create();
		}
	}
	

	void Update () {
		
		if(!create_flag){
			return;
		}
		
		if(_animal){
			return;
		}
		
		if(Time.time < create_time + create_time_delay){
			return;
		}
		
		// A maximum of 99 means no limit; any other value caps the number of spawns.
		if(create_Count >= create_count_max && create_count_max != 99){
			return;
		}
		
		if(info.game_end_flag){
			return;
		}
		
		// Respawns only when the player is at least create_distance away. Example: with the
		// defaults, a new animal appears 18 seconds after the last spawn once the player is 30
		// units off.
		if((transform.position - info.player.transform.position).magnitude >= create_distance){
			Create();
		}
		
		
	}
	
	
	public void Set_Create (bool flag) {
		
		create_flag = flag;
		
	}
	
	void Create () {
		
		_animal = Instantiate(animal, transform.position, transform.rotation) as GameObject;
		
		
		create_time = Time.time;
		create_Count++;
		
		// Mission 23 re-tags the wolf targets so the new spawn is included.
		if(info.purpose_number == 23){
			info.SendMessage("Search_Target_Animal2", "Beast_Wolf Attack Follow(Clone)", SendMessageOptions.DontRequireReceiver);
			info.SendMessage("Search_Target_Animal2", "Beast_Wolf Attack Seek(Clone)", SendMessageOptions.DontRequireReceiver);
			info.SendMessage("Search_Target_Animal2", "Beast_Wolf_Boss(Clone)", SendMessageOptions.DontRequireReceiver);
		}
		
		// A spawner with a maximum of one removes itself after its single spawn.
		if(create_count_max == 1){
			Destroy(gameObject);
		}
	}
	
	void SetTarget () {
		
	}
	
}
