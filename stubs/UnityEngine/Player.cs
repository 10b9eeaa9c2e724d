// Stand-in for the Unity engine's services and components (UnityEngine): time, input, the
// application, saved ints, resources (missing art: blank placeholders), 2D physics without
// collision detection, sprites, animator and audio, with the members the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27,
	}

	public enum RuntimePlatform {
		Android = 11,
	}

	public static class Time {
		public static float timeScale = 1;

		/// <summary>A frame's scaled time; 0.02 inside FixedUpdate.</summary>
		public static float deltaTime { get; internal set; }

		/// <summary>Scaled time since the program started.</summary>
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		internal static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>Ends the one frame of a key hold or a mouse press or release.</summary>
		internal static void Clear () {
			held.Clear ();
			down.Clear ();
			Array.Clear (mouseDown);
			Array.Clear (mouseUp);
		}

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}

		public static bool GetMouseButtonDown (int button) {
			return mouseDown[button];
		}

		public static bool GetMouseButtonUp (int button) {
			return mouseUp[button];
		}

		public static float GetAxis (string axisName) {
			float value;
			if (!axes.TryGetValue (axisName, out value))
				throw new ArgumentException ("Input Axis " + axisName + " is not setup.");
			return value;
		}
	}

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit () {
			Engine.quit = true;
			Engine.Output ("Application.Quit");
		}

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel (string name) {
			Engine.pendingLoad = name;
		}
	}

	/// <summary>Saved ints, kept in memory for the run.</summary>
	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}
	}

	public static class Resources {
		/// <summary>The art is missing: a blank placeholder of the type, named after the path's last part.</summary>
		public static Object Load (string path, Type systemTypeInstance) {
			string name = path.Substring (path.LastIndexOf ('/') + 1);
			if (systemTypeInstance == typeof(GameObject))
				return Engine.Prefab (name);
			return new Sprite { name = name };
		}
	}

	public class Sprite : Object {
	}

	public class Texture2D : Object {
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class AudioSource : Behaviour {
		public bool mute;
	}

	public class Animator : Behaviour {
		internal string state;

		public void CrossFade (string stateName, float transitionDuration) {
			state = stateName;
		}
	}

	/// <summary>Mass 1, no gravity; forces change the velocity at the next physics step.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		Vector2 force;

		public void AddForce (Vector2 f) {
			force = new Vector2 (force.x + f.x, force.y + f.y);
		}

		internal void Step (float dt) {
			velocity = new Vector2 (velocity.x + force.x * dt, velocity.y + force.y * dt);
			force = new Vector2 (0, 0);
			transform.localPosition = transform.localPosition + new Vector3 (velocity.x * dt, velocity.y * dt, 0);
		}
	}

	public class Collider2D : Behaviour {
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
