/*
 * Pauses game time, then downloads or reuses a cached terrain bundle and instantiates the prefab
 * named by name from it. Time then resumes, and the Info object, the Create_Player object and the
 * main camera are told to set up the game.
 */
using UnityEngine;
using System.Collections;

public class LoadTerrain : MonoBehaviour
{
   	public string name;
	
    private string path;
	
    private void Start()
    {
		// Time stays frozen until the download finishes, and is restored whether or not loading
		// failed.
		Time.timeScale = 0;
		
		StartCoroutine(LoadAsset(name));
    }
	
	private IEnumerator LoadAsset(string name){
		
		while (!Caching.ready)
			yield return null;
		
		path = "http://www.wolfgame.example/LifeOfWolf2014/Terrain_v1.1.unity3d";
		
		// With version 1, a cached copy of this bundle is reused instead of downloading it again.
		using(WWW asset = WWW.LoadFromCacheOrDownload(path,1))
		{
			yield return asset;
			if(asset.error == null){
				Instantiate(asset.assetBundle.Load(name, typeof(GameObject)));
			}
			else{
				Debug.Log("asset.error: " + asset.error);	
			}
			
			Time.timeScale = 1;
			
			if(asset.error == null && asset.assetBundle != null)
				asset.assetBundle.Unload(false);
			
			
			GameObject info = GameObject.Find("Info");
			if(info){
				info.SendMessage("_NewInfo", SendMessageOptions.DontRequireReceiver);
			}
			
			GameObject create_Player = GameObject.Find("Create_Player");
			if(create_Player){
				create_Player.SendMessage("_Create_Player", SendMessageOptions.DontRequireReceiver);
			}
			
			Camera.main.SendMessage("_Scene_Game", SendMessageOptions.DontRequireReceiver);
		}
	}
}
