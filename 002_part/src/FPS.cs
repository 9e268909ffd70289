/*
 * At start, disables itself if the object has no GUIText; otherwise primes timeleft with
 * updateInterval and clears the text. Update then writes the frames per second counted over each
 * interval.
 */
using UnityEngine;

[System.Serializable]
public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    float accum = 0;
    int frames = 0;
    float timeleft;

    public virtual void Start()
    {
        if (!GetComponent<GUIText>())
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }

        timeleft = updateInterval;
        GetComponent<GUIText>().text = string.Empty;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        accum += Time.deltaTime;
        frames++;

        // Each interval shows the average frames per second over it and starts a new count.
        if (timeleft <= 0)
        {
            GetComponent<GUIText>().text = (frames / accum).ToString("F2") + " FPS";
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
