/*
 * Walks the main menu as a player: waits out the two-second intro, clicks its buttons and reads
 * the panels' x positions, where 0 is on screen and 800 is off to the side. It also checks that
 * the sound and music switches keep their state across a reload and that quitting happens after a
 * delay.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : Play {
	[Fact]
	public void IntroThenStartReachesStageSelect () {
		Start ("MainMenu", "seconds 2");
		// After two seconds the intro has settled: the title is at scale 1 and upright, and the
		// button panels are at x 0.
		Assert.Equal (1, ScaleX ("GameNameImg"));
		Assert.Equal (0, Obj ("GameNameImg").transform.localEulerAngles.z);
		Assert.Equal (0, Pos ("GameBut1Panel").x);
		Assert.Equal (0, Pos ("GameBut3Panel").x);
		Run ("click ButGameStart", "seconds 0.5");
		// The start click loads stage select only after a delay: the scene is unchanged at 0.5 s
		// and switched by 2 s.
		Assert.Equal ("MainMenu", Engine.scene);
		Run ("seconds 1.5");
		Assert.Equal ("StageSel", Engine.scene);
	}

	[Fact]
	public void HelpAnswersOnlyItsBackButton () {
		Start ("MainMenu", "seconds 2", "click HelpBut", "seconds 1");
		Assert.Equal (0, Pos ("HelpPanel").x);
		// While help is open, the settings and about buttons do nothing and their panels stay at x
		// 800.
		Run ("click ButGameSet", "click AboutBut", "seconds 1");
		Assert.Equal (800, Pos ("SetPanel").x);
		Assert.Equal (800, Pos ("AboutPanel").x);
		Run ("click HelpBack", "seconds 1");
		Assert.Equal (800, Pos ("HelpPanel").x);
	}

	[Fact]
	public void AboutOpensAndGoesBack () {
		Start ("MainMenu", "seconds 2", "click AboutBut", "seconds 1");
		Assert.Equal (0, Pos ("AboutPanel").x);
		Assert.Equal ("", Text ("AboutText"));
		Run ("click AboutBack", "seconds 1");
		Assert.Equal (800, Pos ("AboutPanel").x);
	}

	[Fact]
	public void SettingsOpenAndCloseWithOneButton () {
		Start ("MainMenu", "seconds 2", "click ButGameSet", "seconds 1");
		Assert.Equal (0, Pos ("SetPanel").x);
		Run ("click ButGameSet", "seconds 1");
		Assert.Equal (800, Pos ("SetPanel").x);
	}

	[Fact]
	public void SoundAndMusicSwitchesFollowTheBillingSettingThenThePlayer () {
		// With GetMusic false, the menu turns both switches on at start, whatever they were
		// before.
		TheMainmenu.GetMusic = false;
		TheMainmenu.Onsound = TheMainmenu.OnMusic = false;
		Start ("MainMenu", "frames 1");
		Assert.True (TheMainmenu.Onsound && TheMainmenu.OnMusic);
		Assert.False (Obj ("MainMenu").audio.mute);
		Run ("click Sound", "click Music");
		Assert.False (TheMainmenu.Onsound || TheMainmenu.OnMusic);
		Assert.True (Obj ("MainMenu").audio.mute);
		// After a reload the toggles show state 1 and the audio stays muted.
		Run ("load MainMenu");
		Assert.Equal (1, Obj ("Sound").GetComponent<UIStateToggleBtn> ().state);
		Assert.Equal (1, Obj ("Music").GetComponent<UIStateToggleBtn> ().state);
		Assert.True (Obj ("MainMenu").audio.mute);
		TheMainmenu.Onsound = TheMainmenu.OnMusic = true;
	}

	[Fact]
	public void QuitButtonAndEscapeQuit () {
		Start ("MainMenu", "seconds 2", "click QuitGame", "frames 20");
		// The quit takes effect between 20 and 30 frames after the click.
		Assert.False (Engine.quit);
		Run ("frames 10");
		Assert.True (Engine.quit);
		Start ("MainMenu", "key Escape");
		Assert.True (Engine.quit);
	}
}
