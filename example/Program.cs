// The host in place of the Unity player: starts the game at a scene and runs the commands read
// from standard input, one a line ('#' starts a comment); see README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	public static void Main (string[] args) {
		Start (args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Exec (line);
	}

	/// <summary>A fresh run: empty saves, time 0, the scene loaded.</summary>
	public static void Start (string scene) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset ();
		Scenes.Register ();
		Engine.Load (scene);
	}

	public static void Exec (string line) {
		string[] w = line.Split ('#')[0].Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try {
			Run (w);
		} catch (Exception e) {
			Engine.Output ("cannot: " + line.Trim () + ": " + e.Message);
		}
	}

	static void Run (string[] w) {
		switch (w[0]) {
		case "frames":
		case "seconds":
			int frames = w[0] == "frames" ? int.Parse (w[1]) : (int)Math.Round (float.Parse (w[1]) * 60);
			for (int i = 0; i < frames && !Engine.quit; i++)
				Engine.Frame ();
			break;
		case "click":
			UIButton control = Find (w[1], true).GetComponent<UIButton> ();
			if (control == null)
				throw new ArgumentException (w[1] + " is not a control");
			control.Press ();
			break;
		case "key":
			Input.held.Add (Enum.Parse<KeyCode> (w[1]));
			Input.down.Add (Enum.Parse<KeyCode> (w[1]));
			Engine.Frame ();
			break;
		case "mouse":
			Input.mousePosition = new Vector3 (float.Parse (w[3]), float.Parse (w[4]), 0);
			(w[2] == "down" ? Input.mouseDown : Input.mouseUp)[int.Parse (w[1])] = true;
			Engine.Frame ();
			break;
		case "axis":
			Input.axes[w[1]] = float.Parse (w[2]);
			break;
		case "add":
			GameObject g = new GameObject (w[1]);
			foreach (string type in w.Skip (2))
				g.AddComponent (FindType (type));
			Engine.Awaken (g);
			break;
		case "set":
			Set (Find (w[1], false), FindType (w[2]), w[3], w[4]);
			break;
		case "collide":
			Collide (Find (w[1], true), Find (w[2], true));
			Collide (Find (w[2], true), Find (w[1], true));
			break;
		case "show":
			Show (Find (w[1], false));
			break;
		case "pref":
			PlayerPrefs.SetInt (w[1], int.Parse (w[2]));
			break;
		case "prefs":
			Engine.Output (string.Join (" ", PlayerPrefs.values.Select (p => p.Key + "=" + p.Value)));
			break;
		case "load":
			Engine.Load (w[1]);
			break;
		case "quit":
			Engine.quit = true;
			break;
		default:
			throw new ArgumentException ("unknown command");
		}
	}

	/// <summary>The scene object of that name; an inactive one too unless it must be active.</summary>
	static GameObject Find (string name, bool active) {
		GameObject g = GameObject.Find (name) ?? (active ? null : Engine.objects.LastOrDefault (o => o.name == name));
		if (g == null)
			throw new ArgumentException ("no " + (active ? "active " : "") + "object " + name);
		return g;
	}

	static Type FindType (string name) {
		Assembly stubs = typeof(GameObject).Assembly;
		Type t = typeof(GameOver).Assembly.GetType (name) ?? stubs.GetType (name) ?? stubs.GetType ("UnityEngine." + name);
		if (t == null)
			throw new ArgumentException ("unknown type " + name);
		return t;
	}

	static void Set (GameObject g, Type type, string member, string text) {
		Component c = g.components.FirstOrDefault (type.IsInstanceOfType);
		if (c == null)
			throw new ArgumentException (g.name + " has no " + type.Name);
		FieldInfo f = type.GetField (member);
		PropertyInfo p = type.GetProperty (member);
		if (f == null && p == null)
			throw new ArgumentException (type.Name + " has no " + member);
		Type valueType = f != null ? f.FieldType : p.PropertyType;
		object value = valueType == typeof(Transform) ? Find (text, false).transform : Convert.ChangeType (text, valueType);
		if (f != null)
			f.SetValue (c, value);
		else
			p.SetValue (c, value);
	}

	static void Collide (GameObject to, GameObject other) {
		Collision2D col = new Collision2D { gameObject = other, rigidbody = other.GetComponent<Rigidbody2D> () };
		foreach (Component c in to.components.ToArray ())
			Engine.Call (c, "OnCollisionEnter2D", col);
	}

	static void Show (GameObject g) {
		Transform t = g.transform;
		string s = g.name + " active=" + g.activeInHierarchy + " position=" + t.localPosition + " euler=" + t.localEulerAngles + " scale=" + t.localScale;
		foreach (Component c in g.components) {
			if (c is SpriteText)
				s += " text=" + ((SpriteText)c).Text;
			if (c is UIStateToggleBtn)
				s += " toggle=" + ((UIStateToggleBtn)c).state;
			if (c is SpriteRenderer)
				s += " sprite=" + (((SpriteRenderer)c).sprite ? ((SpriteRenderer)c).sprite.name : "none") + " enabled=" + ((SpriteRenderer)c).enabled;
			if (c is Animator)
				s += " animator=" + ((Animator)c).state;
			if (c is AudioSource)
				s += " mute=" + ((AudioSource)c).mute;
			if (c is Rigidbody2D)
				s += " velocity=" + ((Rigidbody2D)c).velocity;
		}
		Engine.Output (s);
	}
}
