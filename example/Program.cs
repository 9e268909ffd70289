// The example host: does the engine host's part for the game's scripts. It loads a level from
// SCENES_DIR/<level>.txt, then plays commands read from standard input, one a line.
//   dotnet run --project example -- SCENES_DIR LEVEL
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static string scenes;
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
	static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();
	// Loads the game's and the plug-ins' assemblies, so that their types are found by name.
	static readonly Assembly[] assemblies = { typeof(Default).Assembly, typeof(UILabel).Assembly };
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	static int Main(string[] args)
	{
		// With fewer than two arguments the host prints its usage and exits with status 1 before
		// the engine is touched.
		if (args.Length < 2) { Console.WriteLine("usage: example SCENES_DIR LEVEL"); return 1; }
		scenes = args[0];
		Engine.Reset();
		// Later levels, requested by the scripts through Application.LoadLevel, are built by Build
		// through this hook; the first level is loaded directly, so every line of its file runs
		// before any Awake.
		Engine.SceneLoader = Build;
		Engine.LoadScene(args[1], () => Build(args[1]));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
		if (!Engine.QuitRequested) Application.Quit();
		Console.WriteLine("quit");
		return 0;
	}

	static void Build(string level)
	{
		Console.WriteLine("level: " + level);
		// The previous level's objects are gone once LoadScene has run, so their paths must not
		// resolve any more; a missing level file simply gives an empty level.
		named.Clear();
		string file = Path.Combine(scenes, level + ".txt");
		if (File.Exists(file)) foreach (string line in File.ReadAllLines(file)) Run(line);
	}

	static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		// A failing line is reported and skipped, and later lines still run; the inner exception
		// is shown so that an error thrown inside a reflected call gives the script's own message.
		try { Do(Words(line), line); }
		catch (Exception e) { Console.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message); }
	}

	// The text after the first n words, as written.
	static string Rest(string line, int n)
	{
		// A word ends at a space outside quotes that follows a non-space; at the n-th such end the
		// rest is returned with its quotes kept. Example: "set A.B.c 1, 2" with n = 2 gives "1,
		// 2".
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == '"') quoted = !quoted;
			else if (line[i] == ' ' && !quoted && line[i - 1] != ' ' && --n == 0) return line.Substring(i).Trim();
		}
		return "";
	}

	// Splits at spaces outside double quotes; the quotes go.
	static List<string> Words(string line)
	{
		var words = new List<string>();
		var word = new System.Text.StringBuilder();
		// The any flag lets a quoted empty string count as a word, while runs of spaces make no
		// empty words. Example: send A Msg "hi there" gives send, A, Msg and hi there.
		bool quoted = false, any = false;
		foreach (char c in line)
		{
			if (c == '"') { quoted = !quoted; any = true; }
			else if (c == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
			else { word.Append(c); any = true; }
		}
		if (any) words.Add(word.ToString());
		return words;
	}

	static void Do(List<string> w, string line)
	{
		// The first word always exists, because Run skips blank lines.
		switch (w[0])
		{
			case "object": case "prefab": Create(w, w[0] == "prefab"); break;
			// The value is taken with Rest rather than from the split words, so values holding
			// spaces (arrays, text) stay whole.
			case "set": Assign(w[1], Rest(line, 2)); break;
			case "send":
				GameObject target = Find(w[1]);
				// Only the fourth word is sent, typed by Value; any further words are ignored.
				if (w.Count > 3) target.SendMessage(w[2], Value(w[3]));
				else target.SendMessage(w[2]);
				break;
			case "input": Engine.SetInput(w[1], float.Parse(w[2], inv)); break;
			case "touch":
				// A phase of none lifts the finger, and phase names are read case-insensitively; a
				// position given with a third number loses its z.
				Engine.SetTouch(int.Parse(w[1]), w[2] == "none" ? (TouchPhase?)null : (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true), w.Count > 3 ? (Vector2)Vector(w[3]) : Vector2.zero);
				break;
			case "wait": Engine.Run(float.Parse(w[1], inv)); break;
			case "print": Print(w[1]); break;
			case "prefs": foreach (var p in PlayerPrefs.All().OrderBy(p => p.Key)) Console.WriteLine(p.Key + "=" + p.Value); break;
			// These are the textures drawn during the last frame's OnGUI, each with its rectangle;
			// a destroyed or null texture shows as null.
			case "gui": foreach (var d in Engine.Drawn) Console.WriteLine((d.Value ? d.Value.name : "null") + " at " + d.Key); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static Type TypeNamed(string name) { return Engine.FindType(name) ?? throw new ArgumentException("unknown type " + name); }

	static GameObject Find(string path)
	{
		GameObject g;
		// A path is first looked up exactly as a create command wrote it; an entry whose object
		// has been destroyed falls through to a search by name.
		if (named.TryGetValue(path, out g) && g) return g;
		string[] parts = path.Split('/');
		g = GameObject.Find(parts[0]);
		// The first part is searched in the scene, and each later part is taken as a child's name;
		// a break anywhere leaves g null. Static depends on the ArgumentException thrown below.
		for (int i = 1; g && i < parts.Length; i++) g = g.transform.Find(parts[i])?.gameObject;
		if (!g) throw new ArgumentException("no object " + path);
		return g;
	}

	static void Create(List<string> w, bool prefab)
	{
		string path = w[1];
		int slash = path.LastIndexOf('/');
		// A parent must have been created, or otherwise be findable, before its children.
		GameObject parent = slash < 0 ? null : Find(path.Substring(0, slash));
		string name = path.Substring(slash + 1);
		// The children of a prefab stay outside the scene with it.
		prefab |= parent != null && prefabs.Contains(parent.transform.root.gameObject);
		GameObject g = prefab ? Engine.NewPrefab(name) : new GameObject(name);
		if (prefab) prefabs.Add(g);
		// Creating the same path again replaces the earlier entry.
		named[path] = g;
		if (parent) g.transform.parent = parent.transform;
		// Options are applied in the order written: tag=, layer=, at=X,Y[,Z], inactive, or else a
		// component type name. A component that fails to be added is reported on its own, and the
		// remaining options still apply.
		foreach (string o in w.Skip(2))
		{
			if (o.StartsWith("tag=")) g.tag = o.Substring(4);
			else if (o.StartsWith("layer=")) g.layer = Layer(o.Substring(6));
			else if (o.StartsWith("at=")) g.transform.position = Vector(o.Substring(3));
			else if (o == "inactive") g.SetActive(false);
			else
				try { g.AddComponent(TypeNamed(o)); }
				catch (Exception e) { Console.WriteLine("error: " + path + ": " + (e.InnerException ?? e).Message); }
		}
	}


	/// <summary>
	/// A number is taken as the layer itself; anything else is looked up as a layer name.
	/// </summary>
	static int Layer(string s) { int n; return int.TryParse(s, out n) ? n : LayerMask.NameToLayer(s); }

	static float[] Floats(string s) { return s.Split(',').Select(x => float.Parse(x, inv)).ToArray(); }

	static Vector3 Vector(string s)
	{
		float[] v = Floats(s);
		// Two numbers give z = 0; a single number throws, and Run reports the error.
		return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
	}

	// PATH.Type.member... or Type.member...: the last field or property reached; a struct on the way
	// (a GUITexture's pixelInset) is a copy, so it is stored back where it came from.
	static void Assign(string target, string text, object given = null)
	{
		Type held;
		string last;
		object owner = Holder(target.Split('.'), out held, out last);
		MemberInfo m = Member(held, last);
		Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
		// A GameObject's layer goes through Layer, so it accepts a name as well as a number.
		object value = given ?? (owner is GameObject && last == "layer" ? Layer(text) : Parse(text, type));
		if (m is FieldInfo fi) fi.SetValue(owner, value); else ((PropertyInfo)m).SetValue(owner, value);
		// Worked example for a struct on the path: set Hud.GUITexture.pixelInset.x 5 sets x on the
		// boxed Rect that Holder returned. The recursion then stores that box back through
		// Assign("Hud.GUITexture.pixelInset", null, box).
		if (owner is ValueType) Assign(target.Substring(0, target.LastIndexOf('.')), null, owner);
	}

	static object Owner(string path, string type)
	{
		GameObject g = Find(path);
		if (type == "GameObject") return g;
		// The component is looked up by its type name; "GameObject" stands for the object itself.
		Component c = g.GetComponent(type);
		if (c == null) throw new ArgumentException(path + " has no " + type);
		return c;
	}

	// The engine type a path's first part names when it names no object, else null.
	static Type Static(string path)
	{
		// A scene object wins over a type of the same name.
		try { Find(path); return null; }
		catch (ArgumentException) { return Engine.FindType(path); }
	}

	// What holds the path's last member: the component (or object) PATH.Type, or, when PATH names no
	// object but a type, null for its static members; each member before the last is followed.
	static object Holder(string[] parts, out Type type, out string last)
	{
		type = Static(parts[0]);
		// Examples: Player.CharacterMotor.inputJump gives the component as owner and inputJump as
		// last; Time.timeScale gives a null owner, so the member is read and set as a static. With
		// only Player.CharacterMotor or Time, last is null.
		int first = type == null ? 2 : 1;
		object o = type == null ? Owner(parts[0], parts[1]) : null;
		type = type ?? o.GetType();
		for (int i = first; i < parts.Length - 1; i++) type = (o = Get(Member(type, parts[i]), o) ?? throw new ArgumentException(parts[i] + " is null")).GetType();
		last = parts.Length > first ? parts[parts.Length - 1] : null;
		return o;
	}

	static object Get(MemberInfo m, object o) { return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o); }

	static MemberInfo Member(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			// At each level of the base-type chain a field of any access wins over a public
			// property; DeclaredOnly makes the nearest declaration win.
			MemberInfo m = (MemberInfo)t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				?? t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (m != null) return m;
		}
		throw new ArgumentException("no field " + name);
	}

	static object Parse(string text, Type type)
	{
		if (type.IsArray)
		{
			// Brackets are stripped and elements split like command words, so an int[] is written
			// as [1 2 3].
			var items = Words(text.Trim().TrimStart('[').TrimEnd(']')).Select(x => Parse(x, type.GetElementType())).ToArray();
			Array a = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
			return a;
		}
		text = text.Trim();
		// Quotes are removed, and a written \n becomes a newline.
		if (text.StartsWith("\"")) text = text.Trim('"').Replace("\\n", "\n");
		if (text.StartsWith("@"))
		{
			GameObject g = text == "@null" ? null : Find(text.Substring(1).Trim('"'));
			// @PATH gives the object itself, its Transform, or its component of the wanted type;
			// @null gives null.
			return g == null || type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : (object)g.GetComponent(type);
		}
		// An engine asset type (neither a component nor a GameObject) becomes a blank asset.
		if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Asset(text, type);
		if (type == typeof(string)) return text;
		if (type == typeof(bool)) return bool.Parse(text);
		if (type == typeof(int)) return int.Parse(text, inv);
		if (type == typeof(float)) return float.Parse(text, inv);
		if (type.IsEnum) return Enum.Parse(type, text);
		// Layers are joined with | and each one sets its bit: 0|4 gives 1 | 16 = 17.
		if (type == typeof(LayerMask)) return (LayerMask)text.Split('|').Aggregate(0, (m, l) => m | 1 << Layer(l));
		if (type == typeof(Vector3)) return Vector(text);
		if (type == typeof(Vector2)) return (Vector2)Vector(text);
		float[] v = Floats(text);
		// The alpha defaults to 1 when only three numbers are given.
		if (type == typeof(Color)) return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1);
		if (type == typeof(Rect)) return new Rect(v[0], v[1], v[2], v[3]);
		throw new ArgumentException("cannot set a " + type.Name);
	}

	// Blank assets by name, NAME:LENGTH for clips.
	static object Asset(string text, Type type)
	{
		string[] p = text.Split(':');
		var o = (UnityEngine.Object)Activator.CreateInstance(type);
		o.name = p[0];
		// For example, Walk:1.5 gives a clip named Walk, 1.5 s long.
		if (p.Length > 1 && o is AnimationClip clip) clip.length = float.Parse(p[1], inv);
		if (p.Length > 1 && o is AudioClip audio) audio.length = float.Parse(p[1], inv);
		return o;
	}

	// A send value: whole number, number, true/false, "text", X,Y, X,Y,Z or @PATH.
	static object Value(string s)
	{
		int i; float f; bool b;
		if (s.StartsWith("@")) return Find(s.Substring(1));
		// The order decides the type: 3 is an int, so a receiver taking a float needs 3.0. The
		// text 1,2 fails both number parses and becomes a Vector2; 1,2,3 becomes a Vector3;
		// anything else is sent as text.
		if (int.TryParse(s, NumberStyles.Integer, inv, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, inv, out f)) return f;
		if (bool.TryParse(s, out b)) return b;
		if (s.Contains(',')) { Vector3 v = Vector(s); return s.Count(c => c == ',') == 1 ? (object)(Vector2)v : v; }
		return s;
	}

	static void Print(string target)
	{
		string[] parts = target.Split('.');
		// A single word that names an object prints a summary line rather than its members.
		if (parts.Length == 1 && Static(parts[0]) == null)
		{
			GameObject g = Find(parts[0]);
			Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " tag=" + g.tag + " layer=" + g.layer + " position=" + g.transform.position
				+ " components=" + string.Join(",", g.GetComponents(typeof(Component)).Select(c => c.GetType().Name)));
			return;
		}
		Type type;
		string last;
		object owner = Holder(parts, out type, out last);
		// With no member named, every public field is listed, static ones when there is no owner;
		// properties are not listed.
		IEnumerable<MemberInfo> members = last != null ? new[] { Member(type, last) }
			: type.GetFields((owner == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public).Cast<MemberInfo>();
		foreach (MemberInfo m in members)
			Console.WriteLine(m.Name + "=" + Show(Get(m, owner)));
	}

	// null, an engine object's name, a list's items, a value's own text or else its public fields.
	static string Show(object v)
	{
		if (v == null) return "null";
		// An engine object's own truth test makes a destroyed one print as null.
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		if (v is IEnumerable e && !(v is string)) return "[" + string.Join(" ", e.Cast<object>().Select(Show)) + "]";
		string s = Convert.ToString(v, inv);
		// Convert.ToString gives only the type name for a type without its own text form, and that
		// case falls back to its public fields, shown recursively, for example {a=1 b=null}.
		return s != v.GetType().ToString() ? s : "{" + string.Join(" ", v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Show(f.GetValue(v)))) + "}";
	}
}
