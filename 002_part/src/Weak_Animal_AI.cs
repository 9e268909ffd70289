/*
 * Drives a wandering prey animal through a CharacterController. Each Update hides the animal when
 * it is far from the player, then steers, applies gravity, moves, and picks an animation from
 * _characterState. UpdateSmoothedMovementDirection turns the state into a steering input and runs
 * the Guard and FreeWalk timers, which alternate Idle with Guarding or Walking. It switches to
 * Running when the player or any "OurWolf"-tagged object comes within range. Damage lowers health
 * and, at zero, starts the Death coroutine, which notifies "Info", swaps in a ragdoll or plays a
 * death clip, and destroys the object. Start must run first, since it caches the skin, the wolves
 * and the target.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class Weak_Animal_AI : MonoBehaviour
{
	/// <summary>
	/// 0 selects "Rabbit_" textures and 5 selects "Chicken_Diffuse_" textures; the value is also
	/// sent with the Hunt message on death.
	/// </summary>
	public int type;//是否是agent target
	public float health = 1;
	public float HPmax=1;
	public GameObject positionEffect;//道具提示效果
	public GameObject FloatingText;
	public GameObject BloodEffect;
	public AnimationClip idleAnimation;
	public AnimationClip idleAnimation2;
	public AnimationClip walkAnimation;
	public AnimationClip runAnimation;
	public AnimationClip deathAnimation;
	
	public GameObject ragdoll;
	public float AnimationSpeed = 1.0f;
	public float runAnimationSpeed = 1.0f;
	
	private Animation _animation;

	public CharacterState _characterState;
	/// <summary>
	/// Beyond this distance from the player, the skinned mesh and position effect are hidden, but
	/// movement still runs.
	/// </summary>
	public float visible_distance = 80;	
	// The speed when walking
	public float walkSpeed = 2.0f;
	public float trotSpeed = 4.0f;
	public float runSpeed = 6.0f;
			
	public float inAirControlAcceleration = 3.0f;

	// The gravity for the character
	public float gravity = 20.0f;
	public float speedSmoothing = 10.0f;
	public float rotateSpeed = 500.0f;
	public float trotAfterSeconds = 3.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	private float verticalSpeed = 0.0f;
	private float moveSpeed = 0.0f;	
	private CollisionFlags collisionFlags; 	
	
	private bool movingBack = false;
	private bool isMoving = false;
	private float walkTimeStart = 0.0f;
	private Vector3 inAirVelocity =  Vector3.zero;
	
	private bool isControllable = true;

	/// <summary>
	/// guardTime is the number of idle seconds before Guarding starts; guardTime_during is how long
	/// Guarding lasts.
	/// </summary>
	public float guardTime = 10;
	public float guardTime_during = 3;
	/// <summary>
	/// Starts at 0, so the first guard can begin once Time.time reaches guardTime.
	/// </summary>
	private float guardTime_Last;
	
	public float freeWalkTime = 10;
	public float freeWalkTime_during = 3;
	/// <summary>
	/// Starting at 10 delays the first free walk until Time.time reaches 20 with the defaults.
	/// </summary>
	private float freeWalkTime_Last = 10;
	
	public Transform headPoint; //狼的头顶中心
	public Transform[] raycastPoints;//射线碰撞检测  左中右摄线
	public LayerMask raycastMask;
	/// <summary>
	/// 0 steers left and 1 steers right while blocked; moveRotation_Flag latches the choice.
	/// </summary>
	private int moveRotation =0;//撞墙时选择方向
	private bool moveRotation_Flag=false;
	
	private Transform mTrans;	
	private Transform target;	// The thing we're going to look at
	/// <summary>
	/// maxRange is doubled while Guarding or Running; any threat inside minRange always triggers
	/// flight.
	/// </summary>
	public float maxRange=10;
	public float minRange = 3;
	private bool Carnivore_flag=false;//是否是食肉动物
	private SkinnedMeshRenderer skin;
	
	
	private int game_type;
	private int animal_type=0;
	
	/// <summary>
	/// When the player has a ThirdPersonController2, this is non-null and _CheckCarnivore reports
	/// no threat.
	/// </summary>
	private object target_controller;
	/// <summary>
	/// Cached once in Start, so objects tagged later are not checked.
	/// </summary>
	private GameObject[] wolfs;
	
	public virtual void Start ()
	{
		// PlayerPrefs returns 0 when the key is absent.
		game_type = PlayerPrefs.GetInt("GAME_TYPE");
		
		moveDirection = transform.TransformDirection(Vector3.forward);
		_animation = (Animation) GetComponent(typeof(Animation));
		_characterState = CharacterState.Idle;
		
		// Adds 0 to 2 seconds so that animals fall out of step; for example, 3 becomes a value
		// between 3 and 5.
		guardTime_during += Random.value*2;
		freeWalkTime_during += Random.value*2;
		
		mTrans = transform;
		
		skin = (SkinnedMeshRenderer)GetComponentInChildren(typeof(SkinnedMeshRenderer));
		SetTarget();
		wolfs = GameObject.FindGameObjectsWithTag("OurWolf");
		
		if(type==0)
		{
			// The integer overload excludes the maximum, giving 0 or 1 (0 to 4 below); Death
			// reuses the value so the ragdoll's texture matches.
			animal_type = Random.RandomRange(0,2);
			
			this.GetComponentInChildren<TextureChanger>().ChangeTexture("Rabbit_"+animal_type);
		}else if(type==5)
		{
			animal_type = Random.RandomRange(0,5);

			this.GetComponentInChildren<TextureChanger>().ChangeTexture("Chicken_Diffuse_"+animal_type);			
		}
		
		// The result is discarded; the call is made for its side effect of switching to Running if
		// a wolf is already in range.
		CheckCarnivore_All();
	}
	
	public virtual void FreeWalk()
	{
		// After freeWalkTime idle seconds the animal walks for freeWalkTime_during seconds; in any
		// other state the timer is held at now, so a full idle wait follows.
		if(_characterState ==CharacterState.Idle)
		{

				if(Time.time>=freeWalkTime_Last+freeWalkTime)
				{
				_characterState = CharacterState.Walking;
				freeWalkTime_Last = Time.time;
				}

		}
		else if(_characterState ==CharacterState.Walking)
		{
				if(Time.time>=freeWalkTime_Last+freeWalkTime_during)
				{
				_characterState = CharacterState.Idle;
				freeWalkTime_Last = Time.time;
				}
		}
		else
			freeWalkTime_Last = Time.time;
	}
	//警卫
	public virtual void Guard()
	{
		// Uses the same timer scheme as FreeWalk. Guard is called first each frame, so if both
		// timers expire together, Guarding wins and FreeWalk's timer resets.
		if(_characterState ==CharacterState.Idle)
		{
				if(Time.time>=guardTime_Last+guardTime)
				{
				_characterState = CharacterState.Guarding;
				guardTime_Last = Time.time;
				}

		}
		else if(_characterState ==CharacterState.Guarding)
		{
				if(Time.time>=guardTime_Last+guardTime_during)
				{
				_characterState = CharacterState.Idle;
				guardTime_Last = Time.time;
				}
		}
		else
			guardTime_Last = Time.time;
	}
		
	// 更新velocity 方向和 输入移动方向
	public virtual void UpdateSmoothedMovementDirection ()
	{		
		// Builds a steering input (_h forward, _v sideways) from the state. Idle and Guarding give
		// zero input, so the animal stands still.
		bool grounded = IsGrounded();
		
		Vector3 foward;
		foward =transform.TransformDirection(Vector3.forward);
		foward.y =0;
		foward = foward.normalized;
		// Gives the rightward perpendicular on the ground plane: a forward of (0,0,1) gives
		// (1,0,0).
		Vector3 right = new Vector3(foward.z,0,-foward.x);		
		
		float _h=0;			
	    float _v=0;
		if(_characterState==CharacterState.Walking)
			{
		
			_h=0.5f;
			
			// When a wall is ahead, the animal keeps turning the way IsBlock chose; otherwise a
			// tiny random drift makes the path wander.
			if(IsBlock())
				{
					if(moveRotation ==0)
					_v=-0.03f;
					else
					_v=0.03f;
				}
			else
				_v= Random.Range(-0.02f,0.02f);			
			
			}
		else if(_characterState ==CharacterState.Running)
			{
				_h=1;
				
				// Right after a threat is detected, the animal turns with _v 0.5 until Angle() is
				// within 30 of 180 (160 gives 20), then clears the flag.
				if(Carnivore_flag)
				{
					float angle = Angle();
					
					if(Mathf.Abs(angle-180)<=30)
					{
						Carnivore_flag=false;
					}else
					{
						_v=0.5f;//转弯	
					}
				}else

				if(IsBlock())
				{
					if(moveRotation ==0)
					_v=-0.3f;
					else
					_v=0.3f;
				}
				else
				_v= Random.Range(-0.08f,0.08f);


				
			}
		
		//后退
        if(_h<-0.2f)
			{
				movingBack = true;
			}
		else
			{
				movingBack = false;
			}
		
		bool wasMoving =isMoving;
		// Zero input makes isMoving false; Walking (_h 0.5) and Running count as moving.
		isMoving =Mathf.Abs(_v)>0.1f||Mathf.Abs(_h)>0.1f;
		
		
		// 移动方向
		Vector3 targetDirection = _v* right + _h * foward;

		if(grounded)
		{			
			// 地面
			if(targetDirection!=Vector3.zero)
			{
					// Below 90% of walk speed the direction snaps; otherwise it turns at most
					// rotateSpeed degrees per second, so a fast animal arcs.
					if(moveSpeed <walkSpeed*0.9f||grounded == false)
					{
						moveDirection = targetDirection.normalized;
					}
					else
					{
						moveDirection  = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
						moveDirection  = moveDirection.normalized;
					}
				
			}
			
			float curSmooth = speedSmoothing * Time.deltaTime;
			// Walking gives about 0.5; Running gives 1 even with _v 0.5 (magnitude 1.12).
			float targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);

			
			//警卫
			Guard();
			FreeWalk();
			
			// Short-circuit order matters: each check switches the state to Running when a threat
			// is in range. Only a Running animal with no threat in range drops back to Idle.
			if(CheckCarnivore()||CheckCarnivore_All()||_characterState !=CharacterState.Running)
			{
				
			}else{
				_characterState =CharacterState.Idle;
				targetSpeed *=walkSpeed;
			}

			
			
			// For example, Walking gives 0.5 × 2 = 1 unit/s and Running gives 1 × 6 = 6 units/s.
			if(_characterState ==  CharacterState.Walking)targetSpeed *= walkSpeed;
			if(_characterState ==  CharacterState.Running)targetSpeed *= runSpeed;
	
			// With speedSmoothing 10 at 50 fps, this closes 20% of the speed gap per frame.
			moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);
			
			if (moveSpeed < walkSpeed * 0.3f)walkTimeStart = Time.time;
		}
		else
		{			
			// 离地
			if(isMoving)
			{
				// Airborne steering accumulates here, and Update clears it once grounded.
				inAirVelocity += targetDirection.normalized * Time.deltaTime * inAirControlAcceleration;
			}
			
			
		}		
	}
	
	public virtual void ApplyGravity ()
	{	
		// Grounding comes from the previous Move's flags.
		if (IsGrounded ())
			{verticalSpeed = 0;}
		else
			{verticalSpeed -= gravity * Time.deltaTime;}
	}
	
	public virtual float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}
	
	public virtual void SetTarget()
	{

		// Update keeps calling this and skips its frame until a "Player"-tagged object exists.
		var player = GameObject.FindWithTag("Player");
		if (player)
		{
			target = (Transform)player.GetComponent(typeof(Transform));
			target_controller = target.GetComponent(typeof(ThirdPersonController2));
		}
	}
	
	public virtual void Update() {
		
		if(target == null)
		{
			SetTarget();
			return;
		}else
		{
			// Within range, the effect shows only on objects tagged "Target" and is hidden on
			// others; a dead animal leaves it untouched.
			if((mTrans.position - target.position).magnitude>visible_distance)
			{
				skin.enabled = false;
				if(positionEffect) positionEffect.SetActive(skin.enabled);
			}
			else{
				skin.enabled = true;
				if(_characterState != CharacterState.Death)
					if(positionEffect)
						if(tag == "Target")positionEffect.SetActive(skin.enabled);
						else positionEffect.SetActive(!skin.enabled);
			}
		}
				
		// Death sets this false: visibility still updates, but movement and animation stop.
		if (!isControllable)return;

		UpdateSmoothedMovementDirection();
		
		// Apply gravity
		ApplyGravity ();

		// Calculate actual motion
		Vector3 movement = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0) + inAirVelocity;
		// Converts per-second velocity into this frame's displacement.
		movement *= Time.deltaTime;
		// Move the controller

		
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		// These flags feed IsGrounded on the next frame.
		collisionFlags = controller.Move(movement);
		
			// Animation sector
		if(_animation) {
			// Only these four states have clips here; other states keep whatever clip is playing.
			if(_characterState == CharacterState.Idle) {
				_animation.CrossFade(idleAnimation.name);				
			}			
			else if(_characterState == CharacterState.Guarding) {
				_animation.CrossFade(idleAnimation2.name);				
			}
			else if(_characterState == CharacterState.Walking) {
				_animation.CrossFade(walkAnimation.name);				
			}			
			else if(_characterState == CharacterState.Running) {
				_animation[runAnimation.name].speed = runAnimationSpeed;
				_animation.CrossFade(runAnimation.name);	
			}

		}	
		// moveDirection starts as forward and is only ever set from nonzero vectors, so
		// LookRotation always has a heading.
		if (IsGrounded())transform.rotation = Quaternion.LookRotation(moveDirection);
			else
			{
				Vector3 xzMove = movement;
				xzMove.y = 0;
				if (xzMove.sqrMagnitude >0.001f)
					transform.rotation = Quaternion.LookRotation(xzMove);
			}		   
		if (IsGrounded()) {inAirVelocity = Vector3.zero;}
	}
	
	public virtual float GetSpeed () {
		return moveSpeed;
	}
	
	public virtual bool IsGrounded () {
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
	
	public virtual bool IsBlock()
	{
		// Casts 10 units forward from each point, and the first hit returns true.
		if(raycastPoints != null)
        {
            foreach(Transform raycastPoint in raycastPoints)
            {
                Vector3 direction = raycastPoint.TransformDirection(Vector3.forward);				
				
                if(Physics.Raycast(raycastPoint.position, direction, 10, raycastMask))
                {					
					// The turn side is picked once per blockage so the animal does not flip each
					// frame; a clear frame resets the latch.
					if(!moveRotation_Flag)
					{
						moveRotation_Flag = true;
						moveRotation =  Random.Range(0,2);
					}										
                    return true;
                }
            }
        }					
		moveRotation_Flag=false;
		return false;						
	}
	
	public virtual bool CheckCarnivore()
	{
		// Relies on target being set, which Update guarantees before calling in.
		return _CheckCarnivore(target.position);
	}
		
	public virtual bool CheckCarnivore_All()
	{
		
		// Stops at the first wolf in range.
		foreach(GameObject  wolf in wolfs)
		{
			if(_CheckCarnivore(wolf.transform.position))return true;
		}
		return false;
	}
	
	public virtual bool _CheckCarnivore(Vector3 position)
	{
		if(target_controller != null)return false;
		Vector3 offset = mTrans.position- position;  				
		float dis = offset.magnitude;		
		if(dis<=minRange)
		{
			
			Carnivore_flag = true;
			_characterState = CharacterState.Running;
			return true;
		}
		
		float _maxRange = maxRange;
		
		// Doubling the range gives hysteresis: with maxRange 10, an idle animal flees at 10 but,
		// once Running, keeps fleeing until 20 away.
		if(_characterState ==CharacterState.Guarding)
			{
				_maxRange*=2;
			}else if(_characterState ==CharacterState.Running)
				_maxRange*=2;
		
		if(dis>_maxRange)
		{						
			return false;
		}

		Carnivore_flag = true;
		_characterState = CharacterState.Running;
		
		return true;
	}
	
	public virtual float Angle()
	{
		 // Puts the player in local space; atan2(x, z) is the yaw from forward: 0 ahead, 90 right,
		 // ±180 behind.
		 Vector3 relative = transform.InverseTransformPoint(target.position);
		 float angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;		
		 return angle;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
	}
 
	public virtual void Damage (float _damage)
	{
		// Ignores hits once dead, so Death starts only once.
		if(_characterState ==CharacterState.Death||health<=0)return;		

		health-= _damage;

		AddFloatingText(transform.position+Vector3.up, _damage.ToString());
		Instantiate(BloodEffect,transform.position,transform.rotation);
		
		// For example, health 1 hit for 0.4 becomes 0.6 and the animal flees; a further 0.7 gives
		// −0.1, clamped to 0, and it dies.
		if(health<=0)
		{			
			health=0;		
			StartCoroutine(Death());
		}else{
			_characterState =CharacterState.Running;
		}
	}
	
	public virtual IEnumerator Death()
	{
		//角色死亡相关处理
		Destroy(positionEffect);
		
		_characterState = CharacterState.Death;
		
		// Stops colliding with the player.
		Physics.IgnoreCollision(collider,target.gameObject.collider);
		isControllable = false;
		
		//game，Info，Hunt
		if(GameObject.Find("Info"))
			GameObject.Find("Info").SendMessage("Hunt",type,SendMessageOptions.DontRequireReceiver);
		
		// A ragdoll replaces the object immediately; without one, the death clip plays for 10
		// seconds first.
		if(ragdoll)
		{
			GameObject animal = (GameObject)	Instantiate(ragdoll,transform.position,transform.rotation);			
			
			
			if(type==0)
			{		
				Debug.Log("============Rabbit_"+animal_type);
				
				animal.GetComponentInChildren<TextureChanger>().ChangeTexture("Rabbit_"+animal_type);
				
			}else if(type==5)
			{
				animal.GetComponentInChildren<TextureChanger>().ChangeTexture("Chicken_Diffuse_"+animal_type);				
			}
			
			Destroy(gameObject);
		}else{
			_animation.CrossFade(deathAnimation.name);
			yield return new WaitForSeconds(10);
			Destroy(gameObject);
		}		
	}
	
	public virtual void AddFloatingText(Vector3 pos,string text)
	{
		// The text exists for one second, and a SetText receiver is optional.
		if(FloatingText){
			GameObject go = (GameObject) Instantiate(FloatingText,pos,transform.rotation);
			go.SendMessage("SetText",text,SendMessageOptions.DontRequireReceiver);
			Destroy(go,1);
		}
	}	
}
