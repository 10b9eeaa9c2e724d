using UnityEngine;
public class Rotator : MonoBehaviour {
	private float counter;
	private Quaternion rot;
	private Quaternion nextRot;
	
	private void DoRandRotate(){
		nextRot = UnityEngine.Random.rotation;
		rot = transform.rotation;
		counter = 0.0f;
	}
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("DoRandRotate",0.0f,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The factor grows each frame and Lerp caps it at 1. It restarts with every new target
		// each second.
		transform.rotation = Quaternion.Lerp(transform.rotation, nextRot, counter * Time.deltaTime);
		counter++;
	}
}
