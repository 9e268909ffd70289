/*
 * Runs the bundle loaders against files written under a per-test folder. Host serves them through
 * a local AssetHost that is reached via http_proxy, while Data points UNITY_DATA_PATH at a data
 * folder. Each bundle is a text file with one "Texture2D name" line per texture. The asserts cover
 * download progress, the DATADOWNLOAD flag, the level sequence and quitting, as well as the
 * textures that end up in lightmaps and materials.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Bundles from the web host, the cache and the data folder, and skins from Resources.
public class LoadingTests : Play
{
	static readonly string[] Bundles = { "Bundle_0.unity3d", "Bundle_1.unity3d", "Bundle_2.unity3d", "Bundle_3.unity3d" };

	[Fact]
	public void DownloadFetchesEveryBundleThenMovesToIntroAndLaterReadsTheCache()
	{
		using (Host(Bundles))
		{
			UISlider slider = Download(Bundles);
			Run(0.02f);
			// All four bundles are in after one 0.02 s frame, so the slider is full and the flag
			// is stored.
			Assert.Equal(1f, slider.sliderValue);
			Assert.Equal(1, PlayerPrefs.GetInt("DATADOWNLOAD"));
			Run(1.9f);
			// Intro must not load before 1.92 s but must have loaded by 2.12 s.
			Assert.Empty(Levels);
			Run(0.2f);
			Assert.Equal(new[] { "Intro" }, Levels);
		}
		// The host is gone: a second run must find every bundle in the cache.
		Download(Bundles);
		Run(2.1f);
		Assert.False(Engine.QuitRequested);
		Assert.Equal(new[] { "Intro", "Intro" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void DownloadQuitsWhenABundleFails()
	{
		UISlider slider;
		using (Host(Bundles[0], Bundles[1], Bundles[2]))
		{
			slider = Download(Bundles);
			Run(2.1f);
		}
		Assert.True(Engine.QuitRequested);
		// Three of the four bundles succeed, which gives 3 / 4 = 0.75. The flag stays 0 and no
		// level loads.
		Assert.Equal(0.75f, slider.sliderValue);
		Assert.Equal(0, PlayerPrefs.GetInt("DATADOWNLOAD"));
		Assert.Empty(Levels);
	}

	[Fact]
	public void LocalLightmapBundleLeadsToTheMainLevel()
	{
		Data("LifeOfWolf2014_Lightmap_0.unity3d", "Texture2D LightmapFar-0");
		Scene(() => Obj("Loader", typeof(AssetbundleCachingLoadExample), typeof(MoveScene)));
		Run(2.1f);
		Assert.False(Engine.QuitRequested);
		Assert.Equal(new[] { "Life Of Leopard Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void MissingLocalLightmapBundleQuits()
	{
		Data("Other.unity3d", "Texture2D LightmapFar-0");
		Scene(() => Obj("Loader", typeof(AssetbundleCachingLoadExample), typeof(MoveScene)));
		Run(2.1f);
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Levels);
	}

	[Fact]
	public void DownloadedLightmapsAreInstalledAsTenFarLightmaps()
	{
		LightmapSettings.lightmapsMode = LightmapsMode.Dual;
		using (Host("Lightmap"))
		{
			Scene(() => Set(Obj("Level", typeof(AssetBundleLoader)).GetComponent<AssetBundleLoader>(), "load_name", "Lightmap"));
			Run(0.1f);
		}
		// Lightmaps must be installed in Single mode even though the test set Dual first.
		Assert.Equal(LightmapsMode.Single, LightmapSettings.lightmapsMode);
		LightmapData[] maps = LightmapSettings.lightmaps;
		Assert.Equal(10, maps.Length);
		// Host writes "Lightmap-0" and "Lightmap-1" into the Lightmap bundle. They fill the first
		// two of ten slots, and slots 2 to 9 stay empty.
		Assert.Equal("Lightmap-0", maps[0].lightmapFar.name);
		Assert.Equal("Lightmap-1", maps[1].lightmapFar.name);
		Assert.All(maps[2..], m => Assert.Null(m.lightmapFar));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void LocalBundleSkinsTheWolf()
	{
		Data("Wolf.unity3d", "Texture2D STANDARD_WOLF_1\nTexture2D STANDARD_WOLF_0");
		GameObject wolf = null;
		Scene(() =>
		{
			wolf = Obj("Wolf", typeof(SkinnedMeshRenderer), typeof(LoadAssetbundle));
			Set(wolf.GetComponent<LoadAssetbundle>(), "load_name", "Wolf.unity3d");
		});
		Run(0.1f);
		// The bundle lists STANDARD_WOLF_1 first, yet the wolf must get STANDARD_WOLF_0, so the
		// texture is picked by name, not by order.
		Assert.Equal("STANDARD_WOLF_0", wolf.renderer.material.mainTexture.name);
	}

	[Fact]
	public void SkinsComeFromResources()
	{
		GameObject rabbit = null, chicken = null;
		Scene(() =>
		{
			rabbit = Obj("Rabbit", typeof(MeshRenderer), typeof(LoadResources));
			Set(rabbit.GetComponent<LoadResources>(), "name", "Rabbit_1");
			chicken = Obj("Chicken", typeof(MeshRenderer), typeof(TextureChanger));
		});
		Run(0.02f);
		chicken.SendMessage("ChangeTexture", "Chicken_Diffuse_3");
		Assert.Equal("Rabbit_1", rabbit.renderer.material.mainTexture.name);
		Assert.Equal("Chicken_Diffuse_3", chicken.renderer.material.mainTexture.name);
		Assert.Equal(0, Engine.ErrorCount);
	}

	// Serves these bundle files (two textures each, NAME-0 and NAME-1) from the web host through http_proxy.
	AssetHost Host(params string[] files)
	{
		string web = Path.Combine(Dir, "web");
		Directory.CreateDirectory(Path.Combine(web, "LifeOfWolf2014"));
		foreach (string f in files) File.WriteAllText(Path.Combine(web, "LifeOfWolf2014", f), "Texture2D " + f + "-0\nTexture2D " + f + "-1");
		var host = new AssetHost(web, 0);
		// The proxy URL uses host.Port rather than the 0 passed in. The caller disposes the
		// returned host, which ends the serving.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + host.Port);
		return host;
	}

	// Writes one bundle under dataPath/Assetbundles.
	void Data(string file, string text)
	{
		string data = Path.Combine(Dir, "data");
		Directory.CreateDirectory(Path.Combine(data, "Assetbundles"));
		File.WriteAllText(Path.Combine(data, "Assetbundles", file), text);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
	}

	// The download scene: slider, MoveScene and downloader on one object.
	static UISlider Download(string[] names)
	{
		UISlider slider = null;
		Scene(() =>
		{
			GameObject g = Obj("Download", typeof(UISlider), typeof(MoveScene), typeof(Assetbundle_DownLoad));
			slider = g.GetComponent<UISlider>();
			Set(g.GetComponent<Assetbundle_DownLoad>(), "file_name", names);
			Set(g.GetComponent<Assetbundle_DownLoad>(), "uislider", slider);
		});
		return slider;
	}
}
