/*
 * Moves a player character through its CharacterController from on-screen joystick or keyboard
 * input taken relative to the camera, and picks idle, walk or run animation from the speed it
 * actually reached. Each Update reads input and smooths the speed, applies gravity, moves the
 * controller, then chooses the animation. The collision flags returned by the move decide
 * grounding on the next frame. Awake must run first: it finds the joystick and camera and reads
 * the saved animal and stat levels that later scale run speed and damage. Damage lowers hp and, at
 * zero, disables control, signals game over to the main camera and swaps in a ragdoll.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class ThirdPersonController2 : MonoBehaviour
{

    public string wolf_Texture;
    //---------Status-------
    public float hp = 100f;
    public float hpmax = 100.0f;
    public float eat;
    public float eatmax = 100.0f;

    private GUITexture life_bar;
    //------------------------
    public AnimationClip idleAnimation;
    public AnimationClip walkAnimation;
    public AnimationClip runAnimation;
    public AnimationClip deathAnimation;
    // The speed when walking
    public float walkMaxAnimationSpeed = 0.75f;
    // when running
    public float runMaxAnimationSpeed = 1.0f;

    Animation _animation;

    public GameObject ragdoll;

    public GameObject BloodEffect;

    public GameObject FloatingText;
    public GameObject HealEffect;

    public CharacterState _characterState;

    // The speed when walking
    public float walkSpeed = 2.0f;
    public float runSpeed = 6.0f;

    public float inAirControlAcceleration = 3.0f;

    // The gravity for the character
    public float gravity = 20.0f;
    public float speedSmoothing = 10.0f;
    public float rotateSpeed = 500.0f;

    private float jumpRepeatTime = 0.05f;
    private float jumpTimeout = 0.15f;
    private float groundedTimeout = 0.25f;

    private Vector3 moveDirection = Vector3.zero;
    private float verticalSpeed = 0.0f;
    private float moveSpeed = 0.0f;
    private CollisionFlags collisionFlags = new CollisionFlags();
    private bool jumping = false;
    private bool jumpingReachedApex = false;

    private Vector3 inAirVelocity = Vector3.zero;
    private float lastGroundedTime = 0.0f;
    private bool isControllable = true;
    private UIJoystick NGUI_Joystic;
    bool eat_enable;
    float v;
    float h;
    bool run_walk_flag;
    GameObject gameUI_button_attack;
    public virtual void Awake()
    {
        gameUI_button_attack=GameObject.Find("Button Attack");
        Debug.Log("gameUI_button_attack: "+gameUI_button_attack);
        // The attack button is removed from the scene whenever it exists, before any other setup
        // runs.
        if( gameUI_button_attack ) 
            Destroy (gameUI_button_attack);

        {
            // Starting from the current forward direction keeps moveDirection non-zero, so
            // LookRotation in Update always has a direction to face.
            moveDirection = transform.TransformDirection(Vector3.forward);
            _animation = (Animation)GetComponent(typeof(Animation));
            // An object tagged NGUI_JOYSTICK with a UIJoystick component must exist, or this line
            // throws and the rest of Awake never runs.
            NGUI_Joystic = (UIJoystick)(GameObject.FindWithTag("NGUI_JOYSTICK")).GetComponent("UIJoystick");
            //UIJoystic脚本を参照
            ((CharacterController)GetComponent(typeof(CharacterController))).detectCollisions = false;
            // The animal chosen on the status screen, whose levels Scene_Animals stores.
            animal = PlayerPrefs.GetInt("SELECT_ANIMAL_CUR");
            SetStatus();
            cameraTransform = Camera.main.transform;

            if (!string.IsNullOrEmpty(wolf_Texture))
                GetComponentInChildren<TextureChanger>().SendMessage("ChangeTexture", wolf_Texture, SendMessageOptions.DontRequireReceiver);
        }
            
    }

    int animal;
    int level_defence;
    int level_move;
    public virtual void SetStatus()
    {
        // Keys join the animal number and a stat digit, so animal 3 reads "ANIMAL_STATUS_LEVEL 31"
        // for defence and "ANIMAL_STATUS_LEVEL 32" for movement.
        level_defence = PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL "+animal+"1");//名前+Nの後ろに付ける
        level_move =  PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL "+animal+"2");//名前+Nの後ろに付ける
        // Each call adds the bonus again to the current runSpeed, so with level 5 a run speed of
        // 6.0 becomes 6.5.
        runSpeed += level_move*0.1f;

    }

    Transform cameraTransform;

    public virtual void UpdateSmoothedMovementDirection()
    {
        bool grounded = IsGrounded();
        Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
        forward.y = 0;
        forward = forward.normalized;
        // This is forward turned a quarter to the right on the ground plane, so a forward of
        // (0,0,1) gives a right of (1,0,0).
        Vector3 right = new Vector3(forward.z, 0, -forward.x);

        //変数
        v = NGUI_Joystic.position.y;
        h = NGUI_Joystic.position.x;

        //インプットファミリー
        if (v == 0)
            v = Input.GetAxisRaw("Vertical");
        if (h == 0)
            h = Input.GetAxisRaw("Horizontal");

        Vector3 targetDirection;

        targetDirection = h * right + v * forward;
        if (grounded)
        {
            // Facing turns only while there is input, so the character keeps its last direction
            // when the stick is released.
            if (targetDirection != Vector3.zero)
            {
                moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Time.deltaTime, 0);
                moveDirection = moveDirection.normalized;

                _characterState = CharacterState.Idle;

            }

            float curSmooth = speedSmoothing * Time.deltaTime;
            // A half-pushed stick at 0.6 gives 0.6 × walkSpeed 2 = 1.2, and a full diagonal is
            // capped at 1 before scaling.
            float targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);

            if(_characterState != CharacterState.Eating)
                _characterState = CharacterState.Idle;

            //オリジナル
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Input.touchCount > 1 || (Mathf.Abs(v) + Mathf.Abs(h)) > 1.0f)
            {
                targetSpeed *= runSpeed;
                _characterState = CharacterState.Running;

            }

            else if (_characterState != CharacterState.Eating)
            {
                targetSpeed *= walkSpeed;
                _characterState = CharacterState.Walking;
            }
                // Eating pins the target speed at zero, so the character glides to a stop through
                // the Lerp below.
                if(_characterState == CharacterState.Eating)
                    targetSpeed = 0;

                // With speedSmoothing 10 at 60 fps, curSmooth is about 0.17, so each frame closes
                // about a sixth of the gap to the target speed.
                moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);
        }
    }

    public virtual void ApplyJumping()
    {
    }

    public virtual void ApplyGravity()
    {
        if (isControllable)	// don't move player at all if not controllable.
        {
            // Apply gravity

            // When we reach the apex of the jump we send out a message
            if (jumping && !jumpingReachedApex && verticalSpeed <= 0.0f)
            {
                jumpingReachedApex = true;
                this.SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
            }

            // Grounding comes from the previous frame's Move, so the fall speed resets one frame
            // after landing and grows by gravity × deltaTime while airborne.
            if (IsGrounded())
                verticalSpeed = 0.0f;
            else
                verticalSpeed -= gravity * Time.deltaTime;

        }
    }

    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        // From the jump height and gravity we deduce the upwards speed 
        // for the character to reach at the apex.
        return Mathf.Sqrt(2 * targetJumpHeight * gravity);
    }

    public virtual void DidJump()
    {
    }
    public virtual void Update()
    {

        // Once Damage has killed the player, this stops all movement, gravity and animation
        // changes.
        if (!isControllable)	// kill all inputs if not controllable.
        {
            return;
        }

        // Handle input movement side to side, forwards and backwards
        UpdateSmoothedMovementDirection();
        // Apply gravity
        ApplyGravity();

        // Apply jumping logic
        ApplyJumping();

        // Calculate actual motion
        Vector3 movement = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0) + inAirVelocity;
        movement *= Time.deltaTime;

        // Move the controller
        CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
        // These flags are what IsGrounded reads, both later in this frame and in the next one.
        collisionFlags = controller.Move(movement);


        if (_animation)
        {
            // While attacking, the animation is left alone so another clip is not crossfaded over
            // it.
            if(!(_characterState == CharacterState.Attack)){

            // Below a squared speed of 0.1, about 0.32 units per second, the character counts as
            // standing still.
            if (controller.velocity.sqrMagnitude < 0.1f)
            {
                _animation.CrossFade(idleAnimation.name);
            }
            else
            {
                if(eat_enable)
                    eat = 0;
				// walking or running
                if (_characterState == CharacterState.Running)
                {
                    // Playback speed follows real velocity but is capped, so moving at 4 units per
                    // second still plays the run clip at 1.0.
                    _animation[runAnimation.name].speed = Mathf.Clamp(controller.velocity.magnitude, 0.0f, runMaxAnimationSpeed);
                    _animation.CrossFade(runAnimation.name);
                }
                else if (_characterState == CharacterState.Walking)
                {
                    _animation[walkAnimation.name].speed = Mathf.Clamp(controller.velocity.magnitude, 0.0f, walkMaxAnimationSpeed);
                    _animation.CrossFade(walkAnimation.name);
                }

            }
            }
        }

        // Set rotation to the move direction
        if (IsGrounded())
        {

            // The rotation is applied only on the ground, so the character holds its heading while
            // falling.
            transform.rotation = Quaternion.LookRotation(moveDirection);
        }

    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
		if (hit.moveDirection.y > 0.01f)
            return;
    }

    public virtual float GetSpeed()
    {
        return moveSpeed;
    }

    public virtual bool IsGrounded()
    {
        return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }

    public virtual Vector3 GetDirection()
    {
        return moveDirection;
    }

    public virtual bool IsGroundedWithTimeout()
    {
        // True while fewer than groundedTimeout seconds have passed since lastGroundedTime.
        return lastGroundedTime + groundedTimeout > Time.time;
    }

    //運ぶ時に
    public virtual void Reset()
    {
        gameObject.tag = "Player";
    }
        public virtual void Damage(float damage)
        {
        // The blood effect spawns before the control check, so a player who cannot be controlled
        // still shows hits but loses no hp.
        Instantiate(BloodEffect, transform.position, transform.rotation);

        if (!isControllable)
            return;

        // Each defence level removes 5 %, so level 4 turns 10 damage into 8, and level 20 or above
        // makes a hit do nothing after the clamp below.
        damage -= damage * level_defence*0.05f;

        if (damage <= 0)
            damage = 0;

        hp -= damage;

		if(hp <= 0)
			hp = 0;


        if (hp <= 0)
        {

            // Control is turned off first, so Update ignores input from now on even if no ragdoll
            // replaces this object.
            isControllable = false;
            Camera.main.SendMessage("Set_GameOver", true, SendMessageOptions.DontRequireReceiver);

            if (ragdoll)
            {
                GameObject o = (GameObject)Instantiate(ragdoll, transform.position, transform.rotation);
                // The ragdoll takes the Player tag so that whatever searches by tag finds the body
                // left behind.
                o.tag = "Player";
                if (!string.IsNullOrEmpty(wolf_Texture))
                    o.GetComponentInChildren<TextureChanger>().ChangeTexture(wolf_Texture);
                Destroy(gameObject);
                // Returning after Destroy keeps the death animation below from being played on a
                // removed object; that clip plays only when no ragdoll is set.
                return;
            }

            _animation.CrossFade(deathAnimation.name);


        }

    }

    public virtual void OnApplicationPause(bool pause)
    {
    }

    public virtual void OnApplicationQuit()
    {
        EndTime();
    }

    public virtual void EndTime()
    {
    }

    public virtual void CheckTime()
    {
    }

    public virtual void Hunting(Collider other)
    {
    }

    public virtual void Init_Date()
    {
        // Zeroes the saved time, day, life and hunger keys so the next session starts from fresh
        // progress.
        PlayerPrefs.SetInt("DATETIME_HOUR", 0);
        PlayerPrefs.SetInt("DayOfYear", 0);
        PlayerPrefs.SetInt("WOLF_LIFE", 0);
        PlayerPrefs.SetInt("PLAYER_LIFE", 0);
        PlayerPrefs.SetInt("PLAYER_HUNGRY", 0);
    }

    public virtual void Set_GameUI()
    {
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
    }

    public virtual void OnTriggerStay(Collider other)
    {
    }

    public virtual void OnTriggerExit(Collider other)
    {
    }

    public virtual void AttackON()
    {
    }

    public virtual void AttackOFF()
    {
    }

    public virtual void ShowPoint(int point)
    {
    }

    public virtual void AddFloatingText(Vector3 pos, string text, Color color)
    {
    }

    public virtual void AddFloatingText(Vector3 pos, string text)
    {
    }

    public virtual void Set_HP(float heal)
    {
        // Only the upper limit is enforced here, so healing past hpmax stops at hpmax, and the
        // zero-health handling stays in Damage.
        hp += heal;
        if (hp > hpmax)
            hp = hpmax;
    }

    public virtual void Set_StateIDLE()
    {
        _characterState = CharacterState.Idle;
        _animation.CrossFade(idleAnimation.name);
    }

    public virtual void Set_isControllable(bool flag)
    {
        isControllable = flag;
    }

    public virtual void PlayHowl()
    {
    }

    public virtual float RotateTowardsPosition(Vector3 targetPos, float rotateSpeed)
    {
        Vector3 relative = transform.InverseTransformPoint(targetPos);
        // The angle is measured in local space, in degrees, with positive meaning to the right, so
        // a target at local (1,0,1) gives 45.
        return Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;
    }

    public virtual void Set_Texture(string name)
    {
        wolf_Texture = name;
        GetComponentInChildren<TextureChanger>().SendMessage("ChangeTexture", wolf_Texture, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void SetRun_Walk()
    {
        // Each call flips the flag between its two values.
        if (run_walk_flag)
            run_walk_flag = false;
        else
            run_walk_flag = true;
    }
}
