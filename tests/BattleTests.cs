/*
 * Plays battles through text commands and checks the bars, texts, effect clones and saved prefs
 * they leave behind. Battle() starts in stage select, writes the prefs, then loads the battle
 * scene for the stage. Board() rewrites the game's private tile kinds in place so the next click
 * hits a known layout, and Move() lays a board, clicks a tile and waits out the enemy's reply.
 * Bars are read as localScale.x, and effects are counted by name in Engine.objects. The static
 * fields the scripts keep, such as HP, MP and shield counts, are set directly to reach edge cases
 * quickly.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleTests : Play {
	// No two neighbours share a kind (1 shield, 2 coin) but a sword group of Tile_1, Tile_2 and
	// Tile_7; Tile_13 is a sword too, joined to Tile_7 only across a corner.
	const string Swords = "00121" + "20212" + "12021" + "21212" + "12121";
	/// <summary>
	/// These are tile numbers, not kinds: in Swords, Tile_3 (index 2) is a shield and Tile_4 (index
	/// 3) is a coin, so clicking them plays those moves.
	/// </summary>
	const int Shield = 3, Coin = 4;

	void Battle (int stage, params string[] prefs) {
		StageCho.StageNum = stage;
		// The prefs are written before the battle scene loads so that it reads them at start.
		Start ("StageSel");
		Run (prefs.Select (p => "pref " + p).ToArray ());
		// Nine stages share a scene, and the index is (stage - 1) / 9: stage 12 gives 11 / 9 = 1,
		// so Game1, and stage 27 gives Game2. One frame lets the scene's start-up run before the
		// checks.
		Run ("load Game" + (stage - 1) / 9, "frames 1");
	}

	/// <summary>Lays the board's kinds, 0 sword, 1 shield, 2 coin, 3 skill, row by row.</summary>
	static void Board (string kinds) {
		// TileKind is a private instance field, so it is reached by reflection. The returned array
		// is the game's own, so the writes below change the live board. Tile_n is index n - 1.
		int[] board = (int[])typeof(GameSystem).GetField ("TileKind", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (GameSystem.Instance);
		for (int i = 0; i < 25; i++)
			board[i] = kinds[i] - '0';
	}

	/// <summary>Presses a tile of the laid board, then lets the enemy's turn pass.</summary>
	static void Move (int tile, string kinds = Swords) {
		Board (kinds);
		// The 1.1 seconds let the enemy's reply land before the caller checks the bars.
		Run ("click Tile_" + tile, "seconds 1.1");
	}

	static int Count (string name) {
		// Counts every object of that name still in the scene, such as effect clones.
		return Engine.objects.Count (o => o.name == name);
	}

	[Fact]
	public void BattleStartShowsTheStage () {
		Battle (12, "GoldNum 7");
		Assert.Equal (("Game1", "12", "12", "7"), (Engine.scene, Text ("StageNum"), Text ("StageNum2"), Text ("CoinNum")));
		// At the start both HP bars and the timer bar are full and both MP bars are empty.
		Assert.Equal (new[] { 1f, 0, 1, 0, 1 }, new[] { "PlayerHPrect", "PlayerMPrect", "EmyHPrect", "EmyMPrect", "TimeRect2" }.Select (ScaleX));
		Assert.Equal ("2-1", Obj ("BackGround").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ((98f, 8f), (NpcControl.NpcAllHP, NpcControl.NpcDmg));
		for (int i = 1; i <= 25; i++)
			Assert.Contains (Obj ("Tile_" + i).GetComponent<SpriteRenderer> ().sprite.name, new[] { "Sword", "Shield", "Coin", "Skill" });
	}

	[Fact]
	public void SwordsJoinedUpDownLeftAndRightHitTogether () {
		Battle (10);
		Board (Swords);
		// The attack animation and the enemy bar change within one frame of the click, but the
		// slash effect only shows after half a second.
		Run ("click Tile_2", "frames 1");
		Assert.Equal (52f / 82, ScaleX ("EmyHPrect"));
		Assert.Equal ("Attack", Obj ("Player").GetComponent<Animator> ().state);
		Run ("seconds 0.5");
		Assert.Equal (1, Count ("SlashEffect(Clone)"));
	}

	[Fact]
	public void ShieldCoinAndSkillTilesPlayTheirMoves () {
		Battle (10, "GoldNum 7");
		Board (Swords);
		Run ("click Tile_" + Shield);
		// The board is laid again before each click so that each click hits the same known kinds.
		Board (Swords);
		Run ("click Tile_" + Coin);
		// The shield raises PlayerDpNum from 0 to 1, and the coin adds one to the 7 saved gold.
		Assert.Equal (("1", "8"), (Text ("PlayerDpNum"), Text ("CoinNum")));
		// The top row is all skill tiles; the rest is Swords.
		Board ("33333" + Swords.Substring (5));
		Run ("click Tile_1");
		Assert.Equal (0.5f, ScaleX ("PlayerMPrect"));
		// At MP 0.9, the next skill click fills the bar and fires the skill: the MP bar drops to
		// 0, the enemy bar falls to 32/82, and a SkillEffect clone is there 0.2 s later.
		NpcControl.MPPoint = 0.9f;
		Board ("33333" + Swords.Substring (5));
		Run ("click Tile_1", "seconds 0.2");
		Assert.Equal ((0f, 32f / 82), (ScaleX ("PlayerMPrect"), ScaleX ("EmyHPrect")));
		Assert.Equal (1, Count ("SkillEffect(Clone)"));
	}

	[Fact]
	public void EnemyHitsAfterEachMoveAndItsSkillHitsWhenCharged () {
		// With sound off, the blood effect's audio is checked to be muted.
		TheMainmenu.Onsound = false;
		Battle (1);
		Move (Coin);
		// One coin move draws one enemy hit: player HP goes from 1 to 0.95 and enemy MP from 0 to
		// 0.1.
		Assert.Equal ((0.95f, 0.1f), (ScaleX ("PlayerHPrect"), ScaleX ("EmyMPrect")));
		Assert.Equal ((1, 0), (Count ("BloodEffect(Clone)"), Count ("SkillEffect(Clone)")));
		Assert.True (Obj ("BloodEffect(Clone)").audio.mute);
		PcControl.MPPoint = 0.95f;
		Move (Coin);
		// After this move the enemy MP bar reads 0 and HP 0.9. The charged skill lands 0.7 s
		// later, taking HP to 0.8 and leaving one skill effect.
		Assert.Equal ((0.9f, 0f), (ScaleX ("PlayerHPrect"), ScaleX ("EmyMPrect")));
		Assert.Equal ((2, 0), (Count ("BloodEffect(Clone)"), Count ("SkillEffect(Clone)")));
		Run ("seconds 0.7");
		Assert.Equal (0.8f, ScaleX ("PlayerHPrect"));
		Assert.Equal (1, Count ("SkillEffect(Clone)"));
		Run ("seconds 2.1");
		// Both kinds of effect are gone within another 2.1 s.
		Assert.Equal (0, Count ("BloodEffect(Clone)") + Count ("SkillEffect(Clone)"));
		// Static fields outlive the test, so the switch is set back for later tests.
		TheMainmenu.Onsound = true;
	}

	[Fact]
	public void ShieldsTakeANormalHitOneByOneAndASkillHitByFive () {
		Battle (1);
		Move (Shield);
		// One shield absorbs the enemy's normal hit, so HP stays full and the shield count returns
		// to 0.
		Assert.Equal ((1f, "0"), (ScaleX ("PlayerHPrect"), Text ("PlayerDpNum")));
		// With six shields, the normal hit after the coin move spends one and the skill hit spends
		// the other five, so the count ends at "0" and HP stays full.
		GameOver.PlayerDunNum = 6;
		PcControl.MPPoint = 0.95f;
		Move (Coin);
		Run ("seconds 0.7");
		Assert.Equal ((1f, "0"), (ScaleX ("PlayerHPrect"), Text ("PlayerDpNum")));
	}

	[Fact]
	public void WinRatesTheStageByTheHealthLeft () {
		Battle (1);
		// Four coin moves draw four hits of 5 out of 100, leaving 80 HP and 4 gold.
		for (int i = 0; i < 4; i++)
			Move (Coin);
		Assert.Equal (80f, PcControl.PlayerNowHP);
		Board (Swords);
		Run ("click Tile_1", "seconds 0.9");
		// The win panel is not up 0.9 s after the winning click but is up 0.2 s later.
		Assert.False (Active ("OnePanel"));
		Run ("seconds 0.2");
		Assert.True (Active ("OnePanel") && Active ("StarOn_2") && Active ("StarOn_3"));
		Assert.Equal (0, Time.timeScale);
		// At 80 HP both extra stars show. Stage 1 saves 4, GameStarNum2 becomes 1 so the next
		// stage opens, and GoldNum holds the four coins.
		Assert.Equal ((4, 1, 4), (PlayerPrefs.GetInt ("GameStarNum1", 0), PlayerPrefs.GetInt ("GameStarNum2", 0), PlayerPrefs.GetInt ("GoldNum", 0)));

		// The preset 3 for stage 2 is kept, not lowered to 1.
		Battle (1, "GameStarNum2 3");
		// 50 HP still lights StarOn_2 and saves 3; 49 lights neither extra star and saves 2.
		PcControl.PlayerNowHP = 50;
		Move (1);
		Assert.True (Active ("StarOn_2") && !Active ("StarOn_3"));
		Assert.Equal ((3, 3), (PlayerPrefs.GetInt ("GameStarNum1", 0), PlayerPrefs.GetInt ("GameStarNum2", 0)));

		Battle (1);
		PcControl.PlayerNowHP = 49;
		Move (1);
		Assert.False (Active ("StarOn_2") || Active ("StarOn_3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("GameStarNum1", 0));
	}

	[Fact]
	public void LoseWhenHealthOrTimeRunsOut () {
		Battle (1);
		PcControl.PlayerNowHP = 5;
		Move (Coin);
		Assert.False (Active ("TwoPanel"));
		// With 5 HP the enemy's reply ends the battle, and the lose panel appears a second later,
		// with the coin saved as gold.
		Run ("seconds 1");
		Assert.True (Active ("TwoPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("GoldNum", 0));
		Battle (1);
		// The time limit ends between 99 and 100.1 seconds.
		Run ("seconds 99");
		Assert.False (Active ("TwoPanel"));
		Run ("seconds 1.1");
		Assert.True (Active ("TwoPanel"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheBoardUntilContinue () {
		Battle (1);
		Run ("click MenuButton", "seconds 0.5");
		Assert.True (Active ("ThreePanel"));
		Assert.Equal (0, Time.timeScale);
		// While paused, with timeScale at 0, the coin click counts for nothing.
		Move (Coin);
		Assert.Equal ("0", Text ("CoinNum"));
		Run ("click Continue", "seconds 0.5");
		Assert.False (Active ("ThreePanel"));
		Move (Coin);
		Assert.Equal ("1", Text ("CoinNum"));
		Run ("click MenuButton", "seconds 0.5", "click BackMainMenu", "seconds 0.5");
		Assert.Equal ("StageSel", Engine.scene);
	}

	void Win (int stage, string button) {
		Battle (stage);
		// With the enemy at 1 HP, the sword hit from Tile_1 wins, and 0.1 s lets the win panel
		// come up.
		NpcControl.NpcNowHP = 1;
		Move (1);
		Run ("seconds 0.1", "click " + button, "seconds 0.5");
	}

	[Fact]
	public void WinPanelGoesToTheNextStageAgainOrBack () {
		// Stage 9 is the last one in Game0, so NextStage goes to stage 10 in Game1. From stage 27,
		// NextStage returns to stage select instead.
		Win (9, "NextStage");
		Assert.Equal (("Game1", 10), (Engine.scene, StageCho.StageNum));
		Win (27, "NextStage");
		Assert.Equal ("StageSel", Engine.scene);
		Win (5, "PlayAgain");
		Assert.Equal (("Game0", 5, 1f), (Engine.scene, StageCho.StageNum, ScaleX ("EmyHPrect")));
		Win (5, "ChoStage");
		Assert.Equal ("StageSel", Engine.scene);
	}

	void Lose (int gold) {
		Battle (4, "GoldNum " + gold);
		PcControl.PlayerNowHP = 1;
		// This board puts a skill tile (kind 3) at Tile_3, so Move(Shield) plays a skill rather
		// than a shield; at 1 HP the enemy's reply loses the battle.
		Move (Shield, "00321" + Swords.Substring (5));
		Run ("seconds 1");
	}

	[Fact]
	public void LosePanelBuysTheWinWithGold () {
		// 99 gold brings up NoMoney, while 100 buys the win, leaving 0 gold, saving 4 for stage 4
		// and loading stage 5.
		Lose (99);
		Run ("click BuyWin", "seconds 0.5");
		Assert.True (Active ("UseMoney"));
		Run ("click YesUseMoney", "seconds 0.5");
		Assert.True (Active ("NoMoney"));
		Run ("click NoNoMoney", "seconds 0.5", "click NoUseMoney", "seconds 0.5");
		Assert.False (Active ("NoMoney") || Active ("UseMoney"));
		Lose (100);
		Run ("click BuyWin", "seconds 0.5", "click YesUseMoney", "seconds 0.5");
		Assert.Equal (("Game0", 5), (Engine.scene, StageCho.StageNum));
		Assert.Equal ((0, 4), (PlayerPrefs.GetInt ("GoldNum", -1), PlayerPrefs.GetInt ("GameStarNum4", 0)));
		Lose (0);
		Run ("click PlayAgain1", "seconds 0.5");
		Assert.Equal (("Game0", 4), (Engine.scene, StageCho.StageNum));
		Lose (0);
		Run ("click ChoStage1", "seconds 0.5");
		Assert.Equal ("StageSel", Engine.scene);
	}

	[Fact]
	public void UseSkillBuysANewBoardOrShowsNoMoney () {
		// The all-sword board is replaced and 60 gold drops to 10. The second try, with 10 gold,
		// shows NoMoney and pauses until NoNoMoney.
		Battle (1, "GoldNum 60");
		Board ("0000000000000000000000000");
		Run ("click UseSkill", "seconds 0.5");
		Assert.Contains (Enumerable.Range (1, 25), i => Obj ("Tile_" + i).GetComponent<SpriteRenderer> ().sprite.name != "Sword");
		Assert.Equal (("10", 10), (Text ("CoinNum"), PlayerPrefs.GetInt ("GoldNum", 0)));
		Run ("click UseSkill", "seconds 0.5");
		Assert.True (Active ("NoMoney"));
		Assert.Equal (0, Time.timeScale);
		Run ("click NoNoMoney", "seconds 0.5");
		Assert.False (Active ("NoMoney"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void GoldBoughtInBattleCountsOnlyWhenPaid () {
		Battle (1);
		Run ("click UseSkill", "seconds 0.5", "click Gold370", "seconds 0.5");
		// The billing request and its unpaid answer are logged, NoMoney stays up and the coins are
		// unchanged.
		Assert.Contains ("billing: request 006, answer 006|2", Log.ToString ());
		Assert.True (Active ("NoMoney"));
		Assert.Equal ("0", Text ("CoinNum"));
		// With a paid answer, Gold110 adds 110 and closes NoMoney.
		CmBillingAndroid.AnswerPaid = true;
		Run ("click Gold110", "seconds 0.5");
		Assert.False (Active ("NoMoney"));
		Assert.Equal (("110", 110), (Text ("CoinNum"), PlayerPrefs.GetInt ("GoldNum", 0)));
	}

	[Fact]
	public void TrialEndsTheBattleUnpaidAndEscapeQuits () {
		// After 300 seconds, loading a battle asks billing; unpaid, the scene falls back to
		// MainMenu.
		Start ("StageSel", "seconds 300", "load Game0", "frames 2");
		Assert.Contains ("billing: request 001, answer 001|2", Log.ToString ());
		Assert.Equal ("MainMenu", Engine.scene);
		Battle (1);
		Run ("key Escape");
		Assert.True (Engine.quit);
	}
}
