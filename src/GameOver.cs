/*
 * Runs the in-game HUD and the end-of-round menus. Start resets the shared static state, finds
 * panels, bars and labels by object name, and wires the buttons to one listener. FixedUpdate
 * counts a timer down and, when it runs out, switches to the lose state with the game paused. A
 * button press is locked, animated and then dispatched by button name within the current
 * NowGameState, which decides whether it pauses, spends or buys gold, or loads another scene.
 * Purchases go through CmBillingAndroid, whose replies arrive in messgae as pipe-separated strings
 * that credit gold saved in PlayerPrefs.
 */
using System;
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	/// <summary>
	/// Static handle to the component, assigned in Start.
	/// </summary>
	public static GameOver Instance;
	
	/// <summary>
	/// Values are cast to uint and stored in NowGameState, and MenuSta_OPR compares against them to
	/// decide which buttons respond.
	/// </summary>
	public enum AllGameState
	{
		STA_GamePlay = 0,
		STA_Win = 1,
		STA_Lose = 2,
		STA_Peause = 3,
	}

	public UIButton ChoStage;
	public UIButton NextStage;
	public UIButton PlayAgain;
	
	public UIButton ChoStage1;
	public UIButton BuyWin;
	public UIButton PlayAgain1;
	
	public UIButton Continue;
	public UIButton BackMainMenu;
	
	public UIButton MenuButton;
	
	
	public UIButton YesUseMoney;
	public UIButton NoUseMoney;
	public UIButton NoNoMoney;
	/// <summary>
	/// UseSkill spends this much gold to rebuild tiles through GameSystem; buyWinGold is the cost
	/// of skipping ahead with YesUseMoney.
	/// </summary>
	public static int useSkillGold = 50;
	public static int buyWinGold = 100;
	
	public UIButton Gold10;
	public UIButton Gold110;
	public UIButton Gold240;
	public UIButton Gold370;
	public UIButton Gold500;
	public UIButton Gold900;

	/// <summary>
	/// Display-only buttons: Start finds them without a listener and uses their x scale as the fill
	/// of a bar.
	/// </summary>
	public static UIButton StarONButton2;
	public static UIButton StarONButton3;
	public static UIButton PlayerHPrect;
	public static UIButton PlayerMPrect;
	public static UIButton EmyHPrect;
	public static UIButton EmyMPrect;
	public static UIButton TimeRect2;
	
	public UIButton UseSkill;
	
	
	public static UIPanel OnePanel;
	public static UIPanel TwoPanel;
	public static UIPanel ThreePanel;
	public static UIPanel FourPanel;
	
	public static UIPanel NoMoney;
	public static UIPanel UseMoney;
	
	/// <summary>
	/// True from a click until its press animation ends; clicks in between are dropped.
	/// </summary>
	private bool ButtonLock;
	/// <summary>
	/// Name of the clicked object, read after the animation by MenuSta_OPR to choose the action.
	/// </summary>
	private string ButtonName;
	public static int Stage;
	
	
	//---Player Emy等狀態說明
	public static uint NowGameState;
	
	//假貨幣數
	public static int nowGoldNum;
		
		
	//------方塊消除
	public static int PlayerDunNum;//天空陸地顯示
	public static int EmyDunNum;//天空陸地顯示



	//------計時器
	public static float AllTimeLong ;
	/// <summary>
	/// Counts down from AllTimeLong by one per FixedUpdate; NowTimeLong/AllTimeLong is the width of
	/// TimeRect2.
	/// </summary>
	public static float NowTimeLong;
	
	
	/// <summary>
	/// Guards the purchase prompt in Update so the "001" DoBilling call happens at most once per
	/// Start.
	/// </summary>
	private bool InBuyGame; 
	
	public static int GameisOver;
	
	
	public static float timeCount;
	//假記時器
	public static float outTime;

	public SpriteText SP_CoinNum;
	public SpriteText SP_StageNum;
	public SpriteText SP_StageNum2;
	public static SpriteText PlayerDpNum;
	public static SpriteText EmyDpNum;
    // Use this for initialization
    void Start () 
	{
		// Static fields keep their values across scene loads, so each one is reset here before the
		// round starts.
		timeCount = 0;
		outTime = 1;
		GameisOver = 0;	
		
		Instance = this;
		
		InBuyGame = true;
		
		AllTimeLong = 5000;
		NowTimeLong = AllTimeLong;
		PlayerDunNum = 0;
		EmyDunNum = 0;

		// timeScale also carries over between scenes, and the menus below set it to 0, so it is
		// restored here.
		Time.timeScale = 1; 
		NowGameState = (uint)AllGameState.STA_GamePlay;
		
		// GameObject.Find returns only active objects, so these lookups must run before the panels
		// are hidden further down; a name that is not found makes GetComponent throw.
		OnePanel = GameObject.Find("OnePanel").GetComponent<UIPanel>();
		TwoPanel = GameObject.Find("TwoPanel").GetComponent<UIPanel>();
		ThreePanel = GameObject.Find("ThreePanel").GetComponent<UIPanel>();
		FourPanel = GameObject.Find("FourPanel").GetComponent<UIPanel>();
		NoMoney = GameObject.Find("NoMoney").GetComponent<UIPanel>();
		UseMoney = GameObject.Find("UseMoney").GetComponent<UIPanel>();
		
		SP_CoinNum = GameObject.Find("CoinNum").GetComponent<SpriteText>();
		SP_StageNum = GameObject.Find("StageNum").GetComponent<SpriteText>();
		SP_StageNum2 = GameObject.Find("StageNum2").GetComponent<SpriteText>();
		PlayerDpNum = GameObject.Find("PlayerDpNum").GetComponent<SpriteText>();
		EmyDpNum = GameObject.Find("EmyDpNum").GetComponent<SpriteText>();
		

		//---StageChoose
		SetButton(ref ChoStage, "ChoStage", Button_Listen);
		SetButton(ref NextStage, "NextStage", Button_Listen);
		SetButton(ref PlayAgain, "PlayAgain", Button_Listen);
		
		SetButton(ref ChoStage1, "ChoStage1", Button_Listen);
		SetButton(ref BuyWin, "BuyWin", Button_Listen);
		SetButton(ref PlayAgain1, "PlayAgain1", Button_Listen);
		
		SetButton(ref Continue, "Continue", Button_Listen);
		SetButton(ref BackMainMenu, "BackMainMenu", Button_Listen);
		
		SetButton(ref MenuButton, "MenuButton", Button_Listen);
		SetButton(ref UseSkill, "UseSkill", Button_Listen);
		SetButton(ref YesUseMoney, "YesUseMoney", Button_Listen);
		SetButton(ref NoUseMoney, "NoUseMoney", Button_Listen);
		SetButton(ref NoNoMoney, "NoNoMoney", Button_Listen);
		
		// The gold pack buttons act only in the GamePlay and Lose states, where MenuSta_OPR maps
		// each one to a billing code.
		SetButton(ref Gold10, "Gold10", Button_Listen);
		SetButton(ref Gold110, "Gold110", Button_Listen);
		SetButton(ref Gold240, "Gold240", Button_Listen);
		SetButton(ref Gold370, "Gold370", Button_Listen);
		SetButton(ref Gold500, "Gold500", Button_Listen);
		SetButton(ref Gold900, "Gold900", Button_Listen);
		

		
		
		// Bars and stars need no click handler, so the two-argument overload is used.
		SetButton(ref StarONButton2, "StarOn_2");
		SetButton(ref StarONButton3, "StarOn_3");
		SetButton(ref PlayerHPrect, "PlayerHPrect");
		SetButton(ref PlayerMPrect, "PlayerMPrect");
		SetButton(ref EmyHPrect, "EmyHPrect");
		SetButton(ref EmyMPrect, "EmyMPrect");
		SetButton(ref TimeRect2, "TimeRect2");

		
		// Every bar starts full except the two MP bars, which start empty at x scale 0.
		PlayerHPrect.transform.localScale = new Vector3(1,1,1);
		PlayerMPrect.transform.localScale = new Vector3(0,1,1);
		EmyHPrect.transform.localScale = new Vector3(1,1,1);
		EmyMPrect.transform.localScale = new Vector3(0,1,1);
		TimeRect2.transform.localScale = new Vector3(1,1,1);
		
		OnePanel.active = false;
		TwoPanel.active = false;
		ThreePanel.active = false;
		NoMoney.active = false;
		UseMoney.active = false;

		
		// Gold comes from the PlayerPrefs key GoldNum, which defaults to 0 on first run, and is
		// shown with the stage number and both counters.
		nowGoldNum = PlayerPrefs.GetInt("GoldNum", 0);
		SP_CoinNum.Text = nowGoldNum.ToString();
		SP_StageNum.Text = StageCho.StageNum.ToString();
		SP_StageNum2.Text = StageCho.StageNum.ToString();
		PlayerDpNum.Text = PlayerDunNum.ToString();
		EmyDpNum.Text = EmyDunNum.ToString();
		
    }
	
	/// <summary>
	/// Adds to the gold total and refreshes the label without saving; the total reaches PlayerPrefs
	/// only where other code calls SetInt, such as the timeout in FixedUpdate.
	/// </summary>
	public void setCoinNum(int addGoldNum)
	{
		nowGoldNum += addGoldNum;
		SP_CoinNum.Text = nowGoldNum.ToString();
	}
	
	void SetButton(ref UIButton Button, string ObjName)
	{
		Button = GameObject.Find(ObjName).GetComponent<UIButton>();
	}

	
	void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
	{
		Button = GameObject.Find(ObjName).GetComponent<UIButton>();
		Button.SetValueChangedDelegate(del);
	}

	
	// Update is called once per frame
	void Update () 
	{
	
		// On Android the back key passes exit handling to CmBillingAndroid.ExitWithUI.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				CmBillingAndroid.Instance.ExitWithUI();						
			}
		}
		
		// Once Time.time, counted from app start rather than from this scene, passes 300 seconds
		// and the game is unbought, the "001" purchase starts; the reply comes back through
		// messgae.
		if (InBuyGame)
		{
			if (StageCho.AlreadyBuyGame == 0)
			{
				if (Time.time > 300)
				{
					CmBillingAndroid.Instance.DoBilling(true, false, "001", string.Empty, "MainScriptObj", "messgae");
					InBuyGame = false;
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		// One tick per physics step, so 5000 means 5000 steps, and the bar shrinks linearly: with
		// 2500 left its x scale is 0.5.
		NowTimeLong -= 1;
		
		if (NowTimeLong > 0)
		{	
			TimeRect2.transform.localScale = new Vector3(NowTimeLong / AllTimeLong, 1, 1);
		}
		else
		{
			// On timeout, gold is saved, the state becomes Lose and TwoPanel shows. Unity stops
			// calling FixedUpdate while timeScale is 0, so this branch runs once until time is
			// restored.
			PlayerPrefs.SetInt("GoldNum", nowGoldNum);
			NowGameState = (uint)AllGameState.STA_Lose;
			TwoPanel.active = true;
			Time.timeScale = 0;
		}
	}
	
	void Button_Listen(IUIObject obj) 
	{
		// Clicks that arrive while an earlier press is still animating are ignored.
		if (ButtonLock == false)
		{
			ButtonName = obj.name;

			ButtonUse (obj.gameObject);
		}
		
		
    }
	
	private void ButtonUse(GameObject ButObj )
	{
		
		
		ButtonLock = true;
		
		// Scales the button from 0.8 to 1 over 0.4 seconds, with MenuSta_OPR as the completion
		// callback, so every action waits until the animation ends.
		AnimateScale.Do(ButObj, EZAnimation.ANIM_MODE.FromTo, new Vector3(.8f,.8f,1), new Vector3(1,1,1), EZAnimation.backInOut, 0.4f, 0, null, MenuSta_OPR);		
		
	}
	
	
	/// <summary>
	/// The lock is cleared first so the next click counts even if the action below loads a scene.
	/// One button name can act differently by state: NoUseMoney restores timeScale in GamePlay but
	/// not in Lose.
	/// </summary>
	void MenuSta_OPR(EZAnimation anmt)
	{ 
		ButtonLock = false;
		if (NowGameState == (uint)AllGameState.STA_GamePlay)
		{
			switch(ButtonName)
			{
				case "MenuButton":
				{
					Time.timeScale = 0;
					ThreePanel.active = true;
					NowGameState = (uint)AllGameState.STA_Peause;
					break;
				}
				case "UseSkill":
				{
					// With enough gold, 50 is spent and saved at once; otherwise the game pauses
					// and NoMoney shows until NoNoMoney closes it.
					if (nowGoldNum >= useSkillGold)
					{
						GameSystem.Instance.CreateTileAgain();
						nowGoldNum -= useSkillGold;
						SP_CoinNum.Text = nowGoldNum.ToString();
						PlayerPrefs.SetInt("GoldNum", nowGoldNum);
					}
					else
					{
						Time.timeScale = 0;
						NoMoney.active = true;
					}
					break;
				}  
				// This only starts a purchase; the gold is added later in messgae when the reply
				// for "003" reports success.
				case "Gold10":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "003", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold110":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "004", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold240":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "005", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold370":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "006", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold500":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "007", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold900":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "008", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "NoNoMoney":
				{
					NoMoney.active = false;
					Time.timeScale = 1;
					break;
				} 
				case "YesUseMoney":
				{
					// Example: 120 gold with buyWinGold 100 leaves 20, which is saved before the
					// next stage loads.
					if (nowGoldNum >= buyWinGold)
					{
						nowGoldNum -= buyWinGold;
						SP_CoinNum.Text = nowGoldNum.ToString();
						PlayerPrefs.SetInt("GoldNum", nowGoldNum);
						
						// Stages 1–9 use scene Game0, 10–18 use Game1 and 19–27 use Game2, so
						// stage 9 increments to 10 and loads Game1. Stage 27 has no next stage, so
						// stage select loads.
						if (StageCho.StageNum < 27)
						{
							StageCho.StageNum ++;
							if (StageCho.StageNum < 10)
							{
								Application.LoadLevel("Game0");
							}
							else if (StageCho.StageNum >= 10 && StageCho.StageNum < 19)
							{
								Application.LoadLevel("Game1");
							}
							else if (StageCho.StageNum >= 19 && StageCho.StageNum < 28)
							{
								Application.LoadLevel("Game2");
							}	
						}
						else
						{
							Application.LoadLevel("StageSel");
						}
						
						
					}
					else
					{
						NoMoney.active = true;
					}
					break;
				} 
				case "NoUseMoney":
				{
					UseMoney.active = false;
					Time.timeScale = 1;
					break;
				} 
			}
		}
		else if (NowGameState == (uint)AllGameState.STA_Win)
		{
			switch(ButtonName)
			{
				case "ChoStage":
				{
					Application.LoadLevel("StageSel");
					break;
				}
				case "NextStage":
				{
					// Same stage-to-scene mapping as YesUseMoney; StageNum is static, so the new
					// scene reads the incremented value.
					if (StageCho.StageNum < 27)
					{
						StageCho.StageNum ++;
						if (StageCho.StageNum < 10)
						{
							Application.LoadLevel("Game0");
						}
						else if (StageCho.StageNum >= 10 && StageCho.StageNum < 19)
						{
							Application.LoadLevel("Game1");
						}
						else if (StageCho.StageNum >= 19 && StageCho.StageNum < 28)
						{
							Application.LoadLevel("Game2");
						}	
					}
					else
					{
						Application.LoadLevel("StageSel");
					}
					break;
				}
				case "PlayAgain":
				{
					// Reloads the scene for the current stage without changing StageNum.
					if (StageCho.StageNum < 10)
					{
						Application.LoadLevel("Game0");
					}
					else if (StageCho.StageNum >= 10 && StageCho.StageNum < 19)
					{
						Application.LoadLevel("Game1");
					}
					else if (StageCho.StageNum >= 19 && StageCho.StageNum < 28)
					{
						Application.LoadLevel("Game2");
					}		
					break;
				}
				
			}
		}
		else if (NowGameState == (uint)AllGameState.STA_Lose)
		{
			switch(ButtonName)
			{
				case "ChoStage1":
				{
					Application.LoadLevel("StageSel");
					break;
				}
				case "YesUseMoney":
				{
					if (nowGoldNum >= buyWinGold)
					{
						nowGoldNum -= buyWinGold;
						SP_CoinNum.Text = nowGoldNum.ToString();
						PlayerPrefs.SetInt("GoldNum", nowGoldNum);
						// Before advancing, the skipped stage's key is set to 4, e.g. GameStarNum5
						// for stage 5.
						PlayerPrefs.SetInt("GameStarNum"+StageCho.StageNum, 4);
						
						if (StageCho.StageNum < 27)
						{
							StageCho.StageNum ++;
							if (StageCho.StageNum < 10)
							{
								Application.LoadLevel("Game0");
							}
							else if (StageCho.StageNum >= 10 && StageCho.StageNum < 19)
							{
								Application.LoadLevel("Game1");
							}
							else if (StageCho.StageNum >= 19 && StageCho.StageNum < 28)
							{
								Application.LoadLevel("Game2");
							}	
						}
						else
						{
							Application.LoadLevel("StageSel");
						}
						
						
					}
					else
					{
						NoMoney.active = true;
					} 
					break;
				}
				case "NoUseMoney":
				{
					UseMoney.active = false;
					break;
				} 
				case "Gold10":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "003", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold110":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "004", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold240":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "005", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold370":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "006", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold500":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "007", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "Gold900":
				{
					CmBillingAndroid.Instance.DoBilling(false, true, "008", string.Empty, "MainScriptObj", "messgae");
					break;
				}
				case "NoNoMoney":
				{
					NoMoney.active = false;
					break;
				} 
				// This only opens the confirmation panel; gold is spent when YesUseMoney is
				// pressed.
				case "BuyWin":
				{
					UseMoney.active = true;
					break;
				} 
				case "PlayAgain1":
				{
					if (StageCho.StageNum < 10)
					{
						Application.LoadLevel("Game0");
					}
					else if (StageCho.StageNum >= 10 && StageCho.StageNum < 19)
					{
						Application.LoadLevel("Game1");
					}
					else if (StageCho.StageNum >= 19 && StageCho.StageNum < 28)
					{
						Application.LoadLevel("Game2");
					}		
					break;
				} 
				
			}
		}
		else if (NowGameState == (uint)AllGameState.STA_Peause)
		{
			// This state is reached only through MenuButton, which froze time; Continue undoes
			// both the freeze and the state change.
			switch(ButtonName)
			{
				case "Continue":
				{
					ThreePanel.active = false;
					Time.timeScale = 1;
					NowGameState = (uint)AllGameState.STA_GamePlay;
					break;
				}
				case "BackMainMenu":
				{
					// timeScale survives the scene change, so it is set back to 1 for the next
					// scene.
					Application.LoadLevel("StageSel");
					Time.timeScale = 1;
					break;
				}
				
			}
		}
	}
	
	//--------Billing系統接收
	private void messgae (string backmsg)
	{
		
		// A reply is split on '|': field 0 names the purchase and field 1 equal to "1" means
		// success. This method's name matches the callback string passed to every DoBilling call
		// in this class.
		string[] bankmsg = backmsg.Split('|');
		
		// The unlock purchase. Success is saved to PlayerPrefs and StageCho so the Update prompt
		// is not raised again; failure loads MainMenu.
		if (bankmsg [0] == "001")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				PlayerPrefs.SetInt("AlreadyBuyGame", 1);
				StageCho.AlreadyBuyGame = 1;
				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				Application.LoadLevel("MainMenu");
				
			}		
			
		}
		
		
		// Codes 003 to 008 add 10, 110, 240, 370, 500 and 900 gold, matching the button names;
		// each saves the total and closes NoMoney, and a failed reply changes nothing.
		if (bankmsg [0] == "003")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				
				nowGoldNum += 10;
				SP_CoinNum.Text = nowGoldNum.ToString();
				PlayerPrefs.SetInt("GoldNum", nowGoldNum);
				NoMoney.active = false;

				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				
				
			}
			
		}
		
		if (bankmsg [0] == "004")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				
				nowGoldNum += 110;
				SP_CoinNum.Text = nowGoldNum.ToString();
				PlayerPrefs.SetInt("GoldNum", nowGoldNum);
				NoMoney.active = false;
				
				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				
				
			}
			
		}
		
		if (bankmsg [0] == "005")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				
				nowGoldNum += 240;
				SP_CoinNum.Text = nowGoldNum.ToString();
				PlayerPrefs.SetInt("GoldNum", nowGoldNum);
				NoMoney.active = false;
				
				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				
				
			}
			
		}
		
		if (bankmsg [0] == "006")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				
				nowGoldNum += 370;
				SP_CoinNum.Text = nowGoldNum.ToString();
				PlayerPrefs.SetInt("GoldNum", nowGoldNum);
				NoMoney.active = false;
				
				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				
				
			}
			
		}
		
		if (bankmsg [0] == "007")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				
				nowGoldNum += 500;
				SP_CoinNum.Text = nowGoldNum.ToString();
				PlayerPrefs.SetInt("GoldNum", nowGoldNum);
				NoMoney.active = false;
				
				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				
				
			}
			
		}
		
		if (bankmsg [0] == "008")
		{
			if (bankmsg [1] == "1")
			{ 
				//$$$$$$$$$$$$$$$成功
				
				
				nowGoldNum += 900;
				SP_CoinNum.Text = nowGoldNum.ToString();
				PlayerPrefs.SetInt("GoldNum", nowGoldNum);
				NoMoney.active = false;
				
				
			} 
			else
			{ 
				//$$$$$$$$$$$$$$$失敗
				
				
				
			}
			
		}
		
		
	}
}
