/*
 * Runs the title menu: Awake finds panels and buttons by name, restores sound and music settings
 * and wires the buttons to two listeners. Each physics step grows and spins the title, then slides
 * in three button panels. A press plays a short scale animation under ButtonLock, and its end
 * callback acts on the saved ButtonName according to MainSta.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheMainmenu : MonoBehaviour {
	public UIButton GameName;
	public float NameSCL;
	UIPanel Panel_Bottom, Panel_Right, Panel_Left;
	UIPanel Help_Panel, Set_Panel, About_Panel, Blackpanel;
	public SpriteText AboutText;
	private string AboutStr = string.Empty;
	public static UIStateToggleBtn Sound, Music;
	bool RuninBut;
	string ButtonName;
	bool ButtonLock;
	bool InSetSta;
	public uint MainSta;
	public uint SubSta;
	enum MenuStaList{
		STA_MainMenu = 0,
		STA_Quit,
		STA_About,
		STA_Help,
		STA_Set,
	}
	//Aboutの文章書く用
	static Dictionary<string, int> aa = new Dictionary<string, int>(){
		{"a",97},
		{"b",98},
	};
	static Dictionary<string, int> ab = new Dictionary<string, int>(){
		{"a",97},
		{"b",98},
	};

	/// <summary>
	/// Set in Awake; Awake and Button_Listen2 reach the menu's AudioSource through it to mute or
	/// unmute the music.
	/// </summary>
	public static TheMainmenu Instance = null;

	void Awake () {
		Instance = this;
		Time.timeScale = 1;
		//先に課金と音楽のチェック
		if(!GetMusic){
			CmBillingAndroid.Instance.InitializeApp();
			usemusic = CmBillingAndroid.Instance.IsMusicEnabled();
		}
		InSetSta = false;
		MainSta = 0;
		ButtonLock = false;
		GameName = GameObject.Find ("GameNameImg").GetComponent<UIButton> ();
		Panel_Bottom = GameObject.Find ("GameBut1Panel").GetComponent<UIPanel> ();
		Panel_Right = GameObject.Find ("GameBut2Panel").GetComponent<UIPanel> ();
		Panel_Left = GameObject.Find ("GameBut3Panel").GetComponent<UIPanel> ();
		Help_Panel = GameObject.Find ("HelpPanel").GetComponent<UIPanel>();
		Set_Panel = GameObject.Find ("SetPanel").GetComponent<UIPanel>();
		About_Panel = GameObject.Find ("AboutPanel").GetComponent<UIPanel>();
		Blackpanel = GameObject.Find ("Blackpanel").GetComponent<UIPanel>();
		Sound = GameObject.Find ("Sound").GetComponent<UIStateToggleBtn>();
		Music = GameObject.Find ("Music").GetComponent<UIStateToggleBtn>();
		AboutText = GameObject.Find ("AboutText").GetComponent<SpriteText>();
		AboutText.Text = AboutStr;
		GameObject.Find ("ButGameStart").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("ButGameSet").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("QuitGame").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("HelpBut").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("AboutBut").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("HelpBack").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("AboutBack").GetComponent<UIButton> ().SetValueChangedDelegate (Button_Listen);
		GameObject.Find ("Sound").GetComponent<UIStateToggleBtn> ().SetValueChangedDelegate (Button_Listen2);
		GameObject.Find ("Music").GetComponent<UIStateToggleBtn> ().SetValueChangedDelegate (Button_Listen2);

		// On that first visit both sound and music start enabled when the query said music is on,
		// and both disabled otherwise.
		if(!GetMusic){
			GetMusic = true;
			if(usemusic){
				Onsound = true;
				OnMusic = true;
			}else{
				Onsound = false;
				OnMusic = false;
			}
		}

		// Toggle state 0 shows on and 1 shows off; the AudioSource is muted exactly when OnMusic
		// is false, which Button_Listen2 relies on when it flips both together.
		if(Onsound){
			Sound.SetToggleState (0, false);
		}else{
			Sound.SetToggleState (1,false);
		}
		if(OnMusic){
			Instance.audio.mute = false;
			Music.SetToggleState (0, false);
		}else{
			Instance.audio.mute = true;
			Music.SetToggleState (1, false);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Escape on Android hands exit to the billing plugin's ExitWithUI instead of quitting
		// directly.
		if(Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown (KeyCode.Escape)) {
				CmBillingAndroid.Instance.ExitWithUI();
			}
		}
	}
	/// <summary>
	/// Grows NameSCL by 0.04 per physics step until it reaches 1; from 0 that takes about 25 steps.
	/// </summary>
	void MatchOPR(){
		if(NameSCL<1)
			NameSCL += 0.04f;
	}

	void FixedUpdate () {
		MatchOPR ();
		// While growing, the title spins 60 degrees per step and scales up; when done it snaps
		// upright at full size, and RuninBut makes the three panels come in only once.
		if (NameSCL < 1) {
			GameName.transform.Rotate (0, 0, 60);
			GameName.transform.localScale = new Vector3 (NameSCL, NameSCL, 0);
		} else {
			if (!RuninBut) {
				GameName.transform.localEulerAngles = new Vector3 (0, 0, 0);
				GameName.transform.localScale = new Vector3 (1, 1, 1);
				//game start用ボタン挿入
				Panel_Bottom.BringIn ();
				Panel_Right.BringIn ();
				Panel_Left.BringIn ();
				RuninBut = true;
			}
		}
		// Checked every step with exact equality; the black panel is brought in by the
		// ButGameStart branch of MainMenuLG.
		if (Blackpanel.transform.localPosition.x == 0) {//bpをchangeしたらelse
			Application.LoadLevel("StageSel");
		}
	}
	public static bool GetMusic = false;
	public static bool usemusic;
	public static int Firusemusic = 0;
	public static int Firusesound = 0;
	/// <summary>
	/// The toggles act at once with no animation or lock; ButtonName is only overwritten while no
	/// press animation is pending, so a pending action still sees its own button.
	/// </summary>
	void Button_Listen2(IUIObject obj){
		if(!ButtonLock) ButtonName = obj.name;
		if(obj.name == "Sound"){
			Onsound = !Onsound;
		}else if(obj.name == "Music"){
			OnMusic = !OnMusic;
			Instance.audio.mute = !Instance.audio.mute;
		}
	}
	public static bool Onsound = true;
	public static bool OnMusic = true;
	/// <summary>
	/// In the main menu state every named button plays the same 0.4 second press animation and sets
	/// ButtonLock; in other states only the back buttons do. MenuSta_OPR runs when the animation
	/// ends.
	/// </summary>
	void Button_Listen(IUIObject obj){
		if(!ButtonLock){
			ButtonName = obj.name;
			if(MainSta == (uint)MenuStaList.STA_MainMenu){
				if(obj.name == "ButGameStart"){
					ButtonLock = true;
					AnimateScale.Do(obj.gameObject,
					                EZAnimation.ANIM_MODE.FromTo,
					                new Vector3(0.8f,0.8f,1),
					                new Vector3(1,1,1),
					                EZAnimation.backInOut,
					                0.4f,
					                0,
					                null,
					                MenuSta_OPR);
				}else if(obj.name == "HelpBut" || obj.name == "AboutBut"){
					ButtonLock = true;
					AnimateScale.Do(obj.gameObject,
					                EZAnimation.ANIM_MODE.FromTo,
					                new Vector3(0.8f,0.8f,1),
					                new Vector3(1,1,1),
					                EZAnimation.backInOut,
					                0.4f,
					                0,
					                null,
					                MenuSta_OPR);
				}else{
					ButtonLock = true;
					AnimateScale.Do(obj.gameObject,
					                EZAnimation.ANIM_MODE.FromTo,
					                new Vector3(0.8f,0.8f,1),
					                new Vector3(1,1,1),
					                EZAnimation.backInOut,
					                0.4f,
					                0,
					                null,
					                MenuSta_OPR);
				}
			}else if(obj.name == "HelpBack" || obj.name == "SetBack" || obj.name == "AboutBack"){
				ButtonLock = true;
				AnimateScale.Do(obj.gameObject,
				                EZAnimation.ANIM_MODE.FromTo,
				                new Vector3(0.8f,0.8f,1),
				                new Vector3(1,1,1),
				                EZAnimation.backInOut,
				                0.4f,
				                0,
				                null,
				                MenuSta_OPR);
			}
		}
	}
	//ボタンの機能実装
	void MenuSta_OPR(EZAnimation anmt){
		ButtonLock = false;
		switch(MainSta){
		case (uint)MenuStaList.STA_MainMenu:{
			MainMenuLG();
			break;
		}
		//Aboutも同じOPRだから
		case (uint)MenuStaList.STA_About:
		case (uint)MenuStaList.STA_Help:
		case (uint)MenuStaList.STA_Set:{
			ManyOption();
			break;
		}
		}
	}
	//main用
	void MainMenuLG(){
		switch (ButtonName) {
		case "HelpBut":{
			Help_Panel.BringIn ();
			MainSta = (uint)MenuStaList.STA_Help;
			break;
		}
		case "AboutBut":{
			About_Panel.BringIn ();
			MainSta = (uint)MenuStaList.STA_About;
			break;
		}
		// MainSta stays at the main menu state here, so only InSetSta records whether the settings
		// panel is open.
		case "ButGameSet":{
			//同じボタンクリックて入退出count
			if (InSetSta) {
				Set_Panel.Dismiss ();
				InSetSta = false;
			} else {
				Set_Panel.BringIn ();
				InSetSta = true;
			}
			break;
		}
		case "ButGameStart":{
			Blackpanel.BringIn();
			break;
		}
		case "QuitGame":{
			CmBillingAndroid.Instance.ExitWithUI();
			break;
		}
		}
	}
	//off Set help About Back
	void ManyOption(){
		// Each back button dismisses its panel and returns MainSta to the main menu state so
		// Button_Listen accepts main menu buttons again.
		switch (ButtonName) {
		case "HelpBack":{
			Help_Panel.Dismiss();
			MainSta = (uint)MenuStaList.STA_MainMenu;
			break;
		}
		case "AboutBack":{
			About_Panel.Dismiss();
			MainSta = (uint)MenuStaList.STA_MainMenu;
			break;
		}
		}
	}
}
