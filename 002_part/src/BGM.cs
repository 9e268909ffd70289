/*
 * After waiting play_delay_first seconds, restarts clip on the attached AudioSource every
 * play_delay seconds, and ends the loop for good once clip is null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BGM : MonoBehaviour 
{
    public AudioClip clip;
    public float play_delay = 1;
    public float play_delay_first;

    public virtual IEnumerator Start()
    {
		yield return new WaitForSeconds(play_delay_first);

        while (true)
        {
            if (!clip)
                yield break;

            audio.clip = clip;
            audio.Play();

            yield return new WaitForSeconds(play_delay);
        }
    }
}
