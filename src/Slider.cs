/*
 * Holds a 0 to 1 value that scales the bar's width against its starting scale.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	
	private float _sliderValue = 1;
	public float sliderValue {
	
		get { return _sliderValue; }
		set {
			
			_sliderValue = Mathf.Clamp( value, 0.0f, 1.0f );
			
			if ( bar ) {
				// A start x of 2 and a value of 0.5 give an x of 1.
				bar.transform.localScale = new Vector3 ( savedScale.x * _sliderValue, savedScale.y, savedScale.z );
			}
		}
	}
	
	public Transform bar;
	private Vector3 savedScale;
	
	void Start () {
		
		if ( bar ) {
			
			savedScale = bar.localScale;
		}
	}
    
}
