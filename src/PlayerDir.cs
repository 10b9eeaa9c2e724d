/*
 * Moves a 2D body sideways each physics step from the Horizontal axis, flips the sprite to face
 * the input, and keeps x speed within MaxSpeed; the static fields are shared by every instance.
 */
using UnityEngine;

public class PlayerDir : MonoBehaviour {
	public static bool FaceDir = true;
	public static bool Isjump = true;
	Animator UseAnimy;
	public static float Force = 100.0f;//かかる力
	public static float MaxSpeed = 5.0f;//最大まで出る力

	void Awake(){
		UseAnimy = GetComponent<Animator> ();
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate () {
		float MoveForx = Input.GetAxis ("Horizontal");
		if (MoveForx < 0 && FaceDir) {
			FaceFlip ();
		} else if(MoveForx > 0 && !FaceDir){
			FaceFlip();
		}
		// The product is the speed along the input direction, so force is added only while it is
		// below MaxSpeed.
		if (MoveForx * rigidbody2D.velocity.x < MaxSpeed) {
			rigidbody2D.AddForce (Vector2.right * MoveForx * Force);
		}
		if (Mathf.Abs (rigidbody2D.velocity.x) > MaxSpeed) {
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x)*MaxSpeed,rigidbody2D.velocity.y);
		}
	}
	void FaceFlip(){
		FaceDir = !FaceDir;
		Vector3 TmpScl = transform.localScale;
		TmpScl.x *= -1;
		transform.localScale = TmpScl;
	}
}
