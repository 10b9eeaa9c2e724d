using UnityEngine;

/// <summary>
/// Holds a background AudioSource reference set from the inspector.
/// </summary>
public class UseAudio : MonoBehaviour {
	public AudioSource BKAudio;

	void Awake(){
	}

	// Update is called once per frame
	void Update () {
	}
}
