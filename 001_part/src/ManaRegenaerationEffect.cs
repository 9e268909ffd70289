using UnityEngine;

public class ManaRegenaerationEffect : MonoBehaviour {
	
	public GameObject searchObj;
	
	// 채굴에 필요한 시간
	public float time_delay = 3f;
	
	// 충돌 들어왔을 때 시간
	float time_enter;
	
	NewInfo info;
	
	// 충돌중일 때
	bool enter_flag = false;
	
	Collider enter_Collider;
	
	public bool destroy_flag = true;
	
	public int type;
	
	void Start () {
		info = GameObject.FindGameObjectWithTag("Info").GetComponent<NewInfo>();
	}
	
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "Player"){	// 충돌할 대상 확인
			enter_flag = true;
			time_enter = Time.time;	// 현재 시간 초기화
				
			info.progressBar.sliderValue = 0;
			info.progressBar.gameObject.SetActive(true);
				
			enter_Collider = other;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag == "Player"){	// 충돌할 대상 확인
			info.progressBar.sliderValue = 0;
			info.progressBar.gameObject.SetActive(false);
			enter_flag = false;
			enter_Collider = null;
		}
	}
	
	// 프로그래시브바 계산
	void FixedUpdate() {
		if(enter_flag == true && enter_Collider != null) {
			float per = (Time.time - time_enter) / time_delay;
			if(per >= 1)
				per = 1;
			
			info.progressBar.sliderValue = per;
			
			if(Time.time - time_enter >= time_delay) {	// 시간이 time_delay만큼 지났을 때
				info.progressBar.gameObject.SetActive(false);
				enter_flag = false;
				
				// 머시룸 계산 - Info에 스크립트에서 계산된다.
				info.Hunt(type);
				
				if(searchObj) {
					Instantiate(searchObj, transform.position, transform.rotation);
				}
			
				Destroy(this);
				
				if(destroy_flag) {
					Destroy(gameObject);
				}
			}
		}
	}
}
