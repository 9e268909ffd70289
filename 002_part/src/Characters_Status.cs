/*
 * Holds a health pool that Damage lowers, spawning BloodEffect on each hit and clamping at zero;
 * every hit at zero sends Set_GameOver to the main camera again.
 */
using UnityEngine;

[System.Serializable]
public class Characters_Status : MonoBehaviour 
{
    public float hp = 100;
    public float hpmax = 100;

	public GameObject BloodEffect;

    public virtual void Start () 
    {	 
	
	}


    public virtual void Damage(float damage)
    {
        Instantiate(BloodEffect, transform.position, transform.rotation);

        hp -= damage;

        if (hp <= 0)
            hp = 0;

        if (hp <= 0)
            Camera.main.SendMessage("Set_GameOver", true, SendMessageOptions.DontRequireReceiver);
    }
}
