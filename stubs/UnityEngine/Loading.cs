// Stand-in for the engine's loading: WWW (file:// read from disk, http:// through the ordinary
// client, so http_proxy applies), a download cache keyed by URL and version (UNITY_CACHE_DIR),
// asset bundles as plain text ("Type Name" a line) and Resources from dataPath/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		public readonly string url;
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		/// <summary>
		/// Always true, and progress always 1, because the fetch has already finished in the
		/// constructor; Unity's WWW reports false and a rising progress until its download
		/// completes.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
		AssetBundle bundle;

		// The fetch is done before the constructor returns, so the WWW is done at once.
		public WWW(string url)
		{
			this.url = url;
			try { bytes = url.StartsWith("file://") ? File.ReadAllBytes(url.Substring(7)) : Download(url); }
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
		}

		static byte[] Download(string url)
		{
			string proxy = Engine.Setting("http_proxy", Engine.Setting("HTTP_PROXY", null));
			var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
			// The request gives up after ten seconds, while Unity's WWW has no such time limit.
			using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
			{
				HttpResponseMessage response = client.GetAsync(url).Result;
				if (!response.IsSuccessStatusCode) throw new IOException((int)response.StatusCode + " " + response.ReasonPhrase);
				return response.Content.ReadAsByteArrayAsync().Result;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string folder = Engine.Setting("UNITY_CACHE_DIR", Path.Combine(Path.GetTempPath(), "unity-cache"));
			string key = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
			string file = Path.Combine(folder, key + "." + version);
			if (File.Exists(file)) return new WWW("file://" + file);
			var www = new WWW(url);
			if (www.error == null)
			{
				Directory.CreateDirectory(folder);
				File.WriteAllBytes(file, www.bytes);
			}
			return www;
		}

		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error != null ? null : bundle ?? (bundle = AssetBundle.Parse(text)); } }
		public void Dispose() { }
	}

	public sealed class AssetBundle : Object
	{
		readonly List<KeyValuePair<Type, string>> entries = new List<KeyValuePair<Type, string>>();
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// Null when a line names no engine type: such data is not a bundle.
		internal static AssetBundle Parse(string text)
		{
			var b = new AssetBundle();
			foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
			{
				int space = line.IndexOf(' ');
				Type t = space > 0 ? typeof(Object).Assembly.GetType("UnityEngine." + line.Substring(0, space)) : null;
				if (t == null || !typeof(Object).IsAssignableFrom(t)) return null;
				b.entries.Add(new KeyValuePair<Type, string>(t, line.Substring(space + 1)));
			}
			return b;
		}

		Object Make(KeyValuePair<Type, string> e)
		{
			Object o;
			if (loaded.TryGetValue(e.Value, out o)) return o;
			o = e.Key == typeof(GameObject) ? Engine.NewPrefab(e.Value) : (Object)Activator.CreateInstance(e.Key);
			o.name = e.Value;
			return loaded[e.Value] = o;
		}

		public Object Load(string name, Type type)
		{
			foreach (var e in entries) if (e.Value == name && type.IsAssignableFrom(e.Key)) return Make(e);
			return null;
		}
		public Object[] LoadAll() { return entries.Select(Make).ToArray(); }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) Destroy(o);
			loaded.Clear();
		}
	}

	public static class Caching
	{
		/// <summary>
		/// Always true here, while in Unity this is false until the cache is ready for use.
		/// </summary>
		public static bool ready { get { return true; } }
	}

	public static class Resources
	{
		static readonly string[] pictures = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };

		// A picture comes back as a Texture2D of that name (its size read from a PNG header).
		public static Object Load(string path)
		{
			string dir = Path.Combine(Application.dataPath, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
			// Any file that is not a picture gives null here, while Unity's Resources.Load returns
			// assets of every type.
			if (file == null || !pictures.Contains(Path.GetExtension(file).ToLowerInvariant())) return null;
			var t = new Texture2D { name = path };
			byte[] head = File.ReadAllBytes(file).Take(24).ToArray();
			if (head.Length == 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
			{
				t.width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
				t.height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
			}
			return t;
		}
	}
}
