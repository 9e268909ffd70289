/*
 * Reads an asset bundle named load_name from the Assetbundles folder under the data path. Once
 * caching is ready, it sets this renderer's main texture to the bundle's STANDARD_WOLF_0 texture,
 * or logs the load error.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LoadAssetbundle : MonoBehaviour
{
	public string load_name;
	
    private string path;
	
    private void Start()
    {
		path = Path.Combine(Application.dataPath,"Assetbundles/"+ load_name);
		StartCoroutine(LoadAsset());
    }
	
	
	private IEnumerator LoadAsset(){
		while (!Caching.ready)
			yield return null;
		
		using(WWW asset = new WWW("file://" + path))
		{
			yield return asset;
			
			if(asset.error == null){
				renderer.material.mainTexture = asset.assetBundle.Load("STANDARD_WOLF_0", typeof(Texture)) as Texture;
			}
			else{
				Debug.Log("asset.error: " + asset.error);	
			}
			
			// Unload(false) releases the bundle but leaves the texture already taken from it on
			// the material.
			if(asset.error == null && asset.assetBundle != null)
				asset.assetBundle.Unload(false);
		}
	}
}
