/*
 * Fetches the named bundle from the game's web host, or from the cache at version 1. Its textures
 * go into ten lightmap slots as far lightmaps, which are then installed in single-lightmap mode.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleLoader : MonoBehaviour {
	
	public string load_name;
	
	string path;
	
	Texture2D[] LMTexture = new Texture2D[10];
	
	
	void Start() 
	{ 
		path = "http://www.game-host.example/LifeOfWolf2014/" + load_name;
    	StartCoroutine(LoadAsset ());
	}
	
	IEnumerator LoadAsset()
	{
		// Cache-backed loading needs the cache system to be ready first.
		while(!Caching.ready)               
        	yield return null;
         
        using(WWW asset = WWW.LoadFromCacheOrDownload (path, 1)) 
        {
	      	yield return asset;
	      	
			if (asset.error == null) 
			{
				int idx = 0;
				Object[] obj = asset.assetBundle.LoadAll();
				
				// Textures fill slots in the order the bundle lists them; an object that isn't a
				// texture leaves null in its slot.
				foreach(Object o in obj)
					LMTexture[idx++] = o as Texture2D;
				
				// There are always ten entries, and slots with no loaded texture get a null far
				// lightmap.
				LightmapData[] lmDataSet = new LightmapData[10];
         
				for(int i = 0;i<lmDataSet.Length;i++)
				{
					LightmapData lmData = new LightmapData();
					lmData.lightmapFar = LMTexture[i];
					lmDataSet[i] = lmData;
				}
				//Lightmap 적용 부분**
				
				LightmapSettings.lightmapsMode = LightmapsMode.Single;
				LightmapSettings.lightmaps = lmDataSet;
				
				// Passing false frees the bundle but keeps the loaded textures, which the
				// lightmaps still use.
				asset.assetBundle.Unload (false);
		    }
		}
	}
}
