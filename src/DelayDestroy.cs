using UnityEngine;

/// <summary>
/// Removes its own GameObject delayTime seconds after Start.
/// </summary>
public class DelayDestroy : MonoBehaviour {
	public float delayTime = 2.0f;

	// Use this for initialization
	void Start () {
		Destroy (gameObject, delayTime);
	}
}
