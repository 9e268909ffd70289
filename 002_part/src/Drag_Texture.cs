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
			var width = Screen.width;
			tr = guiTexture.pixelInset;
            tr.width = width;
            guiTexture.pixelInset = tr;
	
			var x = -Screen.width/2;
	
			tr = guiTexture.pixelInset;
			tr.x = x;
			guiTexture.pixelInset = tr;
		}
		else
		{
			// A 100-pixel wide inset on a 960-pixel screen becomes 200 wide, and x becomes -100.
			var width = guiTexture.pixelInset.width * (Screen.width/480.0f);
			tr = guiTexture.pixelInset;
			tr.width = width;
			guiTexture.pixelInset = tr;
	
			var x = -guiTexture.pixelInset.width/2.0f;
	
			tr = guiTexture.pixelInset;
			tr.x = x;
			guiTexture.pixelInset = tr;
		}
		
		var height = guiTexture.pixelInset.height * (Screen.height/320.0f);
		tr = guiTexture.pixelInset;
		tr.height = height;
		guiTexture.pixelInset = tr;
		
		// y is scaled by the same vertical factor but not recentred.
		var y = guiTexture.pixelInset.y * (Screen.height/320.0f);
		tr = guiTexture.pixelInset;
		tr.y = y;
		guiTexture.pixelInset = tr;
	}
}
