/*
 * Tracks the current mission for a hunting session. It picks a mission number from saved
 * preferences, enables that mission's scene objects, tags the animals to hunt, and keeps the
 * objective label and a countdown up to date. Progress lives in PlayerPrefs, mainly the "TARGET"
 * counter that Init_Data resets and Check_HuntAnimal_Mission increments. Hunt is the entry point
 * for each kill: it updates the per-species tally, advances TARGET if the kill fits the mission,
 * redraws the label through purpose, and adds points. For most missions, Mission_Accomplished goes
 * to the main camera when TARGET reaches purpose_count or when a timed mission's clock hits zero.
 */
using UnityEngine;
using System.Collections;

public class NewInfo : MonoBehaviour {
	
	/// <summary>
	/// Mission index, or 999 in free mode; it selects the branch taken in Objective, purpose and
	/// Check_HuntAnimal_Mission.
	/// </summary>
	public int purpose_number;
	/// <summary>
	/// Number of TARGET increments the mission needs; Objective sets it, except for timed missions
	/// 6 and 14, which leave it unchanged.
	/// </summary>
	public int purpose_count;
	public UILabel label_objective;
	public UILabel label_objective2;
	public UISlider progressBar;
	
	public GameObject[] data_mission;
	public GameObject data_free;
	
	public GameObject player;
	
	/// <summary>
	/// Scratch value shared by Hunt, SetAdd_PlayerPrefs and purpose; after purpose runs it holds
	/// the saved TARGET count.
	/// </summary>
	int count_temp;
	
	bool time_start_flag;
	/// <summary>
	/// Seconds between countdown ticks.
	/// </summary>
	float time_delay = 1f;
	float time_start;
	/// <summary>
	/// Seconds left on the countdown; timed missions set it to 180 before starting.
	/// </summary>
	float time_value = 300;
	
	/// <summary>
	/// Points earned since this component was created; Hunt writes it to "POINTS" on each call.
	/// </summary>
	int points;
	
	/// <summary>
	/// Read by Respawn_Animal, which stops spawning while it is true.
	/// </summary>
	public bool game_end_flag;
	
	int game_type;
	
	
	/// <summary>
	/// Setup sequence. GAME_TYPE 0 takes the saved "MISSION", 1 takes the "OPEN_MISSION" chosen in
	/// the mission menu, and anything else gives free mode 999. Objective must run before purpose;
	/// otherwise purpose_count would still be 0, and the check 0 &gt;= 0 would report the mission
	/// accomplished at once.
	/// </summary>
	void _NewInfo(){
		game_type = PlayerPrefs.GetInt("GAME_TYPE");
		
		if(game_type == 0){
			purpose_number = PlayerPrefs.GetInt("MISSION");
		}else if(game_type == 1){
			purpose_number = PlayerPrefs.GetInt("OPEN_MISSION");
		}else{
			purpose_number = 999;
		}
		
		Init_Data();
		Objective();
		purpose();
		
	}
	

	/// <summary>
	/// Advances the countdown each frame; Label_Time returns at once unless a timed mission has
	/// armed it.
	/// </summary>
	void Update () {

		Label_Time();

	}

	/// <summary>
	/// Sets the goal count and starts target tagging for the mission. In Search_Target, type 0
	/// matches CharacterController object names and type 1 matches AIBehaviors names. The names
	/// include Unity's "(Clone)" suffix for instantiated prefabs. Missions 4, 9 and 16 tag nothing.
	/// </summary>
	void Objective () {
		Set_Mission_Data(purpose_number);
		
		
		if(purpose_number == 0){
			purpose_count = 1;
			StartCoroutine(Search_Target("Rabbit(Clone)", 0));
		}else if(purpose_number == 1){
			purpose_count = 5;
			StartCoroutine(Search_Target("Beast_Wolf Attack Follow(Clone)", 1));
		}else if(purpose_number == 2){
			purpose_count = 3;
			StartCoroutine(Search_Target("Rabbit(Clone)", 0));
		}else if(purpose_number == 3){
			purpose_count = 3;
			StartCoroutine(Search_Target("Beast_Wolf Simple  AI(Clone)", 0));
		}else if(purpose_number == 4){
			purpose_count = 5;
		}else if(purpose_number == 5){
			purpose_count = 3;
			StartCoroutine(Search_Target("FluffySheep(Clone)", 0));
		}else if(purpose_number == 6){
			time_value = 180;
			Start_Label_Time();
		}else if(purpose_number == 7){
			purpose_count = 8;
			StartCoroutine(Search_Target("Pig(Clone)", 0));
		}else if(purpose_number == 8){
			purpose_count = 1;
			StartCoroutine(Search_Target("boar_Attack_OurWolf(Clone)", 1));
		}else if(purpose_number == 9){
			purpose_count = 1;
		}else if(purpose_number == 10){
			purpose_count = 3;
			StartCoroutine(Search_Target("Giraffe(Clone)", 0));
		}else if(purpose_number == 11){
			purpose_count = 3;
			StartCoroutine(Search_Target("Stag(Clone)", 0));
		}else if(purpose_number == 12){
			purpose_count = 7;
			StartCoroutine(Search_Target("Beast_Wolf Attack Follow(Clone)", 1));
		}else if(purpose_number == 13){
			// Three species are tagged, and Check_HuntAnimal_Mission counts any kill toward the
			// 10.
			purpose_count = 10;
			StartCoroutine(Search_Target("Rabbit(Clone)", 0));
			StartCoroutine(Search_Target("FluffySheep(Clone)", 0));
			StartCoroutine(Search_Target("Stag(Clone)", 0));
		}else if(purpose_number == 14){
			time_value = 180;
			Start_Label_Time();
		}else if(purpose_number == 15){
			purpose_count = 2;
			StartCoroutine(Search_Target("Leopard(Clone)", 0));
		}else if(purpose_number == 16){
			purpose_count = 1;
			
		}else if(purpose_number == 17){
			purpose_count = 1;
			StartCoroutine(Search_Target("Bear(Clone)", 0));
		}else if(purpose_number == 18){
			purpose_count = 5;
			StartCoroutine(Search_Target("rhino(Clone)", 0));
		}else if(purpose_number == 19){
			purpose_count = 1;
			StartCoroutine(Search_Target("rhino(Clone)", 0));
		}else if(purpose_number == 20){
			purpose_count = 3;
			StartCoroutine(Search_Target("KuduAntelope(Clone)", 0));
		}else if(purpose_number == 21){
			purpose_count = 1;
			StartCoroutine(Search_Target("horse(Clone)", 0));
		}else if(purpose_number == 22){
			purpose_count = 8;
			StartCoroutine(Search_Target("Beast_Wolf Attack Seek(Clone)", 1));
		}else if(purpose_number == 23){
			purpose_count = 1;
			StartCoroutine(Search_Target("Beast_Wolf Attack Follow(Clone)", 1));
			StartCoroutine(Search_Target("Beast_Wolf Attack Seek(Clone)", 1));
			StartCoroutine(Search_Target("Beast_Wolf_Boss(Clone)", 1));
		}else if(purpose_number == 24){
			purpose_count = 1;
			StartCoroutine(Search_Target("Tiger(Clone)", 0));
		}
		
		// The second label only shows the countdown, so every non-timed mission removes it;
		// purpose writes to it only for 6 and 14.
		if(purpose_number != 6 && purpose_number != 14){
			Destroy(label_objective2.gameObject);
		}
	}
	
	
	/// <summary>
	/// Keeps the scene object whose index equals the mission and destroys the rest, skipping empty
	/// slots. For 999 no index matches, so every mission object is destroyed and data_free is
	/// enabled instead.
	/// </summary>
	void Set_Mission_Data (int mission) {
		for(int i = 0; i < data_mission.Length; i++){
			if(data_mission[i]){
				if(mission == i){
					data_mission[i].SetActive(true);
				}else{
					Destroy(data_mission[i]);
				}
			}
		}
		
		if(mission == 999){
			data_free.SetActive(true);
		}else{
			Destroy(data_free);
		}
	}
	
	/// <summary>
	/// Redraws the objective from the saved TARGET count. For example, mission 5 with TARGET 2
	/// shows "Objective: Hunt Fluffy-Sheep 2/3".
	/// </summary>
	void purpose () {
		
		count_temp = PlayerPrefs.GetInt("TARGET");
		
		if(purpose_number == 0){
			label_objective.text = "Objective: Hunt Rabbit "+count_temp+"/"+purpose_count+" and Eat";
		}else if(purpose_number == 1){
			label_objective.text = "Objective: Defend yourself "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 2){
			label_objective.text = "Objective: Hunt Rabbit "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 3){
			label_objective.text = "Objective: Kill Enemy Wolves "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 4){
			label_objective.text = "Objective: Search Hunt Area "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 5){
			label_objective.text = "Objective: Hunt Fluffy-Sheep "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 6){
			label_objective.text = "Objective: Run And Run...!";
			label_objective2.text = "Time: "+(int)time_value;
		}else if(purpose_number == 7){
			label_objective.text = "Objective: Hunt Wild boar "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 8){
			label_objective.text = "Objective: Hunt Wild boar Boss "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 9){
			label_objective.text = "Objective: Search Magic-Mushroom "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 10){
			label_objective.text = "Objective: Hunt Giraffe "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 11){
			label_objective.text = "Objective: Hunt Stag "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 12){
			label_objective.text = "Objective: Kill Enemy Wolves "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 13){
			label_objective.text = "Objective: Hunt Animals "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 14){
			label_objective.text = "Objective: Run And Hunt ";
			label_objective2.text = "Time: "+(int)time_value;
		}else if(purpose_number == 15){
			label_objective.text = "Objective: Kill Leopard "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 16){
			label_objective.text = "Objective: PROTECTION";
		}else if(purpose_number == 17){
			label_objective.text = "Objective: Kill Bear"+count_temp+"/"+purpose_count;
		}else if(purpose_number == 18 || purpose_number == 19){
			label_objective.text = "Objective: Hunt Rhino "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 20){
			label_objective.text = "Objective: Hunt KuduA-ntelope "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 21){
			label_objective.text = "Objective: Hunt Horse "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 22){
			label_objective.text = "Objective: Kill Enemy Wolves "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 23){
			label_objective.text = "Objective: Kill Enemy Boss "+count_temp+"/"+purpose_count;
		}else if(purpose_number == 24){
			label_objective.text = "Objective: Kill Tiger";
		}else if(purpose_number == 999){
			label_objective.text = "Objective: FREE MODE";
		}
		
		// Completion check, skipped for timed missions, free mode and mission 0. Example: mission
		// 7 needs 8; the eighth pig kill makes TARGET 8, 8 >= 8 holds, and the camera gets
		// Mission_Accomplished. Because Hunt calls purpose after every kill, each later kill sends
		// the message again.
		if(purpose_number != 6 && purpose_number != 14 && purpose_number != 999 && count_temp >= purpose_count && purpose_number != 0){
			Camera.main.SendMessage("Mission_Accomplished", SendMessageOptions.DontRequireReceiver);
		}
		
		
	}
	
	/// <summary>
	/// Arms the countdown; the first tick comes time_delay seconds later.
	/// </summary>
	public void Start_Label_Time () {
		time_start_flag = true;
		time_start = Time.time;
	}
	
	public void End_Label_Time () {
		Debug.Log("End_Label_Time");
		time_start_flag = false;
	}
	
	/// <summary>
	/// Each tick needs at least time_delay since the previous one, and time_start is reset to that
	/// frame's time, so a 180-second clock takes at least 180 seconds. Reaching zero counts as
	/// success: the camera gets Mission_Accomplished and the clock stops.
	/// </summary>
	public void Label_Time () {
		if(!time_start_flag){
			return;
		}
		
		Debug.Log("time_start_flag: "+time_start_flag);
		if ((Time.time >= time_start + time_delay)){
			time_start = Time.time;
			time_value--;
			if(time_value <= 0){
				time_value = 0;
			}
			label_objective2.text = "Time: "+(int)time_value;
			
			if(time_value == 0){
				Camera.main.SendMessage("Mission_Accomplished", SendMessageOptions.DontRequireReceiver);
				time_start_flag = false;
			}
		}
	}
	
	/// <summary>
	/// Called once per kill or find, with a type code. Species codes add one to their own lifetime
	/// counter and set the reward. Codes 1001 and 1002 give points only, and any code not listed
	/// gives 0 points. Example: type 4 during mission 10 adds one to "GIRAFFE" and "TARGET", then
	/// adds 800 to POINTS and POINTS_TOTAL.
	/// </summary>
	public void Hunt (int type) {
		int point_setting = 0;
		if(type == 0){
			count_temp = PlayerPrefs.GetInt("RABBIT");
			PlayerPrefs.SetInt("RABBIT", count_temp+1);
			point_setting = 100;
		}else if(type == 1){
			count_temp = PlayerPrefs.GetInt("FLUFFYSHEEP");
			PlayerPrefs.SetInt("FLUFFYSHEEP", count_temp+1);
			point_setting = 280;
		}else if(type == 2){
			count_temp = PlayerPrefs.GetInt("STAG");
			PlayerPrefs.SetInt("STAG", count_temp+1);
			point_setting = 300;
		}else if(type == 3){
			count_temp = PlayerPrefs.GetInt("GEMSBOCKANTELOPE");
			PlayerPrefs.SetInt("GEMSBOCKANTELOPE", count_temp+1);
			point_setting = 500;
		}else if(type == 4){
			count_temp = PlayerPrefs.GetInt("GIRAFFE");
			PlayerPrefs.SetInt("GIRAFFE", count_temp+1);
			point_setting = 800;
		}else if(type == 5){
			count_temp = PlayerPrefs.GetInt("CHICKEN");
			PlayerPrefs.SetInt("CHICKEN", count_temp+1);
			point_setting = 100;
		}else if(type == 6){
			count_temp = PlayerPrefs.GetInt("GOAT");
			PlayerPrefs.SetInt("GOAT", count_temp+1);
			point_setting = 180;
		}else if(type == 7){
			count_temp = PlayerPrefs.GetInt("PIG");
			PlayerPrefs.SetInt("PIG", count_temp+1);
			point_setting = 180;
		}else if(type == 8){
			count_temp = PlayerPrefs.GetInt("KUDUANTELOPE");
			PlayerPrefs.SetInt("KUDUANTELOPE", count_temp+1);
			point_setting = 1080;
		}else if(type == 9){
			count_temp = PlayerPrefs.GetInt("HORSE");
			PlayerPrefs.SetInt("HORSE", count_temp+1);
			point_setting = 1300;
		}else if(type == 10){
			count_temp = PlayerPrefs.GetInt("REDFOX");
			PlayerPrefs.SetInt("REDFOX", count_temp+1);
			point_setting = 100;
		}else if(type == 92){
			count_temp = PlayerPrefs.GetInt("BEAR");
			PlayerPrefs.SetInt("BEAR", count_temp+1);
			point_setting = 1800;
		}else if(type == 93){
			count_temp = PlayerPrefs.GetInt("LEOPARD");
			PlayerPrefs.SetInt("LEOPARD", count_temp+1);
			point_setting = 1800;
		}else if(type == 94){
			count_temp = PlayerPrefs.GetInt("BOAR");
			PlayerPrefs.SetInt("BOAR", count_temp+1);
			point_setting = 1800;
		}else if(type == 95){
			count_temp = PlayerPrefs.GetInt("TIGER");
			PlayerPrefs.SetInt("TIGER", count_temp+1);
			point_setting = 3800;
		}else if(type == 96){
			count_temp = PlayerPrefs.GetInt("RHINO");
			PlayerPrefs.SetInt("RHINO", count_temp+1);
			point_setting = 1800;
		}else if(type == 98){
			count_temp = PlayerPrefs.GetInt("ENEMYWOLF");
			PlayerPrefs.SetInt("ENEMYWOLF", count_temp+1);
			point_setting = 300;
		}else if(type == 99){
			count_temp = PlayerPrefs.GetInt("ENEMYWOLFBOSS");
			PlayerPrefs.SetInt("ENEMYWOLFBOSS", count_temp+1);
			point_setting = 3800;
		}else if(type == 100){
			count_temp = PlayerPrefs.GetInt("ELEPHANT");
			PlayerPrefs.SetInt("ELEPHANT", count_temp+1);
			point_setting = 8800;
		}else if(type == 101){
			count_temp = PlayerPrefs.GetInt("BUNNY");
			PlayerPrefs.SetInt("BUNNY", count_temp+1);
			point_setting = 10001;
		}else if(type == 1001){
			point_setting = 300;
		}else if(type == 1002){
			point_setting = 800;
		}
		
		// TARGET must be updated before purpose reads it for the label and the completion check.
		Check_HuntAnimal_Mission(type);
		purpose();
		
		points += point_setting;
		PlayerPrefs.SetInt("POINTS", points);
		PlayerPrefs.SetInt("POINTS_TOTAL", PlayerPrefs.GetInt("POINTS_TOTAL")+point_setting);
		
		// Every call counts as one hunted animal, whatever the type.
		PlayerPrefs.SetInt("ANIMALS_HUNTED", PlayerPrefs.GetInt("ANIMALS_HUNTED")+1);
		PlayerPrefs.SetInt("ANIMALS_HUNTED_TOTAL", PlayerPrefs.GetInt("ANIMALS_HUNTED_TOTAL")+1);
	}
	
	/// <summary>
	/// Increments TARGET only when the kill's type code matches the mission's goal. Mission 13
	/// counts any type, and missions 6 and 14 count nothing. In mission 8, killing type 100 makes
	/// the camera receive Set_GameOver instead.
	/// </summary>
	void Check_HuntAnimal_Mission (int animal_type) {
		if(purpose_number == 0){
			if(animal_type == 0){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 1){
			if(animal_type == 98){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 2){
			if(animal_type == 0){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 3){
			if(animal_type == 98){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 4){
			if(animal_type == 1001){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 5){
			if(animal_type == 1){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 6){
			
		}else if(purpose_number == 7){
			if(animal_type == 7){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 8){
			if(animal_type == 94){
				SetAdd_PlayerPrefs("TARGET");
			}else if(animal_type == 100){// elephant
				Camera.main.SendMessage("Set_GameOver", true, SendMessageOptions.DontRequireReceiver);
			}
		}else if(purpose_number == 9){
			if(animal_type == 1002){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 10){
			if(animal_type == 4){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 11){
			if(animal_type == 2){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 12){
			if(animal_type == 98){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 13){
			SetAdd_PlayerPrefs("TARGET");
		}else if(purpose_number == 14){
			
		}else if(purpose_number == 15){
			if(animal_type == 93){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 16){
			if(animal_type == 98){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 17){
			if(animal_type == 92){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 18 || purpose_number == 19){
			if(animal_type == 96){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 20){
			if(animal_type == 8){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 21){
			if(animal_type == 9){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 22){
			if(animal_type == 98){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 23){
			if(animal_type == 99){
				SetAdd_PlayerPrefs("TARGET");
			}
		}else if(purpose_number == 24){
			if(animal_type == 95){
				SetAdd_PlayerPrefs("TARGET");
			}
		}
		
	}
	
	/// <summary>
	/// Adds one to an integer preference; a missing key reads as 0, so the first call stores 1.
	/// </summary>
	void SetAdd_PlayerPrefs (string name) {
		count_temp = PlayerPrefs.GetInt(name);
		PlayerPrefs.SetInt(name, count_temp+1);
	}
	
	/// <summary>
	/// Resets the per-session counters; lifetime totals and species tallies are kept.
	/// </summary>
	void Init_Data () {
		PlayerPrefs.SetInt("TARGET", 0);
		PlayerPrefs.SetInt("POINTS", 0);
		PlayerPrefs.SetInt("ANIMALS_HUNTED", 0);
	}
	
	/// <summary>
	/// Tags every CharacterController whose object name matches exactly as "Target".
	/// </summary>
	void Search_Target_Animal (string name) {
		CharacterController[] list = FindObjectsOfType(typeof(CharacterController)) as CharacterController[];
		
		foreach (CharacterController item in list){
			if(item.name == name){
				item.tag = "Target";
			}
		}
	}
	
	/// <summary>
	/// Same exact-name tagging as Search_Target_Animal, but over AIBehaviors objects.
	/// </summary>
	void Search_Target_Animal2 (string name) {
		Debug.Log("Search_Target_Animal2: "+name);
		AIBehaviors[] list = FindObjectsOfType(typeof(AIBehaviors)) as AIBehaviors[];
		Debug.Log("Search_Target_Animal2: "+list.Length);
		foreach (AIBehaviors item in list){
			if(item.name == name){
				item.tag = "Target";
			}
		}
	}
	
	/// <summary>
	/// Sends CheckForPlayers to every AIBehaviors object after tagging; objects without a receiver
	/// ignore it.
	/// </summary>
	void Search_CheckForPlayers () {
		AIBehaviors[] list = FindObjectsOfType(typeof(AIBehaviors)) as AIBehaviors[];
	
		foreach (AIBehaviors item in list){
			item.gameObject.SendMessage("CheckForPlayers", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Tags now and again 0.1 s later, so matching objects that appear within that interval are
	/// also tagged.
	/// </summary>
	IEnumerator Search_Target (string name, int type) {
		_Search_Target(name, type);
		yield return new WaitForSeconds(0.1f);
		_Search_Target(name, type);
	}
	void _Search_Target (string name, int type) {
		if(type == 0){
			Search_Target_Animal(name);
		}else{
			Search_Target_Animal2(name);
		}
		Search_CheckForPlayers();
	}
	
	/// <summary>
	/// Stores the player object; Respawn_Animal reads it to measure spawn distance.
	/// </summary>
	void SetTarget (GameObject _player) {
		player = _player;
	}
}
