/*
 * Drives the stage-select screen. It reads saved progress from PlayerPrefs, shows 27 stage buttons
 * split into three difficulty pages of nine, and turns horizontal swipes into page changes. Start
 * wires the buttons to Button_Listen, which filters presses by the current page and passes
 * accepted ones to ButtonUse. ButtonUse's scale animation ends in MenuSta_OPR, which loads a game
 * scene, opens the coin shop or starts a billing request. Billing replies come back as strings to
 * messgae, which updates and saves coins, the full-unlock flag and the purchase flag, while
 * FixedUpdate shows the unlock prompt when the normal or hard page is centered without enough
 * stars.
 */
using UnityEngine;

public class StageCho : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that Start can reach this component's AudioSource through it.
    /// </summary>
    public static StageCho NowInstance;
    public SpriteText SP_CoinNum;//Coin數文字
    public SpriteText SP_StarNum;//Star數文字
    public SpriteText SP_LockStarNum;//Star數文字
    public SpriteText SP_NowLockStarNum;//Star數文字
	public UIButton GameBack;
    public UIButton[] ChoButton;//選關的按紐
    public UIButton[] ChoNum;//選關的星星
    public UIButton[] NoButton;//上鎖選關的按紐
    public UIButton[] NONum;//上鎖選關的問號
    public UIButton StageChoBut1;
    public UIButton UnlockAll;
    public UIButton ADD;
    public UIButton NoBuyGold;
    public UIButton Gold10;
    public UIButton Gold110;
    public UIButton Gold240;
    public UIButton Gold370;
    public UIButton Gold500;
    public UIButton Gold900;
    UIPanel Panel_LeftColor;
    UIPanel Panel_Easy;
    UIPanel Panel_Nomal;
    UIPanel Panel_Hard;
    UIPanel Panel_TmLeft;
    UIPanel Panel_TmRight;
    UIPanel UnlockPanel;
    UIPanel BuyGoldPanel;
    /// <summary>
    /// True from an accepted press until its scale animation finishes. Button_Listen ignores every
    /// press while it is set, so a second tap can't start another action mid-animation.
    /// </summary>
    bool ButtonLock = false;
    bool okDrag = false;
    bool isRoll;
    /// <summary>
    /// Swipe direction set by IsSwipe and read by Roll: true for a leftward drag.
    /// </summary>
    bool LeftRun;
    /// <summary>
    /// Arms the unlock prompt. FixedUpdate shows the panel only while this is true and clears it
    /// when showing. It is set again once neither locked page is centered, so the prompt appears
    /// once per visit to a page.
    /// </summary>
    bool SetLock;
    /// <summary>
    /// Name of the last accepted button, kept across the animation so MenuSta_OPR knows which
    /// action to run.
    /// </summary>
    string ButtonName;
    int GoldNum;
    int DifficultNum = 0;//0簡單1中等2地獄
    /// <summary>
    /// Saved per-stage value: 0 is locked, 1 is open with no stars, and 2 to 4 are open with one to
    /// three stars. This is why star totals subtract one.
    /// </summary>
    int[] StarNum;//每個關卡的星星數
    int AllStarNum;
    /// <summary>
    /// Static, so it is still readable after Application.LoadLevel replaces this scene. It holds
    /// the number parsed from the pressed button's name, 1 to 27.
    /// </summary>
    public static int StageNum;//每個關卡號碼
    /// <summary>
    /// Star totals below which the unlock prompt appears on the normal page (20) and the hard page
    /// (40); set in Start.
    /// </summary>
    int NeedStarNomal;
    int NeedStarHard;
    /// <summary>
    /// True while the coin shop panel is up; swipes are ignored then.
    /// </summary>
    bool InBuyGold;
    /// <summary>
    /// Stays 0 until the full-unlock purchase reports success, then becomes 1 and is saved. While
    /// it is 0, FixedUpdate watches for the locked pages.
    /// </summary>
    public int UnlockStage;//是否已經解開所有關卡
    /// <summary>
    /// Saved flag. While it is 0, stage presses after 300 seconds of Time.time start a purchase
    /// instead of loading the level.
    /// </summary>
    public static int AlreadyBuyGame;
    /// <summary>
    /// Pointer position recorded on press; IsSwipe measures the release against it.
    /// </summary>
    private Vector3 mousePos;
    public Texture2D ChoBut1;
    GameObject[] flashPrefab1;
    /// <summary>
    /// Prefab for one earned star, loaded from Resources in Start.
    /// </summary>
    GameObject UseStar;
    // Use this for initialization
    void Awake()
    {
        NowInstance = this;
    }
    void Start()
    {
        NeedStarNomal = 20;
        NeedStarHard = 40;
        DifficultNum = 0;
        StageNum = 0;
        ButtonLock = false;
        okDrag = false;
        // The inspector arrays are replaced by fresh 27-slot arrays and filled by name lookups
        // below. GameObject.Find only returns active objects, so every panel and button named in
        // Start must exist and be active then, or GetComponent is called on null.
        ChoButton = new UIButton[27];
        ChoNum = new UIButton[27];
        NoButton = new UIButton[27];
        NONum = new UIButton[27];
        StarNum = new int[27];

        //*************BuyGame
        InBuyGold = false;
        //**********************

        Panel_LeftColor = GameObject.Find("LeftColor").GetComponent<UIPanel>();
        Panel_Easy = GameObject.Find("EasyGame").GetComponent<UIPanel>();
        Panel_Nomal = GameObject.Find("NomalGame").GetComponent<UIPanel>();
        Panel_Hard = GameObject.Find("HardGame").GetComponent<UIPanel>();
        Panel_TmLeft = GameObject.Find("LeftTmPanel").GetComponent<UIPanel>();
        Panel_TmRight = GameObject.Find("RightTmPanel").GetComponent<UIPanel>();
        UnlockPanel = GameObject.Find("UnlockPanel").GetComponent<UIPanel>();
        BuyGoldPanel = GameObject.Find("BuyGoldPanel").GetComponent<UIPanel>();
        // The LeftColor panel starts dismissed, while the three difficulty pages and the two side
        // panels are brought in.
        Panel_LeftColor.Dismiss();
        Panel_Easy.BringIn();
        Panel_Nomal.BringIn();
        Panel_Hard.BringIn();
        Panel_TmLeft.BringIn();
        Panel_TmRight.BringIn();

        GameBack = GameObject.Find("BacKTOMenuImg").GetComponent<UIButton>();
        // All the buttons share Button_Listen, which tells them apart by GameObject name. Renaming
        // a scene object changes which branch runs.
        GameBack.SetValueChangedDelegate(Button_Listen);
        UnlockAll = GameObject.Find("UnlockAll").GetComponent<UIButton>();
        UnlockAll.SetValueChangedDelegate(Button_Listen);
        ADD = GameObject.Find("ADD").GetComponent<UIButton>();
        ADD.SetValueChangedDelegate(Button_Listen);
        Gold10 = GameObject.Find("Gold10").GetComponent<UIButton>();
        Gold10.SetValueChangedDelegate(Button_Listen);
        Gold110 = GameObject.Find("Gold110").GetComponent<UIButton>();
        Gold110.SetValueChangedDelegate(Button_Listen);
        Gold240 = GameObject.Find("Gold240").GetComponent<UIButton>();
        Gold240.SetValueChangedDelegate(Button_Listen);
        Gold370 = GameObject.Find("Gold370").GetComponent<UIButton>();
        Gold370.SetValueChangedDelegate(Button_Listen);
        Gold500 = GameObject.Find("Gold500").GetComponent<UIButton>();
        Gold500.SetValueChangedDelegate(Button_Listen);
        Gold900 = GameObject.Find("Gold900").GetComponent<UIButton>();
        Gold900.SetValueChangedDelegate(Button_Listen);
        NoBuyGold = GameObject.Find("NoBuyGold").GetComponent<UIButton>();
        NoBuyGold.SetValueChangedDelegate(Button_Listen);

        for (int i = 0; i < 27; i++)
        {
            // Keys are 1-based: stage index 0 reads GameStarNum1.
            StarNum[i] = PlayerPrefs.GetInt("GameStarNum" + (i + 1), 0);
        }

        UnlockStage = PlayerPrefs.GetInt("UnlockStage", 0);

        for (int i = 0; i < 27; i++)
        {
            ChoButton[i] = GameObject.Find("Stage_" + (i + 1)).GetComponent<UIButton>();
            ChoNum[i] = GameObject.Find("ChoNum_" + (i + 1)).GetComponent<UIButton>();
            NoButton[i] = GameObject.Find("NoStage_" + (i + 1)).GetComponent<UIButton>();
            NONum[i] = GameObject.Find("NoNum_" + (i + 1)).GetComponent<UIButton>();
        }
        for (int i = 0; i < 27; i++)
        {
            StarNum[i] = PlayerPrefs.GetInt("GameStarNum" + (i + 1), 0);
        }
        // Forced in memory only and not saved, so stage 1 is always playable on a fresh save.
        if (StarNum[0] == 0)
            StarNum[0] = 1;

        for (int i = 0; i < 27; i++)
        {
            // Only stages with a nonzero value lose their lock cover and get a listener. Locked
            // stage buttons stay unwired, so pressing them does nothing.
            if (StarNum[i] > 0)//打開這一關
            {
                NoButton[i].active = false;
                NONum[i].active = false;
                ChoButton[i].SetValueChangedDelegate(Button_Listen);
            }
        }
        UseStar = Resources.Load("GameBackGround/UseStar", typeof(GameObject)) as GameObject;
        
        // Draws earned stars under each stage button at y -50, 28 units apart and centered. Value
        // 2 gives one star at x 0, value 3 gives two at -14 and 14, and value 4 gives three at
        // -28, 0 and 28.
        for (int i = 0; i < 27; i++)
        {
            GameObject StarFlash;
            if (StarNum[i] == 2)
            {
                StarFlash = Instantiate(UseStar) as GameObject;
                StarFlash.transform.parent = GameObject.Find("Stage_" + (i + 1)).GetComponent<UIButton>().transform;
                StarFlash.transform.localPosition = new Vector3(0, -50, -10);
            }
            else if (StarNum[i] == 3)
            {
                for (int j = 0; j < 2; j++)
                {
                    StarFlash = Instantiate(UseStar) as GameObject;
                    StarFlash.transform.parent = GameObject.Find("Stage_" + (i + 1)).GetComponent<UIButton>().transform;
                    StarFlash.transform.localPosition = new Vector3(j * 28 + 14 - 28, -50, -10);
                }
            }
            else if (StarNum[i] == 4)
            {
                for (int j = 0; j < 3; j++)
                {
                    StarFlash = Instantiate(UseStar) as GameObject;
                    StarFlash.transform.parent = GameObject.Find("Stage_" + (i + 1)).GetComponent<UIButton>().transform;
                    StarFlash.transform.localPosition = new Vector3(j * 28 - 28, -50, -10);
                }
            }
        }
        // Total earned stars is the sum of value minus one over the opened stages. For example,
        // values 4, 2 and 1 give 3 + 1 + 0 = 4.
        AllStarNum = 0;
        for (int i = 0; i < 27; i++)
        {
            if (StarNum[i] >= 2)
                AllStarNum += (StarNum[i] - 1);
        }
        GoldNum = PlayerPrefs.GetInt("GoldNum", 0);

        SP_CoinNum = GameObject.Find("CoinNum").GetComponent<SpriteText>();
        SP_CoinNum.Text = GoldNum.ToString();

        SP_StarNum = GameObject.Find("StarNum").GetComponent<SpriteText>();
        SP_StarNum.Text = AllStarNum.ToString();

        SP_LockStarNum = GameObject.Find("NeedStar").GetComponent<SpriteText>();
        SP_NowLockStarNum = GameObject.Find("NowHaveStar").GetComponent<SpriteText>();
        SP_NowLockStarNum.Text = AllStarNum.ToString();

        // The unlock prompt starts hidden and unarmed. FixedUpdate arms it the first time it sees
        // neither the normal nor the hard page centered.
        UnlockPanel.active = false;
        UnlockAll.active = true;
        SetLock = false;

        //BuyGame
        AlreadyBuyGame = PlayerPrefs.GetInt("AlreadyBuyGame", 0);

        //Music
        if (TheMainmenu.OnMusic == true)
        {
            // Audio is unmuted only when the main menu's music flag is on; otherwise the
            // AudioSource keeps whatever mute state it already had.
            NowInstance.audio.mute = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //BackMenu
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the back key hands exit over to the billing instance's exit dialog.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CmBillingAndroid.Instance.ExitWithUI();
            }
        }

        // A tap is recorded on press and judged on release, so only the net horizontal movement
        // between the two counts.
        if (Input.GetMouseButtonDown(0))
        {
            okDrag = true;
            mousePos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A swipe made while the coin shop is open is dropped, but the stored position is
            // still reset below.
            if (IsSwipe(Input.mousePosition) && !InBuyGold)
            {
                Roll();
            }

            okDrag = false;
            mousePos = new Vector3(0, 0, 0);
        }
    }
    /// <summary>
    /// Runs only until everything is unlocked. A page counts as current when its panel sits exactly
    /// at local x 0, y 0. On the normal or hard page with too few stars, the prompt shows the
    /// required count once; moving to any other page hides the prompt and re-arms it.
    /// </summary>
    void FixedUpdate()
    {
        if (UnlockStage == 0)
        {
            if (Panel_Nomal.transform.localPosition.x == 0 &&
                 Panel_Nomal.transform.localPosition.y == 0)
            {
                if (SetLock && AllStarNum < NeedStarNomal)
                {
                    SP_LockStarNum.Text = NeedStarNomal.ToString();
                    UnlockPanel.active = true;
                    SetLock = false;
                }
            }
            else if (Panel_Hard.transform.localPosition.x == 0 &&
                 Panel_Hard.transform.localPosition.y == 0)
            {
                if (SetLock && AllStarNum < NeedStarHard)
                {
                    SP_LockStarNum.Text = NeedStarHard.ToString();
                    UnlockPanel.active = true;
                    SetLock = false;
                }
            }
            else
            {
                if (!SetLock)
                    SetLock = true;
                if (UnlockPanel.active)
                    UnlockPanel.active = false;
            }
        }
    }
    /// <summary>
    /// Buttons named in the fixed list go straight to ButtonUse. Other names are split on '_' and
    /// their number becomes StageNum. A Stage button acts only if it belongs to the current page:
    /// page 0 takes 1 to 9, page 1 takes 10 to 18, and page 2 takes 19 to 27. For example,
    /// "Stage_12" is ignored on page 0 but proceeds on page 1.
    /// </summary>
    void Button_Listen(IUIObject obj)
    {
        if (ButtonLock == false)
        {
            ButtonName = obj.name;
            if (ButtonName == "ADD" || ButtonName == "BacKTOMenuImg" || ButtonName == "UnlockAll" || ButtonName == "NoBuyGold" || ButtonName == "Gold10" || ButtonName == "Gold110" || ButtonName == "Gold240" || ButtonName == "Gold370" || ButtonName == "Gold500" || ButtonName == "Gold900")
                ButtonUse(obj.gameObject);
            else
            {
                string[] NameParts = ButtonName.Split(new char[] { '_' });
                // StageNum is written before the page check, so a rejected press still changes it.
                StageNum = int.Parse(NameParts[1]);
                if (NameParts[0] == "Stage")
                {
                    if (DifficultNum == 0)
                    {
                        if (StageNum < 10)
                        {
                            ButtonUse(obj.gameObject);
                        }
                    }
                    else if (DifficultNum == 1)
                    {
                        if (StageNum >= 10 && StageNum < 19)
                        {
                            ButtonUse(obj.gameObject);
                        }
                    }
                    else if (DifficultNum == 2)
                    {
                        if (StageNum >= 19 && StageNum < 28)
                        {
                            ButtonUse(obj.gameObject);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Locks input and plays a 0.4 second scale from 0.8 back to 1; MenuSta_OPR runs when it ends.
    /// </summary>
    void ButtonUse(GameObject ButObj)
    {
        ButtonLock = true;
        AnimateScale.Do(ButObj, EZAnimation.ANIM_MODE.FromTo, new Vector3(0.8f, 0.8f, 1f), new Vector3(1f, 1f, 1f), EZAnimation.backInOut,
                        0.4f, 0f, null, MenuSta_OPR);
    }
    /// <summary>
    /// Unlocks input first, then acts on the name stored by Button_Listen. Billing requests name
    /// MainScriptObj and messgae as the object and method for the reply, and each code string sent
    /// here is one that messgae matches.
    /// </summary>
    void MenuSta_OPR(EZAnimation anmt)
    {
        ButtonLock = false;
        if (ButtonName == "BacKTOMenuImg")
        {
            Application.LoadLevel("MainMenu");
        }
        else if (ButtonName == "UnlockAll")
        {
            CmBillingAndroid.Instance.DoBilling(false, false, "002", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "ADD")
        {
            // Opening the shop sets InBuyGold, which stops swipes until NoBuyGold or a coin
            // purchase reply closes it.
            BuyGoldPanel.BringIn();
            InBuyGold = true;
        }
        else if (ButtonName == "Gold10")
        {
            CmBillingAndroid.Instance.DoBilling(false, true, "003", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "Gold110")
        {
            CmBillingAndroid.Instance.DoBilling(false, true, "004", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "Gold240")
        {
            CmBillingAndroid.Instance.DoBilling(false, true, "005", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "Gold370")
        {
            CmBillingAndroid.Instance.DoBilling(false, true, "006", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "Gold500")
        {
            CmBillingAndroid.Instance.DoBilling(false, true, "007", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "Gold900")
        {
            CmBillingAndroid.Instance.DoBilling(false, true, "008", string.Empty, "MainScriptObj", "messgae");
        }
        else if (ButtonName == "NoBuyGold")
        {
            
            BuyGoldPanel.Dismiss();
            InBuyGold = false;
        }
        else if (AlreadyBuyGame == 0 && Time.time > 300)
        {
            // Reached only by stage buttons. Without the purchase flag, every stage press after
            // 300 seconds since startup starts this purchase instead of loading a level.
            CmBillingAndroid.Instance.DoBilling(true, false, "001", string.Empty, "MainScriptObj", "messgae");
        }
        else
        {
            // Page and range are checked again here. Each page loads one scene, and the stage
            // number reaches it through the static StageNum.
            string[] NameParts = ButtonName.Split(new char[] { '_' });
            if (NameParts[0] == "Stage")
            {
                if (DifficultNum == 0)
                {
                    if (StageNum < 10)
                    {
                        Application.LoadLevel("Game0");
                    }
                }
                else if (DifficultNum == 1)
                {
                    if (StageNum >= 10 && StageNum < 19)
                    {
                        Application.LoadLevel("Game1");
                    }
                }
                else if (DifficultNum == 2)
                {
                    if (StageNum >= 19 && StageNum < 28)
                    {
                        Application.LoadLevel("Game2");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Needs more than 10 pixels of horizontal movement since the press; vertical movement is
    /// ignored. For example, a press at x 100 and a release at x 85 give -15, a left swipe, while a
    /// release at x 105 gives 5, which is not a swipe.
    /// </summary>
    public bool IsSwipe(Vector3 point)
    {
        if ((point.x - mousePos.x) > 10)
        {
            LeftRun = false;
            return true;//向右轉
        }

        if ((point.x - mousePos.x) < -10)
        {
            LeftRun = true;
            return true;//向左轉
        }
        return false;
    }
    /// <summary>
    /// Moves the three difficulty pages together, all with the same transition mode. A left swipe
    /// steps easy, normal, hard, then back to easy; a right swipe goes the other way, so easy goes
    /// to hard.
    /// </summary>
    void Roll()
    {
        if (LeftRun)
        {

            if (DifficultNum == 0)
            {
                DifficultNum = 1;
                Panel_Easy.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
                Panel_Nomal.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
                Panel_Hard.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
            }
            else if (DifficultNum == 1)
            {
                DifficultNum = 2;
                Panel_Easy.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
                Panel_Nomal.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
                Panel_Hard.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
            }
            else if (DifficultNum == 2)
            {
                DifficultNum = 0;
                Panel_Easy.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
                Panel_Nomal.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
                Panel_Hard.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
            }
        }
        else//RightTurn
        {
            if (DifficultNum == 0)
            {
                DifficultNum = 2;
                Panel_Easy.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
                Panel_Nomal.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
                Panel_Hard.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
            }
            else if (DifficultNum == 2)
            {
                DifficultNum = 1;
                Panel_Easy.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
                Panel_Nomal.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
                Panel_Hard.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
            }
            else if (DifficultNum == 1)
            {
                DifficultNum = 0;
                Panel_Easy.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
                Panel_Nomal.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
                Panel_Hard.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
            }
        }
    }
    /// <summary>
    /// Replies arrive as "code|result", and result "1" is treated as success. Code 002 unlocks
    /// every stage, 001 sets the purchase flag, and 003 to 008 add coins.
    /// </summary>
    void messgae(string backmsg)
    {
        //得到回傳字串後進行分割，得到回傳值與參數資訊
        string[] LeacBack = backmsg.Split(new char[] { '|' });

        if (LeacBack[0] == "002")
        {
            if (LeacBack[1] == "1")
            {
                UnlockStage = 1;
                PlayerPrefs.SetInt("UnlockStage", 1);
                UnlockPanel.active = false;
                // Each stage still at 0 is saved as 1 so it stays open on later loads, and its
                // lock cover is hidden and its button wired. Stages that were already open keep
                // their listener from Start.
                for (int i = 0; i < 27; i++)
                {
                    if (StarNum[i] > 0)//打開這一關
                    {
                        NoButton[i].active = false;
                        NONum[i].active = false;
                    }
                    else
                    {
                        NoButton[i].active = false;
                        NONum[i].active = false;
                        PlayerPrefs.SetInt("GameStarNum" + (i + 1), 1);
                        ChoButton[i].SetValueChangedDelegate(Button_Listen);
                    }
                }
                // Reloads the values just saved so StarNum matches PlayerPrefs. Earned-star totals
                // are unchanged, since value 1 adds nothing.
                for (int i = 0; i < 27; i++)
                {
                    StarNum[i] = PlayerPrefs.GetInt("GameStarNum" + (i + 1), 0);
                }
            }
        }
        if (LeacBack[0] == "001")
        {
            if (LeacBack[1] == "1")
            {
                PlayerPrefs.SetInt("AlreadyBuyGame", 1);
                AlreadyBuyGame = 1;
            }
        }
        // Each coin code closes the shop whatever the result, and adds coins only on success. For
        // example, "004|1" turns 50 coins into 160, which are then saved and shown.
        if (LeacBack[0] == "003")
        {
            InBuyGold = false;
            BuyGoldPanel.Dismiss();
            if (LeacBack[1] == "1")
            {
                GoldNum += 10;
                PlayerPrefs.SetInt("GoldNum", GoldNum);
                SP_CoinNum.Text = GoldNum.ToString();
            }
        }

        if (LeacBack[0] == "004")
        {
            InBuyGold = false;
            BuyGoldPanel.Dismiss();
            if (LeacBack[1] == "1")
            {
                GoldNum += 110;
                PlayerPrefs.SetInt("GoldNum", GoldNum);
                SP_CoinNum.Text = GoldNum.ToString();
            }
        }

        if (LeacBack[0] == "005")
        {
            InBuyGold = false;
            BuyGoldPanel.Dismiss();
            if (LeacBack[1] == "1")
            {
                GoldNum += 240;
                PlayerPrefs.SetInt("GoldNum", GoldNum);
                SP_CoinNum.Text = GoldNum.ToString();
            }
        }

        if (LeacBack[0] == "006")
        {
            InBuyGold = false;
            BuyGoldPanel.Dismiss();
            if (LeacBack[1] == "1")
            {
                GoldNum += 370;
                PlayerPrefs.SetInt("GoldNum", GoldNum);
                SP_CoinNum.Text = GoldNum.ToString();
            }
        }
        if (LeacBack[0] == "007")
        {
            InBuyGold = false;
            BuyGoldPanel.Dismiss();
            if (LeacBack[1] == "1")
            {
                GoldNum += 500;
                PlayerPrefs.SetInt("GoldNum", GoldNum);
                SP_CoinNum.Text = GoldNum.ToString();
            }
        }
        if (LeacBack[0] == "008")
        {
            InBuyGold = false;
            BuyGoldPanel.Dismiss();
            if (LeacBack[1] == "1")
            {
                GoldNum += 900;
                PlayerPrefs.SetInt("GoldNum", GoldNum);
                SP_CoinNum.Text = GoldNum.ToString();
            }
        }
    }
}
