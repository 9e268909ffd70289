/*
 * Draws a full-screen fadeOutTexture if one is set and, centred over it, one frame of
 * loading_Texture per OnGUI call, cycling through the array.
 */
using UnityEngine;

[System.Serializable]
public class Loading : MonoBehaviour 
{

    public Texture2D[] loading_Texture;
    public Texture2D fadeOutTexture;

    int loading_count;
	
	bool loading_flag;

    public virtual void Start () 
    {
        transform.position = new Vector3(5.0f/10.0f, 5.0f/10.0f, 11);

        Loading_Scene();
    }

    public virtual void OnGUI()
    {
        if (loading_Texture.Length <= 0)
            return;

        // A lower depth draws on top, so -100 places the loading screen over other OnGUI scripts
        // with a higher depth.
        GUI.depth = -100;

        if (fadeOutTexture)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

        GUI.DrawTexture(new Rect(Screen.width / 2 - loading_Texture[loading_count].width / 2, Screen.height / 2 - loading_Texture[loading_count].height / 2, loading_Texture[loading_count].width, loading_Texture[loading_count].height),
                      loading_Texture[loading_count]);

        // OnGUI runs for several events per frame, such as layout and repaint, so the animation
        // can advance more than one texture per rendered frame.
        loading_count++;

        if (loading_count >= loading_Texture.Length)
            loading_count = 0;
    }


    public virtual void Loading_Scene()
    {

    }


	public virtual void Move_Scene(string scene)
	{

	}
}
