/*
 * Drives one animal through a small state machine run from Update: 0 idle, 1 chase, 2 attack, 3
 * free walk, and 4 dead. Only Death sets 4, and Update has no branch for it, so a dead animal
 * stops acting. Idle and FreeWalk start a chase when the player comes within watchDistance unless
 * passive_flag is set; Move hands over to Attack in range, and Attack drops back to idle out of
 * range. Damage arrives by message, wakes nearby same-named animals through SameAnimal, and ends
 * in Death. characterController is assigned in Start, before FreeWalk or Move walks the animal.
 */
using UnityEngine;

[System.Serializable]
public class Attack_Animal_AI : MonoBehaviour 
{
	private CharacterController characterController;

	/// <summary>
	/// When true the animal never starts a chase or an attack on its own; Damage and SameAnimal
	/// clear it, and Attack sets it when the target is on a ragdoll layer.
	/// </summary>
	public bool passive_flag;
	
    public int type = 0;
    public float health = 1;
    public float HPmax = 1;
	
	/// <summary>
	/// Half-width in degrees of the cone in front of the animal where a hit lands, compared with
	/// the absolute value of Angle().
	/// </summary>
	public float attack_range = 45;

    public GameObject positionEffect;
    public GameObject FloatingText;
    public GameObject BloodEffect;
    public GameObject attackEffect;
    public Transform attack_position;
    /// <summary>
    /// Divisor of the attack clip length that gives the moment the hit is applied: with a 1.2 s
    /// clip and attack_time 2 the hit comes at 0.6 s.
    /// </summary>
    public float attack_time = 2;
    /// <summary>
    /// Armed when an in-range swing starts from clip time zero, and cleared when its hit moment is
    /// handled, so each armed swing is resolved once.
    /// </summary>
    bool attackEffect_flag;

	/// <summary>
	/// Beyond this distance from the player the skinned mesh and positionEffect are hidden, though
	/// the state machine keeps running.
	/// </summary>
	public float visible_distance = 80;

	public AnimationClip idleAnimation;
	public AnimationClip idleAnimation1;
	public AnimationClip idleAnimation2;
	public AnimationClip walkAnimation;
	public AnimationClip runAnimation;
	public AnimationClip attackAnimation;
    public AnimationClip deathAnimation;

	public float runAnimationSpeed = 1.0f;
    public float attackAnimationSpeed = 1.0f;

    public GameObject ragdoll;

    public float speed = 1.0f;
    public float watchDistance = 30.0f;
    public float attackDistance = 0.8f;
    public float rotateSpeed = 120.0f;

    private Transform target;
    private int state = 0;
    public float freeWalkTime = 10.0f;
    public float freeWalkTime_during = 3.0f;
    /// <summary>
    /// Time the last free walk started or ended; Idle waits freeWalkTime after it before starting
    /// another walk.
    /// </summary>
    private float freeWalkTime_Last = 10.0f;
    public float idleTime = 10.0f;
    public float idleTime_during = 3.0f;
    /// <summary>
    /// Time the idle clip was last chosen; Move sets it to zero so the next Idle call picks a clip
    /// at once.
    /// </summary>
    private float idleTime_Last = 10.0f;

    private Vector3 freePosition;
	private Transform mTrans;
    private SkinnedMeshRenderer skin;


    private float attackTime;
    public float attackTime_delay = 1;
	
	public float damage = 1;

	public AudioClip attack_clip;
	public AudioClip impact_clip;
	
	private Quaternion last_attack_rotation;


    public virtual void Start() 
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
            target = player.GetComponent(typeof(Transform)) as Transform;
        characterController = GetComponent(typeof(CharacterController)) as CharacterController;

        animation.CrossFade(idleAnimation.name);

        // 조금 더 자연스럽게 랜덤하게 액션을 취하기 위해 액션 시간을 랜덤하게 조정
        freeWalkTime_during += Random.value * 2;
        idleTime_during += Random.value * 2;

        mTrans = transform;

        skin = GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        // 스토리 첫 동물 무조건 앞에 있게,,
        if (Application.loadedLevelName == "LifeOfLeopard Intro")
            visible_distance = 1000;
    }

    
    public virtual void Update() 
    {
        // With no player object, play the idle clip, look the player up again and skip the state
        // machine this frame.
        if (!target)
        {
            animation.CrossFade(idleAnimation.name);
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
                target = player.GetComponent(typeof(Transform)) as Transform;
            return;
        }

        if ((mTrans.position - target.position).magnitude > visible_distance)
        {
            skin.enabled = false;

			if(positionEffect)
            	positionEffect.SetActive(skin.enabled);
        }
        else
        {
            skin.enabled = true;

			// While alive, positionEffect shows only on animals tagged Target; for all others it
			// is turned off whenever the mesh is visible.
			if(state != 4 && positionEffect)
                if (tag == "Target")
                    positionEffect.SetActive(skin.enabled);
                else
                    positionEffect.SetActive(!skin.enabled);
        }

        if (state == 0)
        {
            Idle();
        }
        else if (state == 1)
        {
            Move();
        }
        else if (state == 2)
        {
            Attack();
        }
        else if (state == 3)
        {
            FreeWalk();
        }
    }


    public virtual void Idle()
    {
        if ((transform.position - target.position).magnitude < watchDistance && !passive_flag)
        {
            state = 1;
            return;
        }

		if(Time.time >= idleTime_Last + idleTime_during)
		{
            idleTime_Last = Time.time;

            // Random.value is drawn twice, so idleAnimation plays 30% of the time, idleAnimation1
            // 0.7 × 0.6 = 42%, and idleAnimation2 the remaining 28%.
            if (Random.value > 0.7f)
                animation.CrossFade(idleAnimation.name);
            else if (Random.value > 0.4f)
                animation.CrossFade(idleAnimation1.name);
            else
                animation.CrossFade(idleAnimation2.name);
        }
		
        if (Time.time >= freeWalkTime_Last + freeWalkTime)
        {
            state = 3;

            freeWalkTime_Last = Time.time;

            // The integer Random.Range excludes its upper bound, so the destination lies -10 to 9
            // units from the current x and z, at the same height.
            freePosition = new Vector3(transform.position.x + Random.Range(-10, 10), 
                transform.position.y,
                transform.position.z + Random.Range(-10, 10));
        }
    }


    public virtual void FreeWalk()
    {
        if ((transform.position - target.position).magnitude < watchDistance && !passive_flag)
        {
            state = 1;
            return;
        }

        // The walk ends freeWalkTime_during after it began; resetting freeWalkTime_Last makes Idle
        // wait the full freeWalkTime before the next one.
        if (Time.time >= freeWalkTime_Last + freeWalkTime_during)
        {
            state = 0;

            freeWalkTime_Last = Time.time;
            return;
        }

        animation.CrossFade(walkAnimation.name);

        RotateTowardsPosition(freePosition, rotateSpeed);

        // 경사면에서 미끄러져 내려가는 걸 막기 위해 수직방향으로 저속 이동
        float gravity = 0.0f;
        gravity -= 10.0f;

        // A forward unit vector with a downward 10 added; unlike Move it is not scaled by speed,
        // so the walk covers about one unit a second.
        Vector3 velocity = transform.TransformDirection(Vector3.forward) + new Vector3(0, gravity, 0);
        characterController.Move (velocity * Time.deltaTime);
    }


    public virtual void Move()
    {
        state = 1;

        animation[runAnimation.name].speed = runAnimationSpeed;
        animation.CrossFade(runAnimation.name);

        // A target beyond watchDistance ends the chase; zeroing idleTime_Last makes Idle choose a
        // fresh idle clip on its next call.
        if ((transform.position - target.position).magnitude > watchDistance)
        { 
            idleTime_Last = 0;
            state = 0;
            return;
        }

        RotateTowardsPosition(target.position, rotateSpeed);

        // 경사면에서 미끄러져 내려가는 걸 막기 위해 수직방향으로 저속 이동
        float gravity = 0.0f;
        gravity -= 10.0f;

        Vector3 velocity = transform.TransformDirection(Vector3.forward) + new Vector3(0, gravity, 0);
        // The same step as FreeWalk but scaled by speed, so with speed 5 the animal runs about
        // five units a second.
        characterController.Move(velocity * Time.deltaTime * speed);

        // A passive animal never moves into the attack state from here.
        if (passive_flag)
            return;

        if ((transform.position - target.transform.position).magnitude <= attackDistance)
            state = 2;
    }


    public virtual void Attack()
    {
        state = 2;

        // 타겟이 에일로포드 둘 경우, 타겟을 조낸 치기 보단, 그냥 온화하게,,붙잡기 (AI 한심하다,,,)
        if (target.gameObject.layer == LayerMask.NameToLayer("Ragdoll") || target.gameObject.layer == LayerMask.NameToLayer("Ragdoll_No_Eat"))
        {
            passive_flag = true;
            state = 0;
            return;
        }
		
		// 타겟이 근접하면, 부드럽게 타겟을 바라보도록 회전, 멈추기
		Vector3 dist_target = transform.position - target.position;
		Vector3 target_dir = transform.InverseTransformPoint(target.position);
        // The full bearing is multiplied by deltaTime, so each frame turns only a fraction of the
        // gap: 90 degrees off at 60 frames a second gives a 1.5-degree turn.
        float yaw = Mathf.Atan2(target_dir.x, target_dir.z) * Mathf.Rad2Deg * Time.deltaTime;
		transform.Rotate(0, yaw, 0);
		
		// A rotation that changed since the last frame means the animal is still turning and plays
		// the walk clip; once it settles, a walk clip still playing is swapped for idle.
		if (last_attack_rotation != transform.rotation)
		{
			Debug.Log("=======================");
			
			animation.CrossFade(walkAnimation.name);
		}
		else if (animation.IsPlaying(walkAnimation.name))
		{
			animation.CrossFade(idleAnimation.name);
		}
		
		last_attack_rotation = transform.rotation;
		

        // Every attackTime_delay seconds the attack clip is restarted; the timer resets only while
        // the target is within attackDistance, and the hit is armed only when the clip is at its
        // start.
        if (Time.time > attackTime + attackTime_delay)
        {
            animation[attackAnimation.name].speed = attackAnimationSpeed;
            animation.CrossFade(attackAnimation.name);

            if (dist_target.magnitude <= attackDistance)
            {
                state = 2;
                attackTime = Time.time;

                if (animation[attackAnimation.name].time == 0)
                    attackEffect_flag = true;
            }
        }

        // At the attack_time fraction of the clip the effect spawns, and damage is sent only if
        // the target is still within attackDistance and inside the attack_range cone.
        if (attackEffect_flag && animation[attackAnimation.name].time >= animation[attackAnimation.name].length / attack_time)
        {
            attackEffect_flag = false;

            if(attackEffect)
                Instantiate(attackEffect, attack_position.position, transform.rotation);

            if (Mathf.Abs(Angle()) <= attack_range && dist_target.magnitude <= attackDistance)
            {
				if(impact_clip)
				{
					audio.clip = impact_clip;
					audio.PlayOneShot(audio.clip);
				}
				
                // DontRequireReceiver lets a target with no Damage method ignore the hit without
                // an error.
                target.SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
            }
        }

        // At clip time zero, between swings, an out-of-range target sends the animal back to idle;
        // otherwise the attack sound starts if the source is not already playing.
        if (animation[attackAnimation.name].time == 0)
        {
            if (dist_target.magnitude > attackDistance)
            {
				Debug.Log("0===============animation: " + idleAnimation.name);
                state = 0;
            }
			else if (animation[attackAnimation.name].time == 0 && attackEffect && attack_clip && !audio.isPlaying)
			{
				audio.clip = attack_clip;
				audio.Play();
			}
        }
    }


    /// <summary>
    /// Turns at most rotateSpeed degrees a second: with 120 and a 0.02 s frame, a 30-degree bearing
    /// becomes a 2.4-degree turn. Returns the unclamped bearing, positive to the right.
    /// </summary>
    public virtual float RotateTowardsPosition(Vector3 targetPos, float rotateSpeed)
    {
        // Direction
        Vector3 relative = transform.InverseTransformPoint(targetPos);
        float angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;

        float maxRotation = rotateSpeed * Time.deltaTime;
        float clampedAngle = Mathf.Clamp(angle, -maxRotation, maxRotation);

        transform.Rotate(0, clampedAngle, 0);

        return angle;
    }


    public virtual void Damage(float _damage) 
    {
        // Hits on a dead animal or one already at zero health are ignored, so Death runs once.
        if (state == 4 || health <= 0)
            return;

        // Clearing the flag before SameAnimal keeps this animal out of its own search, which only
        // touches passive animals.
        passive_flag = false;

        // 이미 공격중인 동물은 적대하게,,,
        SameAnimal();

        health -= _damage;
        AddFloatingText(transform.position + Vector3.up, _damage.ToString());

        Instantiate(BloodEffect, transform.position, transform.rotation);

        if (health <= 0)
        {
            health = 0;
            Death();
        }
    }


    public virtual void Death()
    {
        state = 4;

        Physics.IgnoreCollision(collider, target.gameObject.collider);

        // Reports the kill by sending Hunt with this animal's type to an object named Info, if one
        // exists.
        if(GameObject.Find("Info"))
            GameObject.Find("Info").SendMessage("Hunt", type, SendMessageOptions.DontRequireReceiver);

        // 죽을 때 보통 ragdoll 로 변경
        if (ragdoll)
        {
            Instantiate(ragdoll, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
        else
            animation.CrossFade(deathAnimation.name);
    }


    public virtual void AddFloatingText(Vector3 pos, string text) 
    {
		if(FloatingText)
		{
	        GameObject floating = (GameObject)Instantiate(FloatingText, pos, transform.rotation);
	        floating.SendMessage("SetText", text, SendMessageOptions.DontRequireReceiver);
	        Destroy(floating, 1);
		}
    }


    public virtual float Angle()
    {
        // Signed bearing from the animal's forward to the target in its local XZ plane, -180 to
        // 180 degrees, positive when the target is to the right.
        Vector3 dir = transform.InverseTransformPoint(target.position);
        float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;

        return angle;
    }

	
	public virtual void SameAnimal()
	{
		var animals = FindObjectsOfType(typeof(Attack_Animal_AI)) as Attack_Animal_AI[];
		
		foreach (Attack_Animal_AI animal in animals)
		{
			// Animals count as the same kind only when their GameObject names match exactly, and
			// only passive ones within 20 units are woken.
			if (animal.gameObject.name == gameObject.name && animal.passive_flag)
			{
				Vector3 dist = animal.gameObject.transform.position - transform.position;
	
		        if(dist.magnitude > 20)
					continue;
				
				animal.passive_flag = false;
				
				// A woken animal tagged Target keeps that tag, and with it the positionEffect rule
				// in Update.
				if(animal.gameObject.tag != "Target")
					animal.gameObject.tag = "AttackAnimal";
			}
		}
	}


    public virtual void Main()
    {
        characterController = GetComponent(typeof(CharacterController)) as CharacterController;
    }
}
