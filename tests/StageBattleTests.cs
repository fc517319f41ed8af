/*
 * Builds the stage battle object by object through `Stage` and the registered prefabs, then plays
 * it. Flicks and clashes are sent as messages, enemies are dropped into the hole, and items, boss
 * AI, enemy rocks and magic are used on the way. Each battle ends in `MissionResult` or the
 * game-over dialog. `Battle` keeps the scene's roots and looks up the current dress and enemies on
 * every access, since both are replaced during play. The asserted numbers (HP, ATK, exp, money,
 * rank) follow the master data with level-3 players, worked out in the inline comments.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stage battle ("scene"): GameMain with its enemies, the player's dresses, the hole,
/// items, the boss AI, enemy attacks on the player and the result.</summary>
public class StageBattleTests : GameTest
{
	/// <summary>
	/// `Player` and `Foes` are queried anew on each use, because a broken dress is replaced and a
	/// reference held from before goes stale.
	/// </summary>
	sealed class Battle
	{
		public GameObject Main, Enemies, UI, Icons, Result;
		public Hole Hole;
		public SelectBattleItem Items;
		public MissionResult Res;
		public PlayerCharacter Player => Icons.GetComponentInChildren<PlayerCharacter>();
		public EnemyBase[] Foes => Enemies.GetComponentsInChildren<EnemyBase>();
		/// <summary>
		/// Inactive children are searched too, since Result stays hidden until the battle ends.
		/// </summary>
		public string Text(string name) => Result.GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
	}

	/// <summary>
	/// Each dress is added on the server and in the save and equipped in argument order, so the
	/// first id is the dress that fights first.
	/// </summary>
	static GameServer.User Player(params int[] dresses)
	{
		var u = NewPlayer();
		u.Exp = 40; SaveData.Player().Exp = 40;   // level 3 stays level 3 through these results
		for (int i = 0; i < dresses.Length; i++)
		{
			GameServer.Game.AddItem(u, "dress", dresses[i], 1);
			SaveData.Item().Add(dresses[i], "dress", 1);
			SaveData.Equip().Set(i, dresses[i]);
		}
		return u;
	}

	static GameObject Img(string name, Transform parent, params Type[] more) => Obj(name, parent, new[] { typeof(Image) }.Concat(more).ToArray());

	/// <summary>
	/// Registers every prefab the battle instantiates, each wiring the child references its
	/// component reads directly.
	/// </summary>
	static void Prefabs()
	{
		Engine.Prefab("prefab/monster", () =>
		{
			var m = Obj("monster", null, typeof(RectTransform), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource), typeof(EnemyBase));
			m.tag = "Enemy";
			var eb = m.GetComponent<EnemyBase>();
			eb.m_Monster = Img("Monster", m.transform);
			eb.m_Gauge = Img("Gauge", m.transform);
			return m;
		});
		Engine.Prefab("prefab/player", () =>
		{
			var p = Img("player", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource), typeof(PlayerCharacter));
			p.tag = "Player";
			p.GetComponent<PlayerCharacter>().m_Cursor = Img("Cursor", p.transform);
			return p;
		});
		Engine.Prefab("prefab/dress", () => { var d = Img("dress", null, typeof(DressButton)); Obj("Text", d.transform, typeof(Text)); return d; });
		Engine.Prefab("prefab/damage", () => { var d = Img("damage", null, typeof(DamageObject)); Obj("Text", d.transform, typeof(Text)); return d; });
		Engine.Prefab("prefab/criticul", () => { var d = Img("criticul", null, typeof(DamageObject)); Obj("Text", d.transform, typeof(Text)); return d; });
		Engine.Prefab("prefab/battle/dead_enemy", () => Img("dead_enemy", null));
		Engine.Prefab("prefab/battle/EnemyMessage", () =>
		{
			var m = Obj("EnemyMessage", null, typeof(RectTransform), typeof(EnemyMessage));
			m.GetComponent<EnemyMessage>().Text = Obj("Text", m.transform, typeof(Text));
			return m;
		});
		Engine.Prefab("prefab/battle/item_use", () => Img("item_use", null, typeof(battleItem)));
		Engine.Prefab("prefab/battle/battle_bomb", () => Img("battle_bomb", null, typeof(Bomb)));
		Engine.Prefab("prefab/battle/item_use_enemy", () => Img("item_use_enemy", null, typeof(battleItemE)));
		Engine.Prefab("prefab/battle/battle_bomb_enemy", () => Img("battle_bomb_enemy", null, typeof(BombE)));
		Engine.Prefab("prefab/battle/item_flag", () => Img("item_flag", null, typeof(CircleCollider2D)));
		Engine.Prefab("prefab/battle/item_magic", () =>
		{
			var m = Obj("item_magic", null, typeof(RectTransform), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Magic));
			Img("Image", m.transform);
			return m;
		});
		Engine.Prefab("prefab/taiha", () =>
		{
			var t = Obj("taiha", null, typeof(RectTransform), typeof(ArmerBreak));
			var ab = t.GetComponent<ArmerBreak>();
			ab.m_logo_obj = Img("Logo", t.transform);
			ab.m_girl_obj = Img("Character", t.transform);
			ab.m_effect = new[] { Img("Effect", t.transform) };
			return t;
		});
		Engine.Prefab("prefab/dialog_game_over", () => Img("dialog_game_over", null));
	}

	/// <summary>The "scene" scene as GameMain and the player's dress list find it.</summary>
	static Battle Stage(int stage, bool items = false)
	{
		// `SelectStage` is set before `GameMain` exists, and all of `GameMain`'s fields are
		// assigned right after it is added, so its start-up sees the full layout.
		Prefabs();
		GLOBAL.SelectStage = stage;
		var b = new Battle();
		b.Enemies = Obj("Enemies", null, typeof(RectTransform));
		b.UI = Obj("UI", null, typeof(RectTransform));
		b.Icons = Obj("Icons", null, typeof(RectTransform));
		Obj("Wall", null, typeof(RectTransform));
		var hole = Img("Hole", null, typeof(CircleCollider2D), typeof(Hole));
		b.Hole = hole.GetComponent<Hole>();
		b.Hole.m_hole_effect = Img("Effect", hole.transform);
		// The hole effect is shown only when an enemy is taken.
		b.Hole.m_hole_effect.SetActive(false);

		var gauge = Obj("BossGauge", b.UI.transform, typeof(RectTransform));
		// The boss gauge and the result start hidden; `GameMain` shows them when a boss appears or
		// the battle ends.
		gauge.SetActive(false);
		var bar = Img("Bar", gauge.transform, typeof(Gauge));
		bar.GetComponent<Gauge>().m_text_obj = Obj("Text", bar.transform, typeof(Text));
		var timer = Obj("Timer", b.UI.transform, typeof(Text), typeof(BattleTimer));

		b.Result = Obj("Result", b.UI.transform, typeof(AudioSource), typeof(MissionResult));
		b.Result.SetActive(false);
		var dialog = Obj("Dialog", b.Result.transform, typeof(RectTransform));
		foreach (var n in new[] { "Money", "Score", "ClearText" }) Obj(n, dialog.transform, typeof(Text));
		Img("gauge", dialog.transform);
		b.Res = b.Result.GetComponent<MissionResult>();
		b.Res.m_rank = Obj("Rank", b.Result.transform, typeof(Text));
		b.Res.m_timer = timer;

		var combo = Img("Combo", b.UI.transform, typeof(BattleCombo));
		Obj("Number", combo.transform, typeof(RawImage));
		if (items)
		{
			b.Items = Obj("Items", b.UI.transform, typeof(RectTransform), typeof(SelectBattleItem)).GetComponent<SelectBattleItem>();
			b.Items.m_button = Img("Button", b.Items.transform);
			Obj("Text", b.Items.m_button.transform, typeof(Text));
		}

		b.Main = Obj("GameMain", null, typeof(AudioSource), typeof(GameMain));
		var gm = b.Main.GetComponent<GameMain>();
		gm.m_Enemies = b.Enemies; gm.m_Hole = hole; gm.m_Gauge = gauge; gm.m_Result = b.Result; gm.m_Timer = timer;

		var list = Obj("List", Obj("DressList", null, typeof(RectTransform)).transform, typeof(RectTransform), typeof(MissionDressList)).GetComponent<MissionDressList>();
		list.main = b.Main; list.m_player_canvas = b.Icons; list.m_combo = combo;
		return b;
	}

	/// <summary>
	/// Clashes are delivered as a collision message instead of waiting for physics, so each call is
	/// exactly one hit.
	/// </summary>
	static void Clash(PlayerCharacter pc, EnemyBase e) => pc.SendMessage("OnCollisionEnter2D", new Collision2D(e.GetComponent<CircleCollider2D>()));
	static void IntoHole(Battle b, EnemyBase e) => b.Hole.SendMessage("OnTriggerEnter2D", e.GetComponent<CircleCollider2D>());
	static bool Ended(Battle b) => Engine.RunUntil(() => b.Result.activeSelf, 1500);
	/// <summary>
	/// Only lines starting with "Exception" count here.
	/// </summary>
	static void NoExceptions() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));

	[Fact]
	public void StageBattleIsPlayedFromTheFlickToTheResult()
	{
		var user = Player(8);
		// Two of item 1 are put aside for the item button to use.
		SaveData.TempItem().Add(1, "item", 2);
		var b = Stage(2, items: true);
		// Forty frames let the enemies spawn and the first dress appear on the field.
		Engine.Run(40);

		// stage2: enemy2 and enemy1 at level 3, HP 20 + 3*20*0.3
		var foes = b.Foes;
		Assert.Equal(2, foes.Length);
		Assert.All(foes, e => Assert.Equal(38, e.HP));
		Assert.Equal(new[] { 5, 3 }, foes.Select(e => e.ATK));

		// a flick upward sends the dress up the field
		var pc = b.Player;
		Assert.Equal(8, pc.ID);
		float y0 = pc.transform.localPosition.y;
		// The mouse is pressed at y 300 and released at y 500, with the tap handler called after
		// each frame so it reads the new position.
		Input.mousePosition = new Vector3(360, 300); Input.SetMouseButton(true); Engine.Step();
		pc.tap_start();
		Input.mousePosition = new Vector3(360, 500); Engine.Step();
		pc.tap_move();
		Input.SetMouseButton(false); Engine.Step();
		pc.tap_end();
		Engine.Run(10);
		Assert.True(pc.transform.localPosition.y > y0 + 100, "the flick moved the dress up");

		// a hit deals the dress's ATK (12 + the starting lance power 1, up to 30% more) and costs the dress 1 HP
		Assert.Equal(13, pc.ATK);
		Clash(pc, foes[0]);
		// The hit removes 13 to 15 HP, and dress 8 drops from 8 HP to 7.
		Assert.InRange(foes[0].HP, 38 - 15, 38 - 13);
		Assert.Equal(7, pc.HP);

		// item1, a 120 bomb, lands at the centre: 30 to the enemy near it, none to the far one
		int far = foes[0].HP;
		b.Items.execItem();
		Engine.Run(100);
		Assert.Equal(8, foes[1].HP);
		Assert.Equal(far, foes[0].HP);

		// one goes into the hole, the other is beaten
		IntoHole(b, foes[1]);
		// Hits of at least 13 each finish the at most 25 HP left within four clashes.
		for (int i = 0; i < 4 && foes[0].HP > 0; i++) Clash(pc, foes[0]);
		Assert.Equal(0, foes[0].HP);
		Assert.True(Ended(b));

		// exp 2*5 and money 2*5, exp doubled for a clear within 15 s; one hole-in saved
		Assert.Equal(60, user.Exp);
		Assert.Equal(510, user.Point);
		Assert.Equal(60, SaveData.Player().Exp);
		Assert.Equal(1, SaveData.Mission().check(2).Hole);
		Assert.Equal("20", b.Text("Score"));
		Assert.Equal("10", b.Text("Money"));
		Assert.Equal("S", b.Res.m_rank.GetComponent<Text>().text);
		// the used bomb is booked as item1, not item0
		Assert.Equal(1, SaveData.TempItem().check(1).value);
		NoExceptions();

		b.Res.backHome();
		Engine.RunSeconds(1.5f);
		Assert.True(Requested("home"));
	}

	[Theory]
	[InlineData(10, 520, 1, "monster(Clone)")]        // default: AIAddMonster calls a monster
	[InlineData(110, 1400, 1, "item_use_enemy(Clone)")] // AIBomb throws a rock
	[InlineData(210, 2340, 1, "item_flag(Clone)")]      // AIBeach plants a flag
	[InlineData(310, 2880, 60, "monster(Clone)")]       // AIAddMonster after a longer wait
	public void BossIsBuiltWithItsGaugeAndItsAiActsAfterItsWait(int stage, int hp, int wait, string spawned)
	{
		Player(1);
		var b = Stage(stage);
		// Two frames are enough for the boss, its gauge and the count-down of its first AI to
		// start.
		Engine.Run(2);   // the boss's first update counts its first AI's wait down
		var boss = Assert.Single(b.Foes);
		Assert.True(boss.Boss);
		Assert.Equal(hp, boss.HP);
		Assert.EndsWith("/" + hp, b.UI.GetComponentInChildren<Gauge>().m_text_obj.GetComponent<Text>().text);

		// Counts every object in the scene with the spawned name, so the wait is measured by
		// exactly one new arrival.
		int Count() => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == spawned);
		int before = Count();
		// `wait` - 1 more frames bring nothing new, and the next frame adds exactly one.
		Engine.Run(wait - 1);
		Assert.Equal(before, Count());
		Engine.Step();
		Assert.Equal(before + 1, Count());
		NoExceptions();
	}

	[Fact]
	public void BossIsShieldedWhileItsCalledMonstersLive()
	{
		Player(1);
		var b = Stage(10);
		Engine.Run(5);
		var boss = b.Foes.Single(e => e.Boss);
		var called = b.Foes.Single(e => !e.Boss);
		Assert.Equal(13, called.HP);   // a level-1 "003": 10 + 1*10*0.3
		// While the called monster lives, damage to the boss is ignored: 520 stays 520.
		boss.ApplyDamage(100);
		Assert.Equal(520, boss.HP);

		called.ApplyDamage(13);
		// 81 frames cover the called monster's fade-out and the boss's next update, after which
		// damage lands again (520 to 420).
		Engine.Run(81);   // the called monster fades out; the boss sees it gone on its next update
		Assert.Single(b.Foes);
		boss.ApplyDamage(100);
		Assert.Equal(420, boss.HP);
		Engine.Run(60);
		// The gauge text shows current HP before the slash, 420 once 60 frames have passed.
		Assert.Equal(420, int.Parse(b.UI.GetComponentInChildren<Gauge>().m_text_obj.GetComponent<Text>().text.Split('/')[0]));
	}

	[Fact]
	public void HoleTakesOnlyAnEnemyThatFitsAndCountsOnlyHoleIns()
	{
		Player(1);
		// enemy2's art is 200 wide: a diameter of 200 against the hole's 120
		Resources.Add("monster/pipo-enemy002", Sprite.Create(new Texture2D(200, 200), new Rect(0, 0, 200, 200), Vector2.zero));
		var b = Stage(2);
		Engine.Run(40);
		var foes = b.Foes;

		IntoHole(b, foes[0]);
		// The enemy that is too large is not taken: after 80 frames both are still there.
		Engine.Run(80);
		Assert.Equal(2, b.Foes.Length);

		// damage shrinks it (38 -> 8 HP) until it fits
		foes[0].ApplyDamage(30);
		// At 8 HP the radius is 40, a diameter of 80, which fits the 120 hole, and the collider is
		// turned off as it is taken.
		Assert.Equal(40f, foes[0].getRadius());
		IntoHole(b, foes[0]);
		Assert.False(foes[0].GetComponent<CircleCollider2D>().enabled);

		// the other is beaten to death: no hole-in, and one dead_enemy though it drifts off the field as it fades
		foes[1].ApplyDamage(38);
		((RectTransform)foes[1].transform).anchoredPosition = new Vector2(0, 700);
		Engine.Run(5);
		Assert.Single(Roots("dead_enemy(Clone)"));
		Assert.True(Ended(b));
		Assert.Equal(1, SaveData.Mission().check(2).Hole);
		NoExceptions();
	}

	[Fact]
	public void TimeRunOutClearsTheExpAndMoneyOfTheResult()
	{
		var user = Player(1);
		var b = Stage(1);
		// 3610 frames run past the time limit: the clear then gives no exp or money (40 and 500
		// stay), a score of 0 and rank C, though the hole-in is still counted.
		Engine.Run(3610);
		IntoHole(b, b.Foes[0]);
		Assert.True(Ended(b));
		Assert.Equal(40, user.Exp);
		Assert.Equal(500, user.Point);
		Assert.Equal("0", b.Text("Score"));
		Assert.Equal("C", b.Res.m_rank.GetComponent<Text>().text);
		Assert.Equal(1, SaveData.Mission().check(1).Hole);
	}

	[Fact]
	public void WithNoItemsTheItemButtonDoesNothing()
	{
		Player(1);
		var b = Stage(1, items: true);
		Engine.Run(3);
		// With nothing set aside, tapping and using the item button creates no bomb.
		b.Items.TapOn();
		b.Items.execItem();
		Engine.Run(3);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Bomb>());
		NoExceptions();
	}

	[Fact]
	public void ResultWithoutItemAndBreakListsShowsScoreAndMoney()
	{
		Player(1);
		var b = Stage(1);
		Engine.Run(3);
		// The result is shown by hand to check `SetResult` alone writes the score (5) and money
		// (12).
		b.Result.SetActive(true);
		b.Res.SetResult(5, 12);
		Assert.Equal("5", b.Text("Score"));
		Assert.Equal("12", b.Text("Money"));
	}

	[Fact]
	public void EnemyRockAndMagicBreakTheDressWhichHandsOverAndIsReportedAtTheClear()
	{
		var user = Player(8, 5);
		var b = Stage(1);
		Engine.Run(40);
		var pc = b.Player;
		var foe = b.Foes[0];

		// the enemy throws a rock; the dress stands where it falls: HP down to 1
		foe.AI.Add(new AIBomb(0, b.Enemies, b.Hole.gameObject));
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<BombE>() != null, 100));
		var rock = UnityEngine.Object.FindObjectOfType<BombE>();
		pc.transform.localPosition = new Vector3(rock.x, rock.y, 0);
		Engine.Run(30);
		Assert.Equal(1, pc.HP);

		// a magic that reaches the dress takes the last HP: the armour-break cut-in plays
		foe.AI.Add(new AIMagic(0, b.Enemies, pc.gameObject));
		Engine.Run(2);
		var magic = b.Enemies.GetComponentInChildren<Magic>();
		Assert.Same(pc.gameObject, magic.Target);
		magic.SendMessage("OnTriggerEnter2D", pc.GetComponent<CircleCollider2D>());
		Assert.Equal(0, pc.HP);
		Assert.True(pc.End);
		var cut = UnityEngine.Object.FindObjectOfType<ArmerBreak>();
		Engine.Step();
		// The cut-in's character grows from under 0.1 to full scale within 40 frames, by which
		// time dress 5 has taken over; the cut-in is gone 2 s later.
		Assert.True(cut.m_girl_obj.transform.localScale.x < 0.1f);
		Engine.Run(40);
		Assert.Equal(1f, cut.m_girl_obj.transform.localScale.x);
		Assert.Equal(5, b.Player.ID);   // the broken dress fades away and the next one takes over; the enemy stays
		Engine.RunSeconds(2);
		Assert.True(cut == null);

		// the battle goes on to its clear, which reports the broken dress
		IntoHole(b, foe);
		Assert.True(Ended(b));
		// The clear reports the broken dress: the server drops dress 8, keeps dress 5, and slot 0
		// is emptied.
		Assert.Equal(0, GameServer.Game.Count(user, "dress", 8));
		Assert.Equal(1, GameServer.Game.Count(user, "dress", 5));
		Assert.Null(SaveData.Equip().GetIndex(0));
		NoExceptions();
	}

	[Fact]
	public void ClashesBreakEachDressInTurnAndTheLastBringsGameOver()
	{
		Player(10, 8);
		var b = Stage(10);
		Engine.Run(40);
		var boss = b.Foes.Single(e => e.Boss);

		var first = b.Player;
		Assert.Equal(10, first.ID);
		// Five clashes break dress 10 and log its id; 40 frames later dress 8 takes over with its
		// full 8 HP.
		for (int i = 0; i < 5; i++) Clash(first, boss);   // dress10 has 5 HP
		Assert.True(first.End);
		Assert.Contains("これが壊れた:10", Engine.Log);
		Engine.Run(40);
		var second = b.Player;
		Assert.Equal(8, second.ID);
		Assert.Equal(8, second.HP);

		// Eight clashes break the last dress: the game-over dialog opens instead of the result.
		for (int i = 0; i < 8; i++) Clash(second, boss);
		Assert.Contains("これが壊れた:8", Engine.Log);
		Engine.Step();
		Assert.Single(Roots("dialog_game_over(Clone)"));
		Assert.False(b.Result.activeSelf);
	}
}
