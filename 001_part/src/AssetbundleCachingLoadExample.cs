/*
 * Loads one lightmap bundle from the Assetbundles folder under the data path. On success it
 * messages Move_Scene with a scene name; on any error it quits the application.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AssetbundleCachingLoadExample : MonoBehaviour {
	public string[] file_name;
	
	string path;
	
	float downloadCount;
	
	public UISlider uislider;
	
	void Awake()
	{
		path = System.IO.Path.Combine(Application.dataPath, "Assetbundles/LifeOfWolf2014_Lightmap_0.unity3d");
		
		Debug.Log("path: "+path);

		StartCoroutine(LoadAsset(path));
	}
	
	IEnumerator LoadAsset(string path)
	{
		while(!Caching.ready)               
        	yield return null;
         
        // The file URL reads the bundle straight from disk rather than through
        // LoadFromCacheOrDownload.
        using(WWW asset = new WWW("file://"+path))
		{
	      	yield return asset;
			Debug.Log("downloadCount: "+downloadCount);	
			if (asset.error == null)
			{
				downloadCount++;
				Debug.Log("downloadCount: "+downloadCount);	
				// DontRequireReceiver means no error is raised if no component on this object
				// handles Move_Scene.
				SendMessage("Move_Scene", "Life Of Leopard Main", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Debug.Log("asset.error: "+asset.error);	
				Application.Quit();
			}
		}
	}
}
