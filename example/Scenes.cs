// The host's part of the scenes (what the Unity scene files hold): for each scene, the objects the
// scripts look up, by name, with their components, parents, positions and inspector fields.
using System;
using UnityEngine;

static class Scenes {
	const float W = 800, H = 480;
	static readonly Vector3 Zero = new Vector3 (0, 0, 0);

	public static void Register () {
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["StageSel"] = StageSel;
		Engine.scenes["Game0"] = Engine.scenes["Game1"] = Engine.scenes["Game2"] = Game;
	}

	static GameObject Make (string name, GameObject parent, params Type[] types) {
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		foreach (Type t in types)
			g.AddComponent (t);
		return g;
	}

	static void Many (Type type, GameObject parent, params string[] names) {
		foreach (string name in names)
			Make (name, parent, type);
	}

	/// <summary>A panel at start, with the targets of BringInForward, BringInBack, DismissForward, DismissBack.</summary>
	static GameObject Panel (string name, Vector3 start, params Vector3[] targets) {
		GameObject g = Make (name, null, typeof(UIPanel));
		g.transform.localPosition = start;
		targets.CopyTo (g.GetComponent<UIPanel> ().targets, 0);
		return g;
	}

	/// <summary>A panel that comes in to (0,0,0) and goes back off screen to start.</summary>
	static GameObject Panel (string name, Vector3 start) {
		return Panel (name, start, Zero, Zero, start, start);
	}

	static void MainMenu () {
		Make ("MainMenu", null, typeof(TheMainmenu), typeof(AudioSource));
		Make ("GameNameImg", null, typeof(UIButton));
		Vector3 off = new Vector3 (W, 0, 0);
		Many (typeof(UIButton), Panel ("GameBut1Panel", off), "ButGameStart");
		Many (typeof(UIButton), Panel ("GameBut2Panel", off), "ButGameSet", "HelpBut");
		Many (typeof(UIButton), Panel ("GameBut3Panel", off), "AboutBut", "QuitGame");
		Many (typeof(UIButton), Panel ("HelpPanel", off), "HelpBack");
		Many (typeof(UIStateToggleBtn), Panel ("SetPanel", off), "Sound", "Music");
		GameObject about = Panel ("AboutPanel", off);
		Many (typeof(UIButton), about, "AboutBack");
		Many (typeof(SpriteText), about, "AboutText");
		Panel ("Blackpanel", off);
	}

	static void StageSel () {
		Make ("MainScriptObj", null, typeof(StageCho), typeof(AudioSource)).audio.mute = true;
		Vector3 left = new Vector3 (-W, 0, 0), right = new Vector3 (W, 0, 0), below = new Vector3 (0, -H, 0);
		Panel ("LeftColor", Zero, Zero, Zero, left, left);
		// The difficulty carousel: Easy, Nomal and Hard each have a target for every mode.
		string[] levels = { "EasyGame", "NomalGame", "HardGame" };
		Vector3[][] carousel = {
			new[] { Zero, right, left, Zero },
			new[] { right, left, Zero, right },
			new[] { left, Zero, right, left },
		};
		for (int d = 0; d < 3; d++) {
			GameObject panel = Panel (levels[d], carousel[d][0] + below, carousel[d]);
			for (int n = d * 9 + 1; n <= d * 9 + 9; n++)
				Many (typeof(UIButton), panel, "Stage_" + n, "ChoNum_" + n, "NoStage_" + n, "NoNum_" + n);
		}
		Panel ("LeftTmPanel", left);
		Panel ("RightTmPanel", right);
		Many (typeof(SpriteText), Panel ("UnlockPanel", Zero), "NeedStar", "NowHaveStar");
		Many (typeof(UIButton), Panel ("BuyGoldPanel", below), "NoBuyGold", "Gold10", "Gold110", "Gold240", "Gold370", "Gold500", "Gold900");
		Many (typeof(UIButton), null, "BacKTOMenuImg", "UnlockAll", "ADD");
		Many (typeof(SpriteText), null, "CoinNum", "StarNum");
	}

	static void Game () {
		Make ("MainScriptObj", null, typeof(GameOver));
		Make ("GameSystem", null, typeof(GameSystem));
		Make ("BackGround", null, typeof(BackGround), typeof(SpriteRenderer));
		Fighter ("Player", typeof(PcControl));
		Fighter ("Npc", typeof(NpcControl));
		GameObject win = Panel ("OnePanel", Zero);
		Many (typeof(UIButton), win, "ChoStage", "NextStage", "PlayAgain", "StarOn_2", "StarOn_3");
		Many (typeof(SpriteText), win, "StageNum2");
		Many (typeof(UIButton), Panel ("TwoPanel", Zero), "ChoStage1", "BuyWin", "PlayAgain1");
		Many (typeof(UIButton), Panel ("ThreePanel", Zero), "Continue", "BackMainMenu");
		Panel ("FourPanel", Zero);
		Many (typeof(UIButton), Panel ("UseMoney", Zero), "YesUseMoney", "NoUseMoney");
		Many (typeof(UIButton), Panel ("NoMoney", Zero), "NoNoMoney", "Gold10", "Gold110", "Gold240", "Gold370", "Gold500", "Gold900");
		Many (typeof(UIButton), null, "MenuButton", "UseSkill", "PlayerHPrect", "PlayerMPrect", "EmyHPrect", "EmyMPrect", "TimeRect2");
		Many (typeof(SpriteText), null, "CoinNum", "StageNum", "PlayerDpNum", "EmyDpNum");
		for (int i = 0; i < 25; i++)
			Make ("Tile_" + (i + 1), null, typeof(UIButton), typeof(SpriteRenderer)).transform.localPosition = new Vector3 (i % 5 * 80, -(i / 5) * 80, 0);
	}

	/// <summary>A fighter with its idle, attack and damage sprites and its effect prefabs.</summary>
	static void Fighter (string name, Type script) {
		GameObject g = Make (name, null, typeof(Animator), typeof(SpriteRenderer));
		Component c = g.AddComponent (script);
		foreach (string part in new[] { "idleSprite", "attackSprite", "damageSprite" })
			script.GetField (part).SetValue (c, Make (name + "_" + part, g, typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ());
		script.GetField ("slashEffect").SetValue (c, Engine.Prefab ("SlashEffect", typeof(AudioSource), typeof(DelayDestroy)));
		script.GetField ("bloodEffect").SetValue (c, Engine.Prefab ("BloodEffect", typeof(AudioSource), typeof(DelayDestroy)));
		script.GetField ("SkillEffect").SetValue (c, Engine.Prefab ("SkillEffect", typeof(AudioSource), typeof(DelayDestroy)));
	}
}
