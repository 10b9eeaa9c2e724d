/*
 * Quits the application on any frame where Escape is held.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour {
	void Update(){
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
