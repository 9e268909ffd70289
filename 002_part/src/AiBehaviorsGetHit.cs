/*
 * Manages a wolf's coat, health and death. On Start it may pick a random coat name and send it to
 * a child component of type TextureChanger. Damage lowers health, shows floating numbers and spawns blood. When
 * health runs out, Death spawns a ragdoll with the same coat, reports the type to the "Info"
 * object and destroys the wolf.
 */
using System;
using UnityEngine;
[Serializable]
public class AiBehaviorsGetHit : MonoBehaviour
{
    public int type;
    public bool wolf_Texture_random;
    public string wolf_Texture;
    public float health;
    public float HPmax;
    public GameObject FloatingText;
    public GameObject BloodEffect;
    public GameObject ragdoll;
    public AiBehaviorsGetHit()
    {
        wolf_Texture_random = true;
        health = 1;
        HPmax = 1;
    }

    public virtual void Start()
    {
        // RandomRange with int bounds excludes the upper bound, so the suffix is 0, 1 or 2.
        if (wolf_Texture_random) wolf_Texture = "STANDARD_WOLF_" + UnityEngine.Random.RandomRange(0, 3);
        if (!string.IsNullOrEmpty(wolf_Texture)) GetComponentInChildren(typeof(TextureChanger)).SendMessage("ChangeTexture", wolf_Texture, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Update() {}
    public virtual void Damage(float _damage)
    {
        // Hits on a wolf that is already dead are ignored, so Death runs only once.
        if (!(health > 0)) return;
        health -= _damage;
        AddFloatingText(transform.position + Vector3.up, _damage.ToString());
        if (BloodEffect) Instantiate(BloodEffect, transform.position, transform.rotation);
        if (!(health > 0))
        {
            health = 0;
            Death();
        }
    }

    public virtual void Death()
    {
        if (ragdoll)
        {
            GameObject ragdollInstance = (GameObject)Instantiate(ragdoll, transform.position, transform.rotation);
            if (!string.IsNullOrEmpty(wolf_Texture)) ((TextureChanger)ragdollInstance.GetComponentInChildren(typeof(TextureChanger))).ChangeTexture(wolf_Texture);
        }

        GameObject.Find("Info").SendMessage("Hunt", type, SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }

    public virtual void AddFloatingText(Vector3 pos, string text)
    {
        if (FloatingText)
        {
            GameObject floatingTextInstance = (GameObject)Instantiate(FloatingText, pos, transform.rotation);
            floatingTextInstance.SendMessage("SetText", text, SendMessageOptions.DontRequireReceiver);
            // The floating text removes itself after one second.
            Destroy(floatingTextInstance, 1f);
        }
    }
}
