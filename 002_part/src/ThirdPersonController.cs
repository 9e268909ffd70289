/*
 * Drives a CharacterController animal each frame: Update records jump presses,
 * UpdateSmoothedMovementDirection turns joystick or keyboard input into a camera-relative
 * direction, speed and CharacterState, ApplyGravity and ApplyJumping set vertical speed, and the
 * summed motion is moved and matched to an animation. Trigger callbacks remember the nearby live
 * animal (Animal layer) as the attack target and the nearby carcass (Ragdoll layer) as the thing
 * to eat. FixedUpdate then advances eating and drains or refills stamina from the state Update
 * chose. Upgrade levels come from PlayerPrefs at Awake, while hp and hunger are written back on
 * pause or quit. Other objects drive it through SendMessage names such as AttackON, Set_HP and
 * PlayHowl.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Awake and Update cast GetComponent results straight to CharacterController, so the component
/// must exist.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class ThirdPersonController : MonoBehaviour
{
	public bool tutorial_flag = false;

	public string wolf_Texture;

	/// <summary>
	/// SetStatus adds 10% per attack level once in Awake. For example, 3 at level 2 becomes 3.6,
	/// and another SetStatus call would raise it again.
	/// </summary>
	public float damage = 3;
	public float hp = 100;
	public float hpmax = 100;

	/// <summary>
	/// Fullness on a 0 to 1000 scale. Hunting caps it at 1000, and running loses up to 2 speed
	/// units as it falls toward 0.
	/// </summary>
	public float hungry = 1000;

	/// <summary>
	/// Eating progress toward eatmax, growing by eat_spped per second in FixedUpdate. With 100 and
	/// 10, a carcass takes 10 seconds, and any reset to 0 starts it over.
	/// </summary>
	public float eat = 0;
	public float eatmax = 100;
	public float eat_spped = 10;
	private GameObject eat_blood;
	private Collider eat_animal = null;

	public float stamina = 100;
	public float staminaMax = 100;
	/// <summary>
	/// Drain rate multiplier. At 0, running never lowers stamina.
	/// </summary>
	public float staminaTime = 0;
	private float staminaStart;
	private float staminaEnd;
	private bool staminaStartFlag = false;
	private bool staminaEndFlag = false;
	/// <summary>
	/// Time after which stamina may refill. It is pushed 3 seconds ahead when stamina runs out.
	/// </summary>
	private float staminaEndDelay = 3;

	private GUIText day;
	private GUITexture life_bar;
	private GUITexture hungry_bar;

	public AnimationClip idleAnimation;
	public AnimationClip walkAnimation;
	public AnimationClip runAnimation;
	public AnimationClip jumpPoseAnimation;
	public AnimationClip deathAnimation;
	public AnimationClip attackAnimation;
	public AnimationClip eatAnimation;
	public AnimationClip howlAnimation;
	public float walkMaxAnimationSpeed = 0.75f;
	public float runMaxAnimationSpeed = 1.0f;
	public float attackAnimationSpeed = 1.0f;
	private Animation _animation;

	public GameObject ragdoll;
	public GameObject attackEffect;
	public float attack_time = 2;
	public Transform attack_position;
	private bool attackEffect_flag = false;
	/// <summary>
	/// The Animal-layer collider last reported by the triggers. It is cleared on any Animal exit.
	/// </summary>
	Collider attackAnimal = null;
	bool attackAnimal_flag = false;
	bool attack_flag = false;
	public GameObject BloodEffect;
	public GameObject BloodEffect2;
	public GameObject FloatingText;
	public GameObject HealEffect;

	public CharacterState _characterState;

	// The speed when walking
	public float walkSpeed = 2.0f;
	public float runSpeed = 6.0f;

	public float inAirControlAcceleration = 3.0f;

	// How high do we jump when pressing jump and letting go immediately
	public float jumpHeight = 0.5f;

	// The gravity for the character
	public float gravity = 20.0f;
	public float speedSmoothing = 10.0f;
	public float rotateSpeed = 500.0f;
	public bool canJump = true;

	private float jumpRepeatTime = 0.05f;
	/// <summary>
	/// A jump press still counts if the player lands within this many seconds after it.
	/// </summary>
	private float jumpTimeout = 0.15f;
	private float groundedTimeout = 0.25f;

	// The current move direction in x-z
	private Vector3 moveDirection = Vector3.zero;
	// The current vertical speed
	private float verticalSpeed = 0.0f;
	// The current x-z move speed
	private float moveSpeed = 0.0f;

	// The last collision flags returned from controller.Move
	private CollisionFlags collisionFlags;

	// Are we jumping? (Initiated with jump button and not grounded yet)
	private bool jumping = false;
	private bool jumpingReachedApex = false;

	// Last time the jump button was clicked down
	private float lastJumpButtonTime = -10.0f;
	// Last time we performed a jump
	private float lastJumpTime = -1.0f;


	// the height we jumped from (Used to determine for how long to apply extra jump power after jumping.)
	private float lastJumpStartHeight = 0.0f;


	private Vector3 inAirVelocity = Vector3.zero;

	private float lastGroundedTime = 0.0f;

	private bool isControllable = true;
	/// <summary>
	/// The on-screen joystick. On each axis its value wins over the keyboard whenever it is
	/// nonzero.
	/// </summary>
	UIJoystick NGUI_Joystic;

	private float checking_time = 0;

	bool eat_enable = false;

	private float v;
	private float h;
	private int animal;
	private int level_attack;
	private int level_defence;
	private int level_move;
	private Transform cameraTransform;
	private bool run_walk_flag;
	private PlayerSound sound;

	public void Awake()
	{
		// Stops this object's layer from physically colliding with the Player layer.
		Physics.IgnoreLayerCollision(gameObject.layer, LayerMask.NameToLayer("Player"));

		sound = (PlayerSound)GetComponent(typeof(PlayerSound));
		checking_time = Time.time;
		moveDirection = transform.TransformDirection(Vector3.forward);
		_animation = (Animation)GetComponent(typeof(Animation));
		// Awake expects an object tagged NGUI_JOYSTICK with a UIJoystick and an object named
		// "Button Attack". Without them it stops with a null reference.
		NGUI_Joystic = (UIJoystick)GameObject.FindWithTag("NGUI_JOYSTICK").GetComponent("UIJoystick");
		GameObject.Find("Button Attack").SendMessageUpwards("SetTarget", gameObject, SendMessageOptions.DontRequireReceiver);

		((CharacterController)GetComponent(typeof(CharacterController))).detectCollisions = false;

		animal = PlayerPrefs.GetInt("PLAYER_ANIMAL");
		// This must run only once, because SetStatus adds to damage and runSpeed instead of
		// recomputing them.
		SetStatus();
		// Movement is always taken relative to the main camera.
		cameraTransform = Camera.main.transform;
		if (!string.IsNullOrEmpty(wolf_Texture))
			GetComponentInChildren(typeof(TextureChanger)).SendMessage("ChangeTexture", wolf_Texture, SendMessageOptions.DontRequireReceiver);
	}

	public void SetStatus()
	{
		int select_animal = PlayerPrefs.GetInt("SELECT_ANIMAL_CUR");
		Debug.Log("select_animal: " + select_animal);

		// Keys are built by concatenation, so selected animal 2 reads "ANIMAL_STATUS_LEVEL 20". A
		// missing key reads as 0 and leaves the stat unchanged.
		level_attack = PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal + "0");
		level_defence = PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal + "1");
		level_move = PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal + "2");

		Debug.Log("level_attack: " + level_attack);
		Debug.Log("level_defence: " + level_defence);
		Debug.Log("level_move: " + level_move);

		damage += damage * (level_attack * 0.1f);
		Debug.Log("damage: " + damage);

		// A flat 0.1 per move level, so 6.0 at level 3 becomes 6.3.
		runSpeed += level_move * 0.1f;
		Debug.Log("runSpeed: " + runSpeed);
	}

	public void UpdateSmoothedMovementDirection()
	{
		bool grounded = IsGrounded();

		// Forward vector relative to the camera along the x-z plane	
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		// Flattening and renormalising keeps camera pitch from shortening forward movement.
		forward.y = 0f;
		forward = forward.normalized;

		// Right vector relative to the camera
		// Always orthogonal to the forward vector
		Vector3 right = new Vector3(forward.z, 0, -forward.x);

		v = NGUI_Joystic.position.y;
		h = NGUI_Joystic.position.x;

		// The keyboard axis is used only when the joystick axis is exactly zero, and each axis is
		// checked separately.
		if (v == 0)
			v = Input.GetAxisRaw("Vertical");

		if (h == 0)
			h = Input.GetAxisRaw("Horizontal");

		// Target direction relative to the camera
		Vector3 targetDirection = h * right + v * forward;

		// Grounded controls
		if (grounded)
		{
			// Only grounded frames change direction, speed or state. In the air the last values
			// carry on, so a jump keeps its takeoff velocity.
			if (targetDirection != Vector3.zero)
			{
				// The limit is in radians: 500 at 60 fps allows about 8.3 per frame, which is more
				// than a half turn, so the turn is effectively immediate.
				moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Time.deltaTime, 0);
				moveDirection = moveDirection.normalized;
				_characterState = CharacterState.Idle;
			}

			float acceleration = speedSmoothing * Time.deltaTime;
			// Clamping stops diagonal keyboard input (magnitude about 1.41) from being faster than
			// straight input.
			float targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);


			// The state falls back to Idle every grounded frame unless eating, and the branches
			// below pick the real state.
			if (_characterState != CharacterState.Eating)
				_characterState = CharacterState.Idle;


			// An attack comes from Fire3 or from attack_flag held between AttackON and AttackOFF.
			// Speed is zeroed so the animal stands while attacking.
			if (Input.GetButton("Fire3") || attack_flag)
			{
				targetSpeed = 0;
				_characterState = CharacterState.Attack;

				// Sound 0 plays only while the attack clip is at time 0, that is, when a swing
				// begins.
				if(_animation[attackAnimation.name].time == 0 && sound)
					sound.SetAudioPlay(0, false);
			}
			else
			{
				// Running needs stamina above 0 plus Shift, two or more touches, or a joystick
				// push where |v|+|h| exceeds 1 (for example 0.8 and 0.5).
				if (stamina > 0 && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Input.touchCount > 1 || Mathf.Abs(v) + Mathf.Abs(h) > 1))
				{
					// Hunger lowers run speed. With runSpeed 6 and hungry 500, full input gives 6
					// - 0.5*2 = 5.
					targetSpeed *= runSpeed - (1 - hungry / 1000) * 2;
					_characterState = CharacterState.Running;

					if (tutorial_flag)
						Camera.mainCamera.SendMessage("Enabled_Run", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					// While eating, walking is skipped and the check below forces speed to 0.
					if (_characterState != CharacterState.Eating)
					{
						targetSpeed *= walkSpeed;
						_characterState = CharacterState.Walking;
					}
				}
			}

			if (_characterState == CharacterState.Eating)
				targetSpeed = 0;

			// At speedSmoothing 10 and 60 fps, t is about 0.17, so each frame closes about a sixth
			// of the gap to the target speed.
			moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, acceleration);
		}
	}


	public void ApplyJumping()
	{
		// Prevent jumping too fast after each other
		if (lastJumpTime + jumpRepeatTime > Time.time)
			return;

		// The press time is set in Update, and DidJump resets it to -10 so one press cannot jump
		// twice.
		if (IsGrounded() && canJump && Time.time < lastJumpButtonTime + jumpTimeout)
		{
			// Jump
			// - Only when pressing the button down
			// - With a timeout so you can press the button slightly before landing		
			verticalSpeed = CalculateJumpVerticalSpeed(jumpHeight);
			// Sent to this object, so this component's DidJump marks the jump.
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			Debug.Log("Jumping...1");
		}
	}

	public void ApplyGravity()
	{
		//Apply gravity
		if (isControllable)
		{
			// When we reach the apex of the jump we send out a message
			if (jumping && !jumpingReachedApex && verticalSpeed <= 0.0f)
			{
				jumpingReachedApex = true;
				SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
			}

			// Grounded comes from the previous Move. Because this zeroes vertical speed, Update
			// must call ApplyJumping after ApplyGravity or every jump would be cancelled.
			if (IsGrounded())
				verticalSpeed = 0.0f;
			else
				verticalSpeed -= gravity * Time.deltaTime;
		}
	}

	/// <summary>
	/// Vertical speed is sqrt(2gh). With 0.5 and 20 that is sqrt(20), about 4.47.
	/// </summary>
	public float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}

	public void DidJump()
	{
		jumping = true;
		jumpingReachedApex = false;
		lastJumpTime = Time.time;
		lastJumpStartHeight = transform.position.y;
		lastJumpButtonTime = -10;

		_characterState = CharacterState.Jumping;
	}

	public void Update()
	{
		if (!isControllable)
			return;

		// Only the press time is stored here. ApplyJumping decides whether it becomes a jump.
		if (Input.GetButtonDown("Jump"))
		{
			lastJumpButtonTime = Time.time;
		}

		// Order matters: input sets speed and state, gravity may zero vertical speed, jumping may
		// then set it, and the sum is moved once.
		UpdateSmoothedMovementDirection();

		// Apply gravity
		ApplyGravity();

		// Apply jumping logic
		ApplyJumping();

		// Calculate actual motion
		var movement = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0) + inAirVelocity;
		movement *= Time.deltaTime;

		// Move the controller
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		// These flags are the only source for IsGrounded in the next frame.
		collisionFlags = controller.Move(movement);

		if (_animation)
		{
			if (_characterState == CharacterState.Attack)
			{
				_animation[attackAnimation.name].speed = attackAnimationSpeed;
				// WrapMode.Once lets the clip time return to 0, which re-arms the hit below for
				// the next swing.
				_animation[attackAnimation.name].wrapMode=WrapMode.Once;
				_animation.CrossFade(attackAnimation.name);

				if (_animation[attackAnimation.name].time == 0)
					attackEffect_flag = true;

				// The hit lands once per swing, when clip time passes length / attack_time. With
				// attack_time 2, that is halfway through the clip.
				if (attackEffect_flag && _animation[attackAnimation.name].time > _animation[attackAnimation.name].length / attack_time)
				{
					if (attackAnimal)
					{
						// Aims at the target, and the grounded rotation at the end of Update turns
						// the body to face it.
						moveDirection = attackAnimal.transform.position - transform.position;
						moveDirection.y = 0;
					}

					Instantiate(attackEffect, attack_position.position, transform.rotation);
					attackEffect_flag = false;

					// Damage reaches the animal only while it is still inside the trigger.
					if (attackAnimal_flag && attackAnimal)
						attackAnimal.SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);

					if (tutorial_flag)
						Camera.mainCamera.SendMessage("Enabled_Attack", SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				// A squared speed below 0.1 counts as standing, which is under about 0.32 units
				// per second.
				if (controller.velocity.sqrMagnitude < 0.1f)
				{
					// During a howl nothing else plays until the howl clip stops.
					if (_characterState == CharacterState.howl)
					{
						if (!_animation.IsPlaying(howlAnimation.name))
						{
							_characterState = CharacterState.Idle;
						}
					}
					else
					{
						_animation.CrossFade(idleAnimation.name);

						// Eating starts only when a carcass is in range and input is near zero
						// (|v|+|h| ≤ 0.1).
						if (!eat_enable)
							_animation.CrossFade(idleAnimation.name);
						else if (Mathf.Abs(v) + Mathf.Abs(h) <= 0.1f)
						{
							_animation.CrossFade(eatAnimation.name);
							_characterState = CharacterState.Eating;
							Debug.Log("_characterState: " + _characterState);

							if (sound)
								sound.Check_AudioPlay(1, true, true);
						}
					}
				}
				else
				{
					// Moving beside a carcass throws away the eating progress.
					if (eat_enable)
					{
						eat = 0;

						if (sound)
							sound.Check_AudioPlay(1, true, false);
					}

					if (_characterState == CharacterState.Running)
					{
						// The run clip speeds up with real velocity but is capped at
						// runMaxAnimationSpeed.
						_animation[runAnimation.name].speed = Mathf.Clamp(controller.velocity.magnitude, 0, runMaxAnimationSpeed);
						_animation.CrossFade(runAnimation.name);
					}
					else if (_characterState == CharacterState.Walking)
					{
						_animation[walkAnimation.name].speed = Mathf.Clamp(controller.velocity.magnitude, 0, walkMaxAnimationSpeed);
						_animation.CrossFade(walkAnimation.name);
					}
				}
			}
		}

		if (IsGrounded())
			transform.rotation = Quaternion.LookRotation(moveDirection);
	}

	public void  OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.moveDirection.y > 0.01f)
			return;
	}

	public float GetSpeed()
	{
		return moveSpeed;
	}

	public bool IsGrounded()
	{
		// This reads only the last Move's flags, so it is false before the first Move.
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

	public Vector3 GetDirection()
	{
		return moveDirection;
	}

	public bool IsGroundedWithTimeout()
	{
		return lastGroundedTime + groundedTimeout > Time.time;
	}

	/// <summary>
	/// Unity calls this in the editor when the component is added or reset.
	/// </summary>
	public void Reset()
	{
		gameObject.tag = "Player";
	}

	public void Damage(float damage)
	{
		// The blood effect spawns even after control is lost or hp is already 0.
		Instantiate(BloodEffect, transform.position, transform.rotation);

		if (!isControllable)
			return;

		// Each defence level removes 5%, so 10 damage at level 4 becomes 8. Level 20 or above
		// gives 0.
		damage -= damage * level_defence * 0.05f;

		if (damage <= 0)
			damage = 0;

		hp -= damage;

		if (hp <= 0)
			hp = 0;

		if (hp <= 0)
		{
			isControllable = false;
			Camera.main.SendMessage("Set_GameOver", true, SendMessageOptions.DontRequireReceiver);

			if (ragdoll)
			{
				// The ragdoll takes over as the Player-tagged object and gets the same texture.
				// Destroying this object ends this component.
				GameObject obj = (GameObject)Instantiate(ragdoll, transform.position, transform.rotation);
				obj.tag = "Player";

				if (!string.IsNullOrEmpty(wolf_Texture))
					((TextureChanger)obj.GetComponentInChildren(typeof(TextureChanger))).ChangeTexture(wolf_Texture);

				Destroy(gameObject);
			}
			else
				_animation.CrossFade(deathAnimation.name);
		}
	}

	public void OnApplicationPause(bool pause)
	{
		// Saving happens only when pausing, but CheckTime runs on both pause and resume.
		if (pause)
			EndTime();

		CheckTime();
	}

	public void OnApplicationQuit()
	{
		EndTime();
	}

	public void EndTime()
	{
		DateTime date = DateTime.Now;

		PlayerPrefs.SetInt("DayOfYear", date.DayOfYear);
		PlayerPrefs.SetInt("DATETIME_HOUR", date.Hour);
		// Values are truncated to ints, so hp 57.8 is saved as 57.
		PlayerPrefs.SetInt("PLAYER_LIFE", (int)hp);
		PlayerPrefs.SetInt("PLAYER_HUNGRY", (int)hungry);
	}

	public void CheckTime()
	{
	}

	public void Hunting(Collider other)
	{
		string name = other.transform.root.name;

		// Hunger gain depends on the prey's root object name. An unlisted name adds no hunger but
		// still heals 10 hp.
		if (name == "Chicken" || name == "Chicken_Black" || name == "Chicken_BW" || name == "Chicken_TwoTone" || name == "Chicken_WHITE")
			hungry += 15;
		else if (name == "Rabbit_Brown" || name == "Rabbit_White")
			hungry += 30;
		else if (name == "Boar")
			hungry += 45;
		else if (name == "Sheep")
			hungry += 60;
		else if (name == "Stag")
			hungry += 75;
		else if (name == "Horse")
			hungry += 90;
		else if (name == "Cow")
			hungry += 90;

		if (hungry > 1000)
			hungry = 1000;

		hp += 10;
		if (hp > hpmax)
			hp = hpmax;

		Set_GameUI();
	}

	public void Init_Date()
	{
		// Zeroes the saved time and status keys that EndTime writes.
		PlayerPrefs.SetInt("DATETIME_HOUR", 0);
		PlayerPrefs.SetInt("DayOfYear", 0);

		PlayerPrefs.SetInt("WOLF_LIFE", 0);
		PlayerPrefs.SetInt("PLAYER_LIFE", 0);
		PlayerPrefs.SetInt("PLAYER_HUNGRY", 0);
	}

	public void Set_GameUI()
	{
	}

	public void FixedUpdate()
	{
		// Eating advances only when the state, the enable flag and a carcass reference all agree.
		// Otherwise the blood overlay is switched off.
		if (_characterState == CharacterState.Eating && eat_enable && eat_animal)
		{
			// The setup (face the carcass, zoom, overlay) runs whenever progress is 0, so it
			// repeats after any reset.
			if (eat == 0)
			{
				Debug.Log("_characterState: " + _characterState);
				moveDirection = eat_animal.transform.position - transform.position;
				moveDirection.y = 0;

				Camera.main.SendMessage("StartZoom", SendMessageOptions.DontRequireReceiver);

				if (BloodEffect2)
					BloodEffect2.SetActive(true);
			}

			// The blood effect starts from the second tick, and only while no earlier instance is
			// held in eat_blood.
			if (eat_blood == null && eat > 0)
				eat_blood = (GameObject)Instantiate(BloodEffect, eat_animal.transform.position, eat_animal.transform.rotation);

			eat += Time.fixedDeltaTime * eat_spped;

			if (eat >= eatmax)
			{
				Camera.main.SendMessage("EndZoom", SendMessageOptions.DontRequireReceiver);
				_characterState = CharacterState.Idle;
				// Removing the collider takes the carcass out of trigger checks before its root is
				// told to Start_Destroy.
				Destroy(eat_animal.collider);
				eat_animal.transform.root.SendMessage("Start_Destroy", SendMessageOptions.DontRequireReceiver);
				eat_animal = null;
				eat = 0;
				eat_enable = false;
				if (BloodEffect2)
					BloodEffect2.SetActive(false);
				Instantiate(HealEffect, transform.position + Vector3.up, transform.rotation);
			}
		}
		else if (BloodEffect2)
			BloodEffect2.SetActive(false);

		if (_characterState == CharacterState.Running)
		{
			if (!staminaStartFlag)
				staminaStart = Time.time;

			staminaStartFlag = true;

			// staminaStart is fixed when running starts, so each tick drains more the longer the
			// run lasts. At staminaTime 1, after 2 seconds each tick removes 2.
			stamina -= (Time.time - staminaStart) * staminaTime;

			if (stamina <= 0)
			{
				stamina = 0;
				staminaEndDelay = Time.time + 3;
			}
			else
				staminaEndDelay = Time.time;

			staminaEndFlag = false;
		}
		else if (staminaEndDelay < Time.time)
		{
			if (!staminaEndFlag)
				staminaEnd = Time.time;

			staminaEndFlag = true;

			// Refilling runs at twice the drain rate and also grows with time since resting began.
			stamina += (Time.time - staminaEnd) * (staminaTime * 2);

			if (stamina > staminaMax)
				stamina = staminaMax;

			// Clearing the other flag makes the next run or rest restart its timer.
			staminaStartFlag = false;
		}
	}

	public IEnumerator OnTriggerEnter(Collider other)
	{
		Debug.Log("OnTriggerEnter: " + other);

		// Live animals become the attack target. Carcasses become the eating target unless one is
		// already being eaten.
		if (LayerMask.LayerToName(other.gameObject.layer) == "Animal")
		{
			attackAnimal_flag = true;
			attackAnimal = other;
		}
		else if (LayerMask.LayerToName(other.gameObject.layer) == "Ragdoll")
		{
			if (!eat_enable)
			{
				// Without an eat clip, carcasses are ignored.
				if (eatAnimation == null)
					yield break;

				eat_enable = true;
				eat_animal = other;
				eat = 0;

				if (sound)
				{
					// After half a second, the eating sound starts only if Update has already
					// switched to Eating.
					yield return new WaitForSeconds(0.5f);
					Debug.Log("yield WaitForSeconds( 0.5 )");
					if (_characterState == CharacterState.Eating)
						sound.SetAudioPlay(1, true);
				}
			}
		}
	}

	public void OnTriggerStay(Collider other)
	{
		// Re-asserting each physics step brings back a still-overlapping target after another
		// animal's exit cleared it.
		if (LayerMask.LayerToName(other.gameObject.layer) == "Animal")
		{
			attackAnimal_flag = true;
			attackAnimal = other;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (LayerMask.LayerToName(other.gameObject.layer) == "Animal")
		{
			// Clears the target no matter which animal left.
			attackAnimal_flag = false;
			attackAnimal = null;
		}
		else if (LayerMask.LayerToName(other.gameObject.layer) == "Ragdoll")
		{
			eat_enable = false;
			eat_animal = null;
			eat = 0;

			if (sound)
				sound.AudioStop();

			Camera.main.SendMessage("EndZoom", SendMessageOptions.DontRequireReceiver);

			if (BloodEffect2)
				BloodEffect2.SetActive(false);

			if (_characterState == CharacterState.Eating)
				_characterState = CharacterState.Idle;
		}
	}

	public void TriggerExit()
	{
		// Does the same reset as leaving a carcass trigger, but only if eating was enabled.
		if (eat_enable)
		{
			eat_enable = false;
			eat_animal = null;
			eat = 0;

			if (sound)
				sound.AudioStop();

			Camera.main.SendMessage("EndZoom", SendMessageOptions.DontRequireReceiver);

			if (BloodEffect2)
				BloodEffect2.SetActive(false);

			if (_characterState == CharacterState.Eating)
				_characterState = CharacterState.Idle;
		}
	}

	public void AttackON()
	{
		// Stays set until AttackOFF, so every grounded frame in between is an attack.
		attack_flag = true;
	}

	public void AttackOFF()
	{
		attack_flag = false;

		if (sound)
			sound.AudioStop();
	}

	public void Set_HP(float heal)
	{
		hp += heal;
		// Healing is capped at hpmax.
		if (hp > hpmax)
			hp = hpmax;

		if (tutorial_flag)
			Camera.mainCamera.SendMessage("Enabled_Eat", SendMessageOptions.DontRequireReceiver);

		if (sound)
			sound.Check_AudioPlay(1, true, false);
	}

	public void Set_StateIDLE()
	{
		// Update returns early until Set_isControllable(true) restores control.
		isControllable = false;
		_characterState = CharacterState.Idle;
		_animation.CrossFade(idleAnimation.name);
	}

	public IEnumerator PlayHowl()
	{
		Debug.Log("===============PlayHowl");
		// Control stays off after the howl, because this coroutine never restores it.
		isControllable = false;

		if (attackAnimal)
		{
			moveDirection = attackAnimal.transform.position - transform.position;
			moveDirection.y = 0;
			transform.rotation = Quaternion.LookRotation(moveDirection);
		}

		_characterState = CharacterState.howl;
		if (sound)
			sound.AudioStop();

		if (howlAnimation)
		{
			// The wait below uses the clip's length, not scaled by this 0.5 speed.
			_animation[howlAnimation.name].speed = 0.5f;
			_animation.CrossFade(howlAnimation.name);

			GameObject.FindWithTag("Sound_Effect").SendMessage("Play", SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(howlAnimation.length);
		}

		_animation.Blend(idleAnimation.name);
	}

	public float RotateTowardsPosition(Vector3 targetPos, float rotateSpeed)
	{
		// Returns the signed yaw to the target in degrees. A point straight to the right gives 90,
		// and one straight behind gives 180.
		Vector3 relative = transform.InverseTransformPoint(targetPos);
		return Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;
	}

	public void SetRun_Walk()
	{
		if (run_walk_flag)
			run_walk_flag = false;
		else
			run_walk_flag = true;
	}

	public void Set_isControllable(bool flag)
	{
		isControllable = flag;
	}

	public void Set_tutorial_flag(bool flag)
	{
		tutorial_flag = flag;
	}

	public void Set_Texture(string name)
	{
		// Stores the name and sends it to the child TextureChanger, the same way Awake does.
		wolf_Texture = name;
		GetComponentInChildren(typeof(TextureChanger)).SendMessage("ChangeTexture", wolf_Texture, SendMessageOptions.DontRequireReceiver);
	}

	public void Main()
	{

	}
}
