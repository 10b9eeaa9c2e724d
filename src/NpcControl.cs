/*
 * Runs one stage's enemy. Start reads the enemy's HP and attack from per-stage tables and stores
 * them in static fields that other scripts share. Other scripts call Damage and Attack, which play
 * an Animator crossfade and start coroutines that swap the idle, attack and damage sprites and
 * spawn effect prefabs under the parent. Damage lowers NpcNowHP and redraws the bar, and zero HP
 * sets GameOver.GameisOver to 1. After that, FixedUpdate waits for outTime, then shows the win
 * panel, pauses time and saves gold and stars.
 */
using UnityEngine;
using System.Collections;

public class NpcControl : MonoBehaviour {
	public GameObject slashEffect;//エフェクトのプレハブを登録する
	public GameObject bloodEffect;
	/// <summary>
	/// DoDamage spawns this in place of bloodEffect while UseSkill is set.
	/// </summary>
	public GameObject SkillEffect;
	
	public SpriteRenderer idleSprite;//待ちのスプライトを登録する
	public SpriteRenderer attackSprite;//攻撃の時のスプライトを登録する
	public SpriteRenderer damageSprite;
	/// <summary>
	/// Cached in Start; only decides whether hit effects sit 20 or 100 units above the enemy.
	/// </summary>
	private SpriteRenderer sRender;
	
	private float healthPoint = 100.0f;//HPのマックスの値を定義しておく
	//エネミーのキャラクターレベル毎のステータスを定義しておく
	
	public static float[] NpcAtkNum = new float[]{
		5f,5f,5f,5f,5f,6f,6f,6f,6f,8f,8f,8f,8f,8f,9f,9f,9f,9f,12f,12f,12f,12f,12f,13f,13f,13f,13f,
	};
	/// <summary>
	/// Each table has one entry per stage and is read at index StageNum-1, so StageNum must lie
	/// between 1 and 27.
	/// </summary>
	public static float[] NpcHPNum = new float[]{
		10f,18f,26f,34f,42f,50f,58f,66f,74f,82f,90f,98f,106f,114f,122f,130f,138f,146f,154f,162f,170f,178f,186f,194f,202f,210f,218f,
	};
	
	public static float NpcAllHP;
	public static float NpcNowHP;
	public static float NpcDmg;
	
	//必殺技ゲージを定義しておく
	public static float[] NpcSkillGetNum = new float[]{
		0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.15f,0.15f,0.15f,0.15f,0.15f,0.15f,0.15f,0.15f,0.15f,0.2f,0.2f,0.2f,0.2f,0.2f,0.2f,0.2f,0.2f,0.2f,
	};
	
	//NPCの必殺技の攻撃値を定義しておく
	public static float[] NpcSkillAtkNum = new float[]{
		10f,10f,10f,10f,10f,10f,10f,10f,10f,15f,15f,15f,15f,15f,15f,15f,15f,15f,20f,20f,20f,20f,20f,20f,20f,20f,20f,
	};
	public static float SkillDmg=50.0f;
	/// <summary>
	/// Read by DoDamage after its 0.1 second wait, so it must still be set when that wait ends;
	/// DoDamage then clears it.
	/// </summary>
	public static bool UseSkill;
	//必殺技ゲージ定義終わり
	
	public static float MPPoint=0f;
	/// <summary>
	/// Extra damage used by the next Damage call in place of PcControl.PlayerDmg, then reset to 0.
	/// </summary>
	public static float addDmg=0f;
	
	private Animator animator;

	/// <summary>
	/// Statics outlive the scene, so every value is reset here for a fresh stage.
	/// </summary>
	private void Start () {
		// Clamping to 1 keeps the index StageNum-1 from going negative.
		if(StageCho.StageNum < 1){
			StageCho.StageNum = 1;
		}
		UseSkill=false;
		addDmg=0f;
		
		// Stage 10 reads index 9: HP 82 and attack 8.
		NpcAllHP=NpcHPNum[StageCho.StageNum-1];
		NpcNowHP=NpcAllHP;
		NpcDmg=NpcAtkNum[StageCho.StageNum-1];
		
		MPPoint=0;
		//アニメーションコンポーネントを参照しておく
		animator = GetComponent<Animator>();
		
		//現在付けているSprite RendererをCashしておく
		sRender = GetComponent<SpriteRenderer>();

	}	
	
	//攻撃をしていない時の演出を表示する
	private IEnumerator DoneAttack (float delayTime) {
		//指定した時間待つ
		yield return new WaitForSeconds(delayTime);
		// Attack starts this together with DoAttack using the same delay, so idle returns as the
		// slash spawns.
		if(idleSprite){
			//待ちのスプライトを表示
			idleSprite.enabled=true;}
		if(attackSprite){
			//攻撃の時のスプライトを非表示
			attackSprite.enabled=false;}
	}
	//ダメージをくらってない時の演出を表示する
	private IEnumerator DoneDamage (float delayTime) {
		//指定した時間待つ
		yield return new WaitForSeconds(delayTime);
		if(idleSprite){
			//待ちのスプライトを表示
			idleSprite.enabled=true;}
		if(damageSprite){
			//ダメージの時のスプライトを非表示
			damageSprite.enabled=false;}
	}
	//攻撃をしている時の演出を表示する
	private IEnumerator DoAttack (float delayTime) {
		if(idleSprite){
			//待ちのスプライトを非表示
			idleSprite.enabled=false;}
		if(attackSprite){
			//攻撃の時のスプライトを表示
			attackSprite.enabled=true;}
		
		//指定した時間待つ
		yield return new WaitForSeconds(delayTime);
		//攻撃エフェクトをインスタンス化して作成する
		GameObject instance = Instantiate(slashEffect) as GameObject;
		// The effect is muted when the sound option is off.
		if(!TheMainmenu.Onsound){
			instance.audio.mute=true;
		}
		//作成したインスタンスをParentの子にする
		instance.transform.parent = transform.parent;
		//作成したインスタンスの位置をローカル位置で親の少し上にする
		instance.transform.localPosition = new Vector3(0, 80, 0);
	}	
	
	//攻撃を受けている時の演出を表示する
	private IEnumerator DoDamage (float delayTime) {
		if(damageSprite){
			//ダメージの時のスプライトを表示
			damageSprite.enabled=true;}
		if(idleSprite){
			//待ちのスプライトを非表示
			idleSprite.enabled=false;}
		
		//指定した時間待つ
		yield return new WaitForSeconds(delayTime);
		//必殺技を使ったらエフェクトも代わる
		if(UseSkill==false){			
			//被ダメージエフェクトをインスタンス化して作成する
			GameObject instance = Instantiate(bloodEffect) as GameObject;
			if(!TheMainmenu.Onsound){
				instance.audio.mute=true;
			}
			//必殺技フラグをOFFに
			UseSkill=false;
			//作成したインスタンスをParentの子にする
			instance.transform.parent = transform.parent;
			if(sRender){
				//作成したインスタンスの位置を自分の少し上にする
				instance.transform.localPosition = transform.localPosition+new Vector3(0f,20f,0f);
			}else{
				// Offset 100 is used when there is no SpriteRenderer on this object.
				instance.transform.localPosition = transform.localPosition+new Vector3(0f,100f,0f);
			}
		}else{
			//被ダメージエフェクトをインスタンス化して作成する
			GameObject instance = Instantiate(SkillEffect) as GameObject;
			if(!TheMainmenu.Onsound){
				instance.audio.mute=true;
			}
			//必殺技フラグをOFFに
			UseSkill=false;
			//作成したインスタンスをParentの子にする
			instance.transform.parent = transform.parent;
			if(sRender){
				//作成したインスタンスの位置を自分の少し上にする
				instance.transform.localPosition = transform.localPosition+new Vector3(0f,20f,0f);
			}else{
				instance.transform.localPosition = transform.localPosition+new Vector3(0f,100f,0f);
			}
		}
	}	

	/// <summary>
	/// Acts only after the enemy's HP reaches zero. Setting Time.timeScale to 0 stops further
	/// FixedUpdate calls, so the win block runs once.
	/// </summary>
	void FixedUpdate()
	{
		if(GameOver.GameisOver==1){
			if(GameOver.timeCount>=GameOver.outTime){
				GameOver.NowGameState=(uint)GameOver.AllGameState.STA_Win;
				GameOver.OnePanel.active=true;
				PlayerPrefs.SetInt("GoldNum",GameOver.nowGoldNum);
				Time.timeScale=0;				
				
				// Star keys are "GameStarNum" plus the stage number. A next stage that has 0 stars
				// is unlocked with 1.
				int starNow = PlayerPrefs.GetInt ("GameStarNum"+StageCho.StageNum,0);
				int nextstarNow = PlayerPrefs.GetInt ("GameStarNum"+(StageCho.StageNum+1),0);
				// Remaining player HP as a percent: 45 of 50 gives 90, which earns 4 stars.
				// Exactly 80 still earns 4 stars, and exactly 50 earns 3.
				if((PcControl.PlayerNowHP*100/PcControl.PlayerAllHP)>=80){
					//残りＨＰ８０％以上で☆４つ
					if(starNow<=4){
						PlayerPrefs.SetInt("GameStarNum"+StageCho.StageNum,4);
					}
					if(nextstarNow==0){
						PlayerPrefs.SetInt("GameStarNum"+(StageCho.StageNum+1),1);
					}
				}else if((PcControl.PlayerNowHP*100/PcControl.PlayerAllHP)>=50){
					//残りＨＰ５０％以上で☆３つ
					GameOver.StarONButton3.active=false;
					if(starNow<=3){
						PlayerPrefs.SetInt("GameStarNum"+StageCho.StageNum,3);
					}
					if(nextstarNow==0){
						PlayerPrefs.SetInt("GameStarNum"+(StageCho.StageNum+1),1);
					}
				}else{
					//残りＨＰ５０％未満で☆２つ
					GameOver.StarONButton2.active=false;
					GameOver.StarONButton3.active=false;
					if(starNow<=2){
						PlayerPrefs.SetInt("GameStarNum"+StageCho.StageNum,2);
					}
					if(nextstarNow==0){
						PlayerPrefs.SetInt("GameStarNum"+(StageCho.StageNum+1),1);
					}
				}
			}else{
				GameOver.timeCount+=Time.deltaTime;
			}
		}
		
	}
	//ＨＰゲージを増減する
	private void SetHealthPoint (float point) {
		// The bar's x scale is the HP ratio: 41 of 82 gives 0.5.
		GameOver.EmyHPrect.transform.localScale = new Vector3(point, 1, 1);
		//ＨＰがゼロになったらゲームオーバーにする
		if (point <= 0) {
			GameOver.GameisOver=1;
		}
		//ＨＰが1を超えないように補正する
		if (point > 1.0f) {
			point = 1.0f;
		}
		healthPoint = point;		
	}
	
	//被ダメージ描画
	private void SetHealthDamage(float damage){
		// Clamping at 0 keeps the ratio between 0 and 1.
		NpcNowHP-=damage;
		if(NpcNowHP<0){
			NpcNowHP=0;
		}
		SetHealthPoint(NpcNowHP/NpcAllHP);
	}
	
	private void SetMPDamage(){
	}
	
	private void MPDraw(){
		GameOver.PlayerMPrect.transform.localScale = new Vector3(MPPoint, 1, 1);
	}
	
	public void Damage(){
		//プレイヤーが死んでたら何もしない
		if(GameOver.GameisOver!=0){
			return;
		}
		
		if(animator){
			//ダメージアニメーションを再生する
			animator.CrossFade ("Damage", 0.2f);				
		}
		
		//ダメージエフェクトを表示する
		//（0.1f）は指定した時間（秒）後に実行するという意味
		StartCoroutine(DoDamage(0.1f));
		
		//（0.1f）は指定した時間（秒）後に実行するという意味
		StartCoroutine(DoneDamage(0.1f));

		// A pending addDmg deals 0 and takes 5 from EmyDunNum when EmyDunNum is 5 or more;
		// otherwise the full addDmg applies.
		if(addDmg>0){
			if(GameOver.EmyDunNum>=5){
				SetHealthDamage(0f);
				GameOver.EmyDunNum=GameOver.EmyDunNum-5;
				GameOver.EmyDpNum.Text=GameOver.EmyDunNum.ToString();
			}else{
				SetHealthDamage(addDmg);
			}
			addDmg=0;
		}else{
			// A normal hit deals 0 and takes 1 from EmyDunNum when EmyDunNum is above 5. With
			// EmyDunNum at 6 the hit deals 0, and after that hits take PlayerDmg.
			if(GameOver.EmyDunNum>5){
				SetHealthDamage(0f);
				GameOver.EmyDunNum--;
				GameOver.EmyDpNum.Text=GameOver.EmyDunNum.ToString();
			}else{
				SetHealthDamage (PcControl.PlayerDmg);
			}
		}
		
		SetMPDamage();//必殺技ゲージ
		// Sets the gauge's x scale to MPPoint, which Start resets to 0.
		MPDraw();//必殺技ゲージ
	}
	
	/// <summary>
	/// Plays the attack animation, then both coroutines wait 0.5 seconds before the slash appears.
	/// </summary>
	public void Attack(){
		//プレイヤーが死んでたら何もしない
		if(GameOver.GameisOver!=0){
			return;
		}
		
		if(animator){
			//攻撃アニメーションを再生する
			animator.CrossFade ("Attack", 0.2f);				
		}
		
		//攻撃エフェクトを表示する
		//（0.5f）は指定した時間（秒）後に実行するという意味
		StartCoroutine(DoAttack(0.5f));
		
		//（0.5f）は指定した時間（秒）後に実行するという意味
		StartCoroutine(DoneAttack(0.5f));
	}
}
