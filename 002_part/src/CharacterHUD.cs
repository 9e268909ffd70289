/*
 * Draws a small health bar with immediate-mode GUI below this object's screen position, reading it
 * from the first of the six character references that is set. The bar shows when the object is not
 * well behind the camera and, unless AlwayShow is set, is within DistanceShow of the player.
 * onOff_Flag, set through CharacterHUD_SetOnOff, hides it, and the component removes itself once
 * the watched health reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class CharacterHUD : MonoBehaviour 
{
	public GUISkin Skin;
    public bool AlwayShow;
    public float DistanceShow = 10;

    public Texture2D Bar_hp;
    public Texture2D Bar_sp;
    public Texture2D Bar_st;

    public Weak_Animal_AI character;
    public Attack_Animal_AI character2;
    public ThirdPersonController character3;
    public AiBehaviorsGetHit character4;
    public ThirdPersonController2 character5;
    public Characters_Status character6;
    Transform target;

    public bool onOff_Flag = true;


    public virtual void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
            target = player.GetComponent(typeof(Transform)) as Transform;
	}
	
	
	public virtual void Update () {
	
	}
	
	public virtual void OnGUI()
	{
        // The player is looked up again on every GUI call until found, so a player spawned later
        // is still picked up.
        if (target == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
                target = player.GetComponent(typeof(Transform)) as Transform;
        }

        if (target == null || onOff_Flag == false)
            return;

        // 온라인게임 머리위에 같은 텍스트가 위치해 있다
        // 카메라 시점과 같은 방향으로  HUD 위치시키고, 항상 카메라가 뒤돌면 hud는 사라진다

        // skin!
        if (Skin != null)
            GUI.skin = Skin;

        Vector3 spot = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        Vector3 toCamera = (Camera.main.transform.position - transform.position).normalized;
        float frontAmount = Vector3.Dot(toCamera, Camera.main.transform.forward);

        // The dot product is near -1 for objects in front of the camera and near 1 for those
        // behind it, so the HUD hides only when the object is well behind, at 0.6 or more.
        if (frontAmount < 0.6f)
        {
            Vector3 dist_target = transform.position - target.position;

            if (AlwayShow || dist_target.magnitude <= DistanceShow)
            {
                // bar
                GUI.BeginGroup(new Rect(spot.x - 21, Screen.height - spot.y + 20, 42, 28));
                {
                    if (character)
                    {
                        // The bar is 40 pixels wide at full health: HPmax 10 and health 5 give 20
                        // pixels.
                        GUI.DrawTexture(new Rect(0, 0, 40.0f / character.HPmax * character.health, 5), Bar_hp);

                        if (character.health <= 0)
                            Destroy(this);
                    }
                    else if (character2)
                    {
                        GUI.DrawTexture(new Rect(0, 0, 40.0f / character2.HPmax * character2.health, 5), Bar_hp);

                        if (character2.health <= 0)
                            Destroy(this);
                    }
                    else if (character3)
                    {
                        GUI.DrawTexture(new Rect(0, 0, 40.0f / character3.hpmax * character3.hp, 5), Bar_hp);

                        // The second bar appears only while eat is strictly between 0 and eatmax.
                        if (character3.eat > 0 && character3.eat < character3.eatmax)
                            GUI.DrawTexture(new Rect(0, 6, 40.0f / character3.eatmax * character3.eat, 3), Bar_sp);

                        if (character3.hp <= 0)
                            Destroy(this);
                    }
                    else if (character4)
                    {
                        GUI.DrawTexture(new Rect(0, 0, 40.0f / character4.HPmax * character4.health, 5), Bar_hp);

                        if (character4.health <= 0)
                            Destroy(this);
                    }
                    else if (character5)
                    {
                        GUI.DrawTexture(new Rect(0, 0, 40.0f / character5.hpmax * character5.hp, 5), Bar_hp);

                        if (character5.eat > 0 && character5.eat < character5.eatmax)
                            GUI.DrawTexture(new Rect(0, 10, 40.0f / character5.eatmax * character5.eat, 3), Bar_sp);

                        if (character5.hp <= 0)
                            Destroy(this);
                    }
                    else if (character6)
                    {
                        GUI.DrawTexture(new Rect(0, 0, 40.0f / character6.hpmax * character6.hp, 5), Bar_hp);

                        if (character6.hp <= 0)
                            Destroy(this);
                    }
                }
                GUI.EndGroup();
            }
        }

	}


    public virtual void CharacterHUD_SetOnOff(bool flag)
    {
        onOff_Flag = flag;
    }
}
