/*
 * Runs as a coroutine that changes scene once: key_flag stays set, so later calls return at once.
 * It tells a FadeInOut-tagged object to fadeOut, waits two seconds, spawns loading_process, then
 * loads the scene asynchronously and waits for the load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveScene : MonoBehaviour 
{
    public GameObject loading_process;

    bool key_flag;

    public virtual IEnumerator Move_Scene(string scene)
    {
        if (key_flag)
            yield break;

        key_flag = true;

        var loading = GameObject.FindWithTag("FadeInOut");
        if(loading)
            loading.SendMessage("fadeOut");

        yield return new WaitForSeconds(2);

        if(loading_process)
            Instantiate(loading_process, transform.position, transform.rotation);

        var async = Application.LoadLevelAsync(scene);

        yield return async;
    }
}
