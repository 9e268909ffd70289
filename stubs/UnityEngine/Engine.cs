// Stand-in for the engine's player loop: scene objects, messages, coroutines, frames and
// destruction, with the calls the example host and the tests use to drive it (Engine.*).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static bool loading;
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static string pendingLevel;
		static AsyncOperation pendingOp;
		static int pendingFrame;

		// Where Debug output goes; the host prints it, a test may collect it.
		public static Action<string> Output = Console.WriteLine;
		public static int ErrorCount;
		public static bool QuitRequested;
		// Builds the objects of a level by name when the scripts load one.
		public static Action<string> SceneLoader;
		public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();
		// A frame's length; physics steps every 0.02 s (both scaled by the time scale), so a longer
		// frame holds several FixedUpdates and a shorter one may hold none.
		public static float FrameTime = 0.02f;
		static float fixedTime;

		public static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
		public static int Setting(string name, int fallback) { int v; return int.TryParse(Setting(name, ""), out v) ? v : fallback; }

		internal static void Print(string message) { Output?.Invoke(message); }
		internal static void Error(object message) { ErrorCount++; Print("error: " + message); }

		// Clears the scene and all engine state, as a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear(); routines.Clear(); doomed.Clear(); Drawn.Clear();
			pendingLevel = null; pendingOp = null; ErrorCount = 0; QuitRequested = false;
			Time.time = 0; fixedTime = 0; FrameTime = 0.02f; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0; LightmapSettings.lightmapsMode = LightmapsMode.Single;
			Application.level = ""; Screen.width = 960; Screen.height = 640;
			Input.Clear(); Physics.Clear(); LightmapSettings.lightmaps = new LightmapData[0];
			PlayerPrefs.Reload(); Random.seed = Setting("UNITY_RANDOM_SEED", 1);
		}

		public static void SetInput(string name, float value) { Input.Set(name, value); }
		// A null phase lifts the finger.
		public static void SetTouch(int finger, TouchPhase? phase, Vector2 position) { Input.SetTouch(finger, phase, position); }

		public static GameObject NewPrefab(string name) { return new GameObject(name, false); }

		// Ends the current scene and builds the named one; Awake runs once all of it is built.
		public static void LoadScene(string name, Action build)
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			routines.Clear(); doomed.Clear();
			Application.level = name;
			loading = true;
			try { build?.Invoke(); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) AwakeAll(g);
		}

		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--) Step(); }

		// One frame: Start, the fixed steps it holds (FixedUpdate and triggers), Update and animation
		// at the frame's start time; then the frame's time passes, and coroutines, OnGUI and
		// destruction see its end.
		public static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.frameCount++;
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && Live(mb)) { mb.started = true; Invoke(mb, "Start"); }
			if (Time.timeScale > 0)
				for (; fixedTime < Time.time + Time.deltaTime - 1e-4f; fixedTime += Time.fixedDeltaTime)
				{
					Each("FixedUpdate");
					Physics.Step();
				}
			Each("Update");
			foreach (Animation a in Active().SelectMany(g => g.GetComponents(typeof(Animation))).ToList()) ((Animation)a).Advance(Time.deltaTime);
			Time.time += Time.deltaTime;
			foreach (Coroutine r in routines.ToList()) if (Ready(r)) Advance(r);
			routines.RemoveAll(r => r.done);
			Drawn.Clear();
			Each("OnGUI");
			foreach (var d in doomed.ToList())
				if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); Kill(d.Key); }
			if (pendingLevel != null && Time.frameCount >= pendingFrame)
			{
				string level = pendingLevel; AsyncOperation op = pendingOp;
				pendingLevel = null; pendingOp = null;
				LoadScene(level, () => SceneLoader?.Invoke(level));
				if (op != null) op.done = true;
			}
			Input.EndFrame();
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnApplicationQuit");
			QuitRequested = true;
		}

		// A level loads at the end of the frame; an asynchronous load takes one frame more.
		internal static AsyncOperation RequestLevel(string name, bool async)
		{
			pendingLevel = name;
			pendingFrame = Time.frameCount + (async ? 1 : 0);
			return pendingOp = new AsyncOperation();
		}

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }
		static List<MonoBehaviour> Behaviours() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy && mb.enabled; }
		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Live(mb)) Invoke(mb, method);
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found = type == typeof(GameObject) ? Active()
				: Active().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
			Object[] list = found.ToArray();
			Array result = Array.CreateInstance(type, list.Length);
			Array.Copy(list, result, list.Length);
			return (Object[])result;
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in new[] { a.GetType(name), a.GetType("UnityEngine." + name) })
					if (t != null) return t;
			return null;
		}

		// ---- Lifecycle ----
		internal static void Awake(Component c)
		{
			if (c.awoken || !c.gameObject.inScene || !c.gameObject.activeInHierarchy || loading) return;
			c.awoken = true;
			if (c is MonoBehaviour) Invoke((MonoBehaviour)c, "Awake");
		}
		internal static void AwakeAll(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList()) Awake(c);
			foreach (Transform child in g.transform.children.ToList()) AwakeAll(child.gameObject);
		}

		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition() && x.GetParameters().Length == m.GetParameters().Length))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Error(e.InnerException); }
			catch (Exception e) { Error(e); }
			return null;
		}

		static void Invoke(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return;
			if (Call(mb, m, new object[0]) is IEnumerator e) StartCoroutine(mb, e, null);
		}

		// ---- Messages ----
		static bool Fits(Type type, object value) { return value == null ? !type.IsValueType : type.IsInstanceOfType(value); }

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go && go.activeInHierarchy)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed) continue;
					MethodInfo[] methods = FindMethods(mb.GetType(), name);
					if (methods.Length == 0) continue;
					received = true;
					MethodInfo one = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, value));
					MethodInfo none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
					MethodInfo chosen = hasValue ? one ?? none : none ?? one;
					if (chosen == null)
					{
						Error("Failed to call function " + name + " of class " + mb.GetType().Name + ": the value " + value + " fits no parameter");
						continue;
					}
					object result = Call(mb, chosen, chosen.GetParameters().Length == 0 ? new object[0] : new[] { value });
					if (result is IEnumerator e) StartCoroutine(mb, e, null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Error("SendMessage " + name + " has no receiver!");
		}

		/// <summary>
		/// The options argument is ignored here and a missing receiver is never reported, unlike
		/// Unity's SendMessageUpwards with RequireReceiver.
		/// </summary>
		internal static void SendUpwards(GameObject go, string name, object value, SendMessageOptions options)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				Send(t.gameObject, name, value, true, SendMessageOptions.DontRequireReceiver);
		}

		// ---- Coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Coroutine r in routines) if (r.owner == owner && r.name == name) r.done = true;
		}

		static void Advance(Coroutine r)
		{
			bool more;
			try { more = r.routine.MoveNext(); }
			catch (Exception e) { Error(e); more = false; }
			if (!more) { r.done = true; return; }
			r.wait = r.routine.Current;
			r.frame = Time.frameCount;
			if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine r)
		{
			if (r.done) return false;
			if (!r.owner || !r.owner.gameObject || !r.owner.gameObject.activeInHierarchy) { r.done = true; return false; }
			// Whatever it waits for, a coroutine goes on in a later frame than the one it yielded in.
			if (Time.frameCount <= r.frame) return false;
			if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt - 1e-4f;
			if (r.wait is WWW www) return www.isDone;
			if (r.wait is AsyncOperation op) return op.isDone;
			if (r.wait is Coroutine c) return c.done;
			return true;
		}

		// ---- Instantiate and Destroy ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.Copy();
			var map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (object c in map.Values) (c as Component)?.OnCloned();
			AwakeAll(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
			g.activeSelf_ = source.activeSelf_;
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.parentT = parent;
			if (parent != null) parent.children.Add(g.transform);
			foreach (Component c in source.components.Skip(1))
			{
				if (c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Private fields are copied as well, unlike Unity's Instantiate, which copies only
			// serialized fields and leaves the others at their defaults.
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		/// <summary>
		/// Only arrays are copied; other collections such as lists stay shared between the original
		/// and its clone, whereas Unity gives the clone its own serialized copies.
		/// </summary>
		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			if (value is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			return value;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Destroying a Transform is silently ignored here, while Unity reports an error for it.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj is GameObject g)
			{
				if (g.destroyed) return;
				foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (obj is Component c && !(obj is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (obj != null && !(obj is Transform)) obj.destroyed = true;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps straight from 0 to 1 in this stub, while Unity reports intermediate
		/// values as the load proceeds.
		/// </summary>
		public float progress { get { return done ? 1 : 0; } }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Here the fixed step follows the time scale and cannot be set, unlike Unity, where
		/// fixedDeltaTime keeps its set value (0.02 by default) whatever the scale.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f * timeScale; } }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("warning: " + message); }
		public static void LogError(object message) { Engine.Error(message); }
	}
}
