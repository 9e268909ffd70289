/*
 * Rescales a GUITexture's pixel inset once at start, scaling by Screen.width/480 and
 * Screen.height/320 and centring it horizontally.
 */
using UnityEngine;

[System.Serializable]
public class Drag_Texture : MonoBehaviour 
{

	// checks pixel inset if your drag texture fits your screen width
	public bool check_screen_width;
		
	public virtual void Start () 
	{
        Rect tr;

		// Full screen width, with x at minus half of it so the texture is centred on its position;
		// Screen.width/2 is integer division.
		if(check_screen_width)
		{
			tr = guiTexture.pixelInset;
            tr.width = Screen.width;
            guiTexture.pixelInset = tr;
	
			tr = guiTexture.pixelInset;
			tr.x = -Screen.width/2;
			guiTexture.pixelInset = tr;
		}
		else
		{
			// A 100-pixel wide inset on a 960-pixel screen becomes 200 wide, and x becomes -100.
			tr = guiTexture.pixelInset;
			tr.width = guiTexture.pixelInset.width * (Screen.width/480.0f);
			guiTexture.pixelInset = tr;
	
			tr = guiTexture.pixelInset;
			tr.x = -guiTexture.pixelInset.width/2.0f;
			guiTexture.pixelInset = tr;
		}
		
		tr = guiTexture.pixelInset;
		tr.height = guiTexture.pixelInset.height * (Screen.height/320.0f);
		guiTexture.pixelInset = tr;
		
		// y is scaled by the same vertical factor but not recentred.
		tr = guiTexture.pixelInset;
		tr.y = guiTexture.pixelInset.y * (Screen.height/320.0f);
		guiTexture.pixelInset = tr;
	}
}
