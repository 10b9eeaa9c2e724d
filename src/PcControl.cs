/*
 * Runs the player's side of a battle. Attack and Damage swap sprites, cross-fade animator states
 * and spawn effects through delayed coroutines, and Damage also applies the hit to health and to a
 * stage-indexed skill meter. State lives in static fields shared with GameOver, NpcControl and
 * GameSystem, and Start resets them before the first hit. When health reaches zero, GameisOver
 * becomes 2 and Attack and Damage stop acting. FixedUpdate then waits out GameOver.outTime before
 * saving gold, flagging a loss and freezing time.
 */
using UnityEngine;
using System.Collections;

public class PcControl : MonoBehaviour {

	public GameObject slashEffect;

	public GameObject bloodEffect;

	public GameObject 	SkillEffect;

	public static float SkillDmg = 50;
	/// <summary>
	/// Skill meter from 0 to 1, drawn as the x scale of GameOver.EmyMPrect.
	/// </summary>
	public static float	MPPoint;
	public static float PlayerAllHP;
	public static float PlayerNowHP;

	public static float PlayerDmg;

	/// <summary>
	/// Damage of a pending skill hit; zero means the next Damage call is an ordinary hit.
	/// </summary>
	public static float addDmg;

	public SpriteRenderer idleSprite;
	public SpriteRenderer attackSprite;
	public SpriteRenderer damageSprite;

	private SpriteRenderer sRender;

	private Animator animator;

	private float healthPoint = 1;

	void Start () {

		addDmg = 0;

		PlayerAllHP = 100;
		PlayerNowHP = PlayerAllHP;

		PlayerDmg = 0;

		MPPoint = 0;
		
		animator = GetComponent<Animator>();

		sRender = GetComponent<SpriteRenderer>();
	}
	
	IEnumerator DoneAttack ( float delayTime ) {

		yield return new WaitForSeconds(delayTime);

		if(idleSprite) {
			
			idleSprite.enabled = true;
		}
		if(attackSprite) {
			
			attackSprite.enabled = false;
		}
	}

	IEnumerator DoneDamage( float delayTime ) {
		
		yield return new WaitForSeconds(delayTime);
		
		if(idleSprite) {
			
			idleSprite.enabled = true;
		}
		
	}
	
	IEnumerator DoAttack ( float delayTime ) {

		if(idleSprite) {
			
			idleSprite.enabled = false;
		}
		
		if(attackSprite) {
			
			attackSprite.enabled = true;
		}
		
		yield return new WaitForSeconds(delayTime);

		GameObject instance = Instantiate( slashEffect ) as GameObject;
		
		if(TheMainmenu.Onsound == false)
		{	
			
			instance.audio.mute = true;
		}
		instance.transform.parent = transform.parent;
		instance.transform.localPosition = new Vector3(0 ,80 ,0);

	}
	
	/// <summary>
	/// The effect is picked from this hit's addDmg, read before the delay, since Damage resets or
	/// re-arms addDmg before the effect shows.
	/// </summary>
	IEnumerator DoDamage ( float delayTime ) {
		
		float hitDmg = addDmg;
		if(idleSprite) {
			
			idleSprite.enabled = false;
		}
		
		yield return new WaitForSeconds(delayTime);
		
		GameObject instance;

		if ( hitDmg == 0 ) {
			instance = Instantiate( bloodEffect ) as GameObject;
			if(TheMainmenu.Onsound == false)
			{	
				
				instance.audio.mute = true;
			}
		}
		else {
			instance = Instantiate( SkillEffect ) as GameObject;
			if(TheMainmenu.Onsound == false)
			{	
				if(instance.audio != null)	{

					instance.audio.mute = true;
				}
			}
		}
		instance.transform.parent = transform.parent;
		instance.transform.localRotation = Quaternion.Euler(-45, -140, 0);
		
		if ( sRender ) {
			instance.transform.localPosition = transform.localPosition + new Vector3(0, 20, 0);
		} else {
			instance.transform.localPosition = transform.localPosition + new Vector3(0, 100, 0);
		}
	}
	
		
	void SetHealthPoint ( float point ) {
		
		// The bar takes the raw fraction: with 100 max health and NpcDmg 10, health goes 100 to 90
		// and the bar scales to 0.9.
		GameOver.PlayerHPrect.transform.localScale = new Vector3 ( point,1,1 );
		
		if ( point <= 0 ) {
			
			GameOver.GameisOver = 2;
		}
		
		if ( point > 1 )
			point = 1;
		
		healthPoint = point;
	}

	void SetHealthDamage(float damage)
	{
		PlayerNowHP -= damage;

		// Health is floored at 0, so the fraction passed on is never negative.
		if(PlayerNowHP < 0)
			PlayerNowHP = 0;

		SetHealthPoint(PlayerNowHP / PlayerAllHP);
	}

	void SetMPDamage()
	{
		addDmg = 0;
		// The gain is read at StageNum-1, so stages count from 1. With a gain of 0.25, the fourth
		// hit fills the meter, resets it and arms addDmg.
		MPPoint += NpcControl.NpcSkillGetNum[StageCho.StageNum-1];

		if(MPPoint >= 1)
		{
			MPPoint = 0;
			addDmg = NpcControl.NpcSkillAtkNum[StageCho.StageNum-1];

			// The skill hit is started on GameSystem after 0.7 seconds, and addDmg stays armed
			// until a later Damage call.
			GameSystem.Instance.StartCoroutine(GameSystem.Instance.AttackPlayer(0.7f));
		}
	}

	void MPDraw()
	{
		GameOver.EmyMPrect.transform.localScale = new Vector3(MPPoint,1,1);
	}

	public void Damage () {
		
		if( GameOver.GameisOver != 0 ) return;
		
		if(animator) {
			
			animator.CrossFade("Damage", 0.2f);
		}
		
		StartCoroutine (DoDamage(0.1f));
		StartCoroutine (DoneDamage(0.1f));

		// The shield count PlayerDunNum can absorb a hit. A skill hit needs and spends 5 points,
		// an ordinary hit spends 1, and without enough shield the full damage goes to health.
		if(addDmg > 0)
		{
			if(GameOver.PlayerDunNum >= 5)
			{
				SetHealthDamage(0);
				GameOver.PlayerDunNum -= 5;
				GameOver.PlayerDpNum.Text = GameOver.PlayerDunNum.ToString();
			
			}else
				SetHealthDamage(addDmg);
			
			addDmg = 0;
		}else
		{
			if(GameOver.PlayerDunNum > 0)
			{
				SetHealthDamage(0);
				GameOver.PlayerDunNum--;
				GameOver.PlayerDpNum.Text = GameOver.PlayerDunNum.ToString();
			}else
				SetHealthDamage(NpcControl.NpcDmg);

		}

		// The meter updates after the hit is applied, so a hit that fills it arms the skill for a
		// later call, not this one.
		SetMPDamage();
		MPDraw();
	}
	
	public void Attack () {

		if( GameOver.GameisOver != 0 ) return;
		if(animator) {
			
			animator.CrossFade("Attack", 0.2f);
		}
		StartCoroutine (DoAttack(0.5f));
		StartCoroutine (DoneAttack(0.5f));
	}

	void FixedUpdate () {

		if(GameOver.GameisOver == 2)
		{
			// timeCount grows by deltaTime each physics step until it reaches outTime; then
			// timeScale 0 halts play.
			if(GameOver.timeCount >= GameOver.outTime)
			{
				
				PlayerPrefs.SetInt("GoldNum", GameOver.nowGoldNum);
				GameOver.NowGameState = (uint)GameOver.AllGameState.STA_Lose;
				GameOver.TwoPanel.active = true;
				
				Time.timeScale = 0;
			}
			else
				GameOver.timeCount+=Time.deltaTime;
		}
	}
}
