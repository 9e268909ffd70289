/*
 * Shows one child sprite at a time, switching every five seconds and stepping backwards through
 * the children from a random start.
 */
using UnityEngine;
using System.Collections;

public class Banner : MonoBehaviour {
	private UISprite[] sprites;
	
	void Start () {
		sprites = GetComponentsInChildren<UISprite>();
		StartCoroutine(Rotation());
	}
	
	IEnumerator Rotation()
	{
		// The upper bound is exclusive, so this gives 0 to Length. After the decrement below, both
		// 0 and Length show the last sprite first.
		int sprite_index = UnityEngine.Random.Range(0, sprites.Length+1);
		while (true) 
		{
			sprite_index--;
			if(sprite_index < 0)
				sprite_index = sprites.Length-1;
			for(int i=0;i<sprites.Length;i++)
			{
				if(i == sprite_index)
					sprites[i].enabled = true;
				else
					sprites[i].enabled = false;
			}
			yield return new WaitForSeconds(5);
		}
	}
}
