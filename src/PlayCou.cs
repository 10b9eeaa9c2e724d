/*
 * Walks a 2D body from the Horizontal input axis on every physics step, capping its horizontal
 * speed and mirroring the sprite to face the input direction.
 */
using UnityEngine;

public class PlayCou : MonoBehaviour
{
	//是否朝向右邊
	public static bool FaceDir = true;
	public static bool Isjump = true;
	public static float Force = 100.0F;
	public static float MaxSpeed = 5.0F;
	
	//----------Anim
	private Animator UseAnimy;
	
	
	// Use this for initialization
	void Awake () 
	{
		UseAnimy = GetComponent<Animator>();
	}
	
	void Start () 
	{
			
	}
	
	// Update is called once per frame
	void Update () 
	{

		
	}
	
	void FixedUpdate () 
	{
		#region 據開始就是(在地面)行走
		
		float Direction= Input.GetAxis("Horizontal");
		
		if (Direction < 0 && FaceDir)
		{
			FaceFlip();
		}
		else if(Direction > 0 && !FaceDir)
		{
			FaceFlip();
		}

		// Force is added only while speed along the input direction is below MaxSpeed: Direction 1
		// at velocity.x 5 gives 5, which is not below 5, so there is no push.
		if (Direction * rigidbody2D.velocity.x < MaxSpeed)
		{
			rigidbody2D.AddForce(Vector2.right * Direction * Force);


		} 
		
		if (Mathf.Abs(rigidbody2D.velocity.x) > MaxSpeed)
		{
			// Hard cap after the push: velocity.x -7 becomes Sign(-7) * 5 = -5, and y is kept.
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * MaxSpeed, rigidbody2D.velocity.y);
		}
		
		#endregion
	}
	
	private void FaceFlip ()
	{
		// 修改值
		FaceDir = ! FaceDir;

		// x方向反轉
		Vector3 LocalScale = transform.localScale;

		// Negating the x scale mirrors the sprite and its children.
		LocalScale.x *= -1;

		transform.localScale = LocalScale;


	}

}
