// Stand-in for the engine's animation, audio and rendering: they keep their state and advance it
// with the frames; nothing is drawn or heard. GUI drawing is recorded in Engine.Drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	// A clip is known by its name: an Animation's state of that name takes its length.
	public class AnimationClip : Object
	{
		static readonly Dictionary<string, AnimationClip> known = new Dictionary<string, AnimationClip>();
		float clipLength = 1;
		public override string name { get { return base.name; } set { base.name = value; if (value != null) known[value] = this; } }
		public float length { get { return clipLength; } set { clipLength = value; } }
		internal static float LengthOf(string name) { AnimationClip c; return known.TryGetValue(name, out c) ? c.length : 1; }
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;
		public WrapMode wrapMode;
		internal bool playing;
		internal float fade;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] AnimationState current;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, length = AnimationClip.LengthOf(name) };
				return s;
			}
		}

		// Makes the clip current; a clip already playing goes on where it is. The clip left plays on
		// while it fades out over 0.3 s, so crossfading back to it before then goes on where it is.
		public void CrossFade(string name)
		{
			AnimationState s = this[name];
			if (current != null && current != s) current.fade = 0.3f;
			current = s;
			s.playing = true;
		}
		public void Blend(string name) { CrossFade(name); }
		public bool IsPlaying(string name) { return current != null && current.name == name && current.playing; }
		public bool isPlaying { get { return current != null && current.playing; } }

		// Once (and Default) clips go back to time 0 and stop at their end; Loop goes on. A clip left
		// by a crossfade goes on until its fade has passed, then goes back to time 0 and stops.
		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if (s != current && (s.fade -= dt) <= 0) { s.time = 0; s.playing = false; }
				else if (s.wrapMode == WrapMode.ClampForever) s.time = Math.Min(s.time, s.length);
				else if (s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.time >= s.length)
				{
					s.time = 0;
					s.playing = false;
				}
			}
		}

		internal override void OnCloned() { states = new Dictionary<string, AnimationState>(); }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1, volume = 1, panLevel = 1;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;
		[NonSerialized] public AudioClip lastOneShot;

		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
		// A clip that does not loop stops playing when its length has passed.
		public bool isPlaying { get { return playing && (loop || clip == null || Time.time < startedAt + clip.length); } }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		internal Material Clone()
		{
			var m = new Material { name = name };
			foreach (var p in colors) m.colors[p.Key] = p.Value;
			foreach (var p in textures) m.textures[p.Key] = p.Value;
			foreach (var p in offsets) m.offsets[p.Key] = p.Value;
			return m;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override void OnCloned() { material = material?.Clone(); }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;

		// The object's x and y are a screen fraction; the pixel inset is added to that point.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white;

		public static void BeginGroup(Rect position)
		{
			Vector2 at = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			groups.Push(new Vector2(at.x + position.x, at.y + position.y));
		}
		public static void EndGroup() { groups.Pop(); }
		public static void DrawTexture(Rect position, Texture image)
		{
			Vector2 at = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			Engine.Drawn.Add(new KeyValuePair<Rect, Texture>(new Rect(at.x + position.x, at.y + position.y, position.width, position.height), image));
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (g.camera && g.camera.enabled) return g.camera;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// A plain perspective projection: pixels from the bottom left, z the depth along the view.
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.InverseTransformPoint(world);
			float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float z = Math.Abs(p.z) < 1e-5f ? 1e-5f : p.z;
			return new Vector3(Screen.width / 2f + p.x / z * scale, Screen.height / 2f + p.y / z * scale, p.z);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public float angularVelocity, rndAngularVelocity;
	}

	public class LightmapData
	{
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
	}

	public enum LightmapsMode { Single = 0, Dual = 1, Directional = 2 }

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightmapsMode lightmapsMode;
	}
}
