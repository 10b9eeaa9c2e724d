/*
 * Opens the stage select map with chosen saved prefs and checks the locks, star marks, counters,
 * difficulty swipes and paid features. Open() writes the prefs, then reloads the scene so that the
 * map reads them. Swipes are mouse down and up positions: a drag of 200 pixels to the left shows
 * the next difficulty and one to the right the previous one, wrapping around, and a 5-pixel drag
 * does nothing. Billing stays unpaid unless a test sets CmBillingAndroid.AnswerPaid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageSelectTests : Play {
	void Open (params string[] prefs) {
		Start ("StageSel");
		Run (prefs.Select (p => "pref " + p).ToArray ());
		// The reload is what makes the map read the prefs just written, and the second lets the
		// map settle.
		Run ("load StageSel", "seconds 1");
	}

	static int Flashes (string stage) {
		// Counts the UseStar clones placed under that stage's object.
		return Engine.objects.Count (o => o.name == "UseStar(Clone)" && o.transform.parent == Obj (stage).transform);
	}

	[Fact]
	public void MapShowsSavedProgress () {
		TheMainmenu.OnMusic = false;
		Open ("GameStarNum2 4", "GameStarNum3 3", "GameStarNum4 2", "GameStarNum5 1", "GoldNum 55");
		// Stage 1 is always open; any other stage opens once its own GameStarNum is set, so stage
		// 5 is open and stage 6 locked.
		Assert.False (Active ("NoStage_1") || Active ("NoNum_1"));
		Assert.False (Active ("NoStage_5"));
		Assert.True (Active ("NoStage_6") && Active ("NoNum_6"));
		// A saved value of n shows n - 1 stars, so 4, 3, 2 and 1 give 3, 2, 1 and 0.
		Assert.Equal (new[] { 0, 3, 2, 1, 0 }, new[] { 1, 2, 3, 4, 5 }.Select (n => Flashes ("Stage_" + n)));
		// The total is 3 + 2 + 1 + 0 = 6.
		Assert.Equal ("6", Text ("StarNum"));
		Assert.Equal ("55", Text ("CoinNum"));
		// Music off mutes the map's audio, and a reload with music on unmutes it.
		Assert.True (Obj ("MainScriptObj").audio.mute);
		TheMainmenu.OnMusic = true;
		Run ("load StageSel", "frames 1");
		Assert.False (Obj ("MainScriptObj").audio.mute);
	}

	[Fact]
	public void SwipesRollTheDifficultiesAndShowWhatUnlocksThem () {
		Open ("GameStarNum1 4");
		// The 5-pixel drag leaves Easy in place.
		Run ("mouse 0 down 500 100", "mouse 0 up 495 100", "seconds 1");
		Assert.Equal (0, Pos ("EasyGame").x);
		Run ("mouse 0 down 500 100", "mouse 0 up 300 100", "seconds 1");
		Assert.Equal (new[] { -800f, 0, 800 }, new[] { Pos ("EasyGame").x, Pos ("NomalGame").x, Pos ("HardGame").x });
		// Normal stays locked behind 20 stars; the saved 4 counts as 3.
		Assert.True (Active ("UnlockPanel"));
		Assert.Equal ("20", Text ("NeedStar"));
		Assert.Equal ("3", Text ("NowHaveStar"));
		Run ("mouse 0 down 500 100", "mouse 0 up 300 100", "seconds 1");
		Assert.Equal (new[] { 800f, -800, 0 }, new[] { Pos ("EasyGame").x, Pos ("NomalGame").x, Pos ("HardGame").x });
		Assert.Equal ("40", Text ("NeedStar"));
		// Two right swipes go from Hard back through Normal to Easy, and the unlock panel hides.
		Run ("mouse 0 down 300 100", "mouse 0 up 500 100", "mouse 0 down 300 100", "mouse 0 up 500 100", "seconds 1");
		Assert.Equal (new[] { 0f, 800, -800 }, new[] { Pos ("EasyGame").x, Pos ("NomalGame").x, Pos ("HardGame").x });
		Assert.False (Active ("UnlockPanel"));
	}

	[Fact]
	public void AnOpenStageOfTheShownDifficultyLoadsItsScene () {
		Open ("GameStarNum2 2", "GameStarNum10 1", "GameStarNum19 1");
		// Stage 3 is locked and stage 10 belongs to a difficulty not shown, so neither click
		// leaves the map.
		Run ("click Stage_3", "click Stage_10", "seconds 1");
		Assert.Equal ("StageSel", Engine.scene);
		// A right swipe from Easy wraps to Hard, and stage 19 loads Game2.
		Run ("mouse 0 down 300 100", "mouse 0 up 500 100", "seconds 1", "click Stage_19", "seconds 1");
		Assert.Equal (("Game2", 19), (Engine.scene, StageCho.StageNum));
		Open ("GameStarNum10 1");
		Run ("mouse 0 down 500 100", "mouse 0 up 300 100", "seconds 1", "click Stage_10", "seconds 1");
		Assert.Equal ("Game1", Engine.scene);
		Open ();
		Run ("click Stage_1", "seconds 1");
		Assert.Equal ("Game0", Engine.scene);
	}

	[Fact]
	public void AfterTheTrialAStageAsksBillingAndStaysUnpaid () {
		Open ();
		// After the 300-second trial, an open stage asks billing and, unpaid, stays on the map.
		Run ("seconds 300", "click Stage_1", "seconds 1");
		Assert.Contains ("billing: request 001, answer 001|2", Log.ToString ());
		Assert.Equal ("StageSel", Engine.scene);
	}

	[Fact]
	public void BackLoadsTheMainMenuAndEscapeQuits () {
		Open ();
		Run ("click BacKTOMenuImg", "seconds 1");
		Assert.Equal ("MainMenu", Engine.scene);
		Open ();
		Run ("key Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void UnlockAllOpensEveryStageOnlyWhenPaid () {
		Open ();
		// Unpaid, the click leaves stage 27 locked.
		Run ("click UnlockAll", "seconds 1");
		Assert.True (Active ("NoStage_27"));
		CmBillingAndroid.AnswerPaid = true;
		Run ("click UnlockAll", "seconds 1");
		Assert.False (Active ("NoStage_27"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockStage", 0));
		// Paid, every stage opens, and both UnlockStage and the last stage's star value are saved
		// as 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("GameStarNum27", 0));
	}

	[Fact]
	public void BuyingGoldAddsOnlyWhenPaidAndClosesThePanel () {
		Open ("GoldNum 5");
		Run ("click ADD", "seconds 1");
		// The buy panel slides to y 0, and swipes made while it is up do not change the
		// difficulty.
		Assert.Equal (0, Pos ("BuyGoldPanel").y);
		Run ("mouse 0 down 500 100", "mouse 0 up 300 100", "seconds 1");
		Assert.Equal (0, Pos ("EasyGame").x);
		Run ("click Gold240", "seconds 1");
		Assert.Contains ("billing: request 005, answer 005|2", Log.ToString ());
		// An unpaid purchase is logged, closes the panel to y -480 and keeps the 5 coins.
		Assert.Equal ((-480f, "5"), (Pos ("BuyGoldPanel").y, Text ("CoinNum")));
		CmBillingAndroid.AnswerPaid = true;
		Run ("click ADD", "seconds 1", "click Gold900", "seconds 1");
		// A paid Gold900 adds 900 to the 5 and closes the panel.
		Assert.Equal ((-480f, "905", 905), (Pos ("BuyGoldPanel").y, Text ("CoinNum"), PlayerPrefs.GetInt ("GoldNum", 0)));
		Run ("click ADD", "seconds 1", "click NoBuyGold", "seconds 1");
		Assert.Equal (-480f, Pos ("BuyGoldPanel").y);
	}
}
