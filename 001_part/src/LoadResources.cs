/*
 * On start, sets this renderer's main texture to the Resources asset named by name, unless name is
 * empty.
 */
using UnityEngine;

public class LoadResources : MonoBehaviour
{
   	public string name;
	
    private string path;
	
    private void Start()
    {
		ChangeTexture(name);
    }
	
	void ChangeTexture(string name) {
		if(name == string.Empty) {
			return;
		}
		
    	renderer.material.mainTexture = Resources.Load(name) as Texture;
	}
}
