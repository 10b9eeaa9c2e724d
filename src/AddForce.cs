/*
 * Pushes this object's 2D rigidbody by inspector-set force vectors on mouse clicks, and pushes any
 * rigidbody it collides with.
 */
using UnityEngine;

public class AddForce : MonoBehaviour
{
	public float x_power = 0.0F;
	public float y_power = 0.0F;
	public float x_power2 = 0.0F;
	public float y_power2 = 0.0F;
	public float x_power3 = 0.0F;
	public float y_power3 = 0.0F;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
	{
        // GetMouseButtonDown is true only on the frame of the press, so each right click applies
        // x_power2/y_power2 once, not while held.
        if ( Input.GetMouseButtonDown(1) )
        {
            Vector2 vec = new Vector2(x_power2, y_power2);
		    rigidbody2D.AddForce(vec);     
        }

		if (Input.GetMouseButtonDown(0))
		{
			Vector2 vec = new Vector2(x_power, y_power);
			rigidbody2D.AddForce(vec);			
		}	
	}
	
	void FixedUpdate () 
	{
	
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		Debug.Log(col.gameObject);
		// Only colliders with a Rigidbody2D get the fixed (200, 500) push; others are just logged.
		if (col.rigidbody)
		{
			Vector2 vec = new Vector2(200.0F,500.0F);			
			col.rigidbody.AddForce(vec);
		}
	}
	
}
