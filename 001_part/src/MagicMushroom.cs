using UnityEngine;

public class MagicMushroom : MonoBehaviour {
	
	public GameObject searchObj;
	
	// 채굴에 필요한 시간
	public float time_delay = 3f;
	
	// 충돌 들어왔을 때 시간
	float time_enter;
	
	NewInfo info;
	
	// 충돌중일 때
	bool enter_flag = false;
	
	void Start () {
	}
	
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		Debug.Log(other.tag);
		if(other.tag == "Player"){	// 충돌할 대상 확인
			
		}
	}
}
