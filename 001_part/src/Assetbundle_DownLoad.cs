/*
 * Starts one download coroutine per listed bundle name, all running at once. Each success moves
 * the slider by an equal share. When every bundle has succeeded, it saves DATADOWNLOAD as 1 and
 * messages Move_Scene with "Intro"; any single failure quits the application.
 */
using UnityEngine;
using System.Collections;

public class Assetbundle_DownLoad : MonoBehaviour {
	public string[] file_name;
	string path;
	
	float downloadCount;
	
	public UISlider uislider;
	
	void Awake() 
	{ 
		Debug.Log("file_name.Length: "+file_name.Length);
		for(int i=0;i<file_name.Length;i++)
			StartCoroutine(LoadAsset("http://www.game-host.example/LifeOfWolf2014/"+file_name[i]));
	}
	
	IEnumerator LoadAsset(string path)
	{
		Debug.Log("path: "+path);
		
		while(!Caching.ready)               
        	yield return null;
         
        // A bundle already cached at version 1 is read from the cache instead of the network.
        using(WWW asset = WWW.LoadFromCacheOrDownload (path, 1)) 
        {
	      	yield return asset;
			if (asset.error == null) 
			{
				downloadCount++;
				Debug.Log("downloadCount: "+downloadCount);	
				// With 4 files each success adds 0.25, in whatever order they finish. Count
				// divided by length is exactly 1 in floating point, so the equality test below
				// fires on the last success.
				uislider.sliderValue = downloadCount / file_name.Length;
				if(uislider.sliderValue==1f)
				{
					PlayerPrefs.SetInt("DATADOWNLOAD", 1);
					SendMessage("Move_Scene", "Intro", SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				Application.Quit();
			}
		}
	}
}
