using UnityEngine;
using System.Collections;

/// <summary>
/// The tile board of the battle: a press removes the pressed tile with every tile of its kind
/// joined to it, refills them at random and plays that kind's move; the enemy answers after it.
/// </summary>
public class GameSystem : MonoBehaviour {
	public static GameSystem Instance;
	public float TileDmg = 10;//一枚の剣の攻撃
	public float SkillGet = 0.1f;//一枚の必殺技ゲージ
	string[] TileName = new string[]{"Tile/Sword", "Tile/Shield", "Tile/Coin", "Tile/Skill"};
	UIButton[] Tiles = new UIButton[25];
	int[] TileKind = new int[25];//0剣1盾2コイン3必殺技
	PcControl Player;
	NpcControl Npc;

	void Awake () {
		Instance = this;
	}

	void Start () {
		Player = GameObject.Find ("Player").GetComponent<PcControl> ();
		Npc = GameObject.Find ("Npc").GetComponent<NpcControl> ();
		for (int i = 0; i < 25; i++) {
			Tiles[i] = GameObject.Find ("Tile_" + (i + 1)).GetComponent<UIButton> ();
			Tiles[i].SetValueChangedDelegate (Tile_Listen);
		}
		CreateTileAgain ();
	}

	public void CreateTileAgain () {
		for (int i = 0; i < 25; i++) {
			SetTile (i);
		}
	}

	void SetTile (int index) {
		TileKind[index] = Random.Range (0, 4);
		Tiles[index].GetComponent<SpriteRenderer> ().sprite = Resources.Load (TileName[TileKind[index]], typeof(Sprite)) as Sprite;
	}

	void Tile_Listen (IUIObject obj) {
		if (GameOver.NowGameState != (uint)GameOver.AllGameState.STA_GamePlay || GameOver.GameisOver != 0)
			return;
		int index = int.Parse (obj.name.Split ('_')[1]) - 1;
		int kind = TileKind[index];
		bool[] joined = new bool[25];
		int n = JoinTile (index, kind, joined);
		for (int i = 0; i < 25; i++) {
			if (joined[i])
				SetTile (i);
		}
		if (kind == 0) {
			PcControl.PlayerDmg = n * TileDmg;
			Player.Attack ();
			Npc.Damage ();
		} else if (kind == 1) {
			GameOver.PlayerDunNum += n;
			GameOver.PlayerDpNum.Text = GameOver.PlayerDunNum.ToString ();
		} else if (kind == 2) {
			GameOver.Instance.setCoinNum (n);
		} else {
			NpcControl.MPPoint += n * SkillGet;
			// A full gauge is spent at once: the player's skill hits for NpcControl.SkillDmg.
			if (NpcControl.MPPoint >= 1) {
				NpcControl.MPPoint = 0;
				NpcControl.addDmg = NpcControl.SkillDmg;
				NpcControl.UseSkill = true;
				Player.Attack ();
				Npc.Damage ();
			}
			GameOver.PlayerMPrect.transform.localScale = new Vector3 (NpcControl.MPPoint, 1, 1);
		}
		StartCoroutine (AttackPlayer (1.0f));
	}

	/// <summary>
	/// Marks the tile at index and every tile of the kind joined to it through up, down, left and
	/// right neighbours on the 5 by 5 board; returns how many it marked.
	/// </summary>
	int JoinTile (int index, int kind, bool[] joined) {
		if (joined[index] || TileKind[index] != kind)
			return 0;
		joined[index] = true;
		int n = 1;
		if (index % 5 > 0)
			n += JoinTile (index - 1, kind, joined);
		if (index % 5 < 4)
			n += JoinTile (index + 1, kind, joined);
		if (index >= 5)
			n += JoinTile (index - 5, kind, joined);
		if (index < 20)
			n += JoinTile (index + 5, kind, joined);
		return n;
	}

	/// <summary>The enemy's turn: after delayTime it attacks and the player takes the hit.</summary>
	public IEnumerator AttackPlayer (float delayTime) {
		yield return new WaitForSeconds (delayTime);
		Npc.Attack ();
		Player.Damage ();
	}
}
