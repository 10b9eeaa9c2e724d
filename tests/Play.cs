/*
 * Drives the game's host with text commands and reads scene objects back for the tests. Every test
 * class builds on it: Start() sends the engine's output to Log and opens a scene, Run() sends
 * commands, and the readers look up objects by name.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays a scene through the example's host, as a player types its commands.</summary>
public abstract class Play {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own log.
	/// </summary>
	protected readonly StringBuilder Log = new StringBuilder ();

	protected void Start (string scene, params string[] lines) {
		Engine.Output = s => Log.AppendLine (s);
		Host.Start (scene);
		Run (lines);
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines)
			Host.Exec (line);
	}

	protected static GameObject Obj (string name) {
		// When several objects share a name, the last one in Engine.objects is returned; the call
		// throws if there is none.
		return Engine.objects.Last (o => o.name == name);
	}

	protected static bool Active (string name) {
		return Obj (name).activeInHierarchy;
	}

	protected static Vector3 Pos (string name) {
		return Obj (name).transform.localPosition;
	}

	protected static float ScaleX (string name) {
		return Obj (name).transform.localScale.x;
	}

	protected static Vector2 Velocity (string name) {
		return Obj (name).GetComponent<Rigidbody2D> ().velocity;
	}

	protected static string Text (string name) {
		return Obj (name).GetComponent<SpriteText> ().Text;
	}
}
