/*
 * fadeOut darkens the screen: from then on OnGUI draws fadeOutTexture over the whole screen with
 * its alpha rising from 0 to 1 over the two seconds MoveScene waits before it loads.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour 
{
    public Texture2D fadeOutTexture;

    float alpha;
    bool fade_flag;

    public virtual void fadeOut()
    {
        fade_flag = true;
    }

    public virtual void Update()
    {
        if (fade_flag)
            alpha = Mathf.Clamp01(alpha + Time.deltaTime / 2);
    }

    public virtual void OnGUI()
    {
        if (!fade_flag)
            return;

        GUI.color = new Color(1, 1, 1, alpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }
}
