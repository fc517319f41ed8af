/*
 * Drives hand-built game scenes through whole flows: each test registers prefab factories with
 * Engine, builds the scene objects with their fields wired up, advances frames with Engine.Run or
 * RunUntil, then checks both the scene and the server-side GameServer user. Add keeps an object
 * inactive while its fields are set, so the component wakes with them already in place. The ATB,
 * gate and onigiri scenes share ResultPanel, so a battle's end is read as that panel turning
 * active and from the texts in its Dialog children. Items go to the server user through Give,
 * which holds the lock on Server.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ATB battle, the gate battle, onigiri training, game over and the level-up of a result.</summary>
public class OtherBattleTests : GameTest
{
	/// <summary>A scene object whose behaviour T gets its fields set before it wakes, as the scene file would.</summary>
	static T Add<T>(string name, Transform parent, Action<T> set, params Type[] more) where T : Component
	{
		var go = Obj(name, parent, more);
		go.SetActive(false);
		var c = go.AddComponent<T>();
		// set may be null, as ResultPanel passes, and the component then wakes with its default
		// fields.
		set?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Adds n items of that type and id straight to the server-side user, under the lock on Server.
	/// </summary>
	static void Give(GameServer.User u, string type, int id, int n) { lock (Server) GameServer.Game.AddItem(u, type, id, n); }

	/// <summary>The battle result panel (inactive) with its Dialog texts, exp gauge and level-up banner.</summary>
	static MissionResult ResultPanel(out ExpGauge gauge)
	{
		// The banner has a Text child; the level-up tests read "LEVEL UP 4→5" from the child named
		// Text.
		Engine.Prefab("prefab/battle/level_up", () => { var b = Obj("level_up", null, typeof(Image)); Obj("Text", b.transform, typeof(Text)); return b; });
		var r = Obj("Result", null, typeof(Image), typeof(AudioSource));
		var dlg = Obj("Dialog", r.transform, typeof(Image));
		foreach (var n in new[] { "Score", "Money", "ClearText" }) Obj(n, dlg.transform, typeof(Text));
		Obj("gauge", dlg.transform, typeof(Image));
		// The gauge wakes here with no fields set; its Per and Lv texts are assigned afterwards,
		// on the two lines below.
		gauge = Add<ExpGauge>("ExpGauge", dlg.transform, null, typeof(Image));
		gauge.m_exp_per = Obj("Per", dlg.transform, typeof(Text));
		gauge.m_rank = Obj("Lv", dlg.transform, typeof(Text));
		var lv = Add<LevelUp>("LevelUp", r.transform, null, typeof(Image));
		// The LevelUp object is its own list, so banners become its children; the ATB test counts
		// them with childCount.
		lv.list = lv.gameObject;
		lv.gameObject.SetActive(false);
		var mr = r.AddComponent<MissionResult>();
		mr.m_rank = Obj("Rank", dlg.transform, typeof(Text));
		mr.m_levelup = lv.gameObject;
		// The whole panel starts inactive, and every test waits for it to turn active.
		r.SetActive(false);
		return mr;
	}
	/// <summary>
	/// Reads the text of the named Text under Dialog, such as Score or ClearText.
	/// </summary>
	static string Dlg(MissionResult r, string name) => r.transform.Find("Dialog").Find(name).GetComponent<Text>().text;

	// ---- ATB battle ----
	class Atb { public GameMainATB main; public AtbDressList list; public AtbAttackBtn attack; public AtbEnemy enemy; public AtbPlayerMessage msg; public MissionResult result; }

	/// <summary>
	/// The tutorial_atb2 flag is added and saved before any scene object is created, so it is
	/// already in the save when the scene wakes.
	/// </summary>
	static Atb AtbScene()
	{
		SaveData.Player().EventFlg.Add("tutorial_atb2");
		SaveData.Save();
		Engine.Prefab("prefab/atb/dress_button", () =>
		{
			var b = Obj("dress_button", null, typeof(Image), typeof(btnAtbDress));
			Obj("Text", b.transform, typeof(Text));
			Obj("Icon", b.transform, typeof(Image));
			b.GetComponent<btnAtbDress>().m_gauge = Obj("gauge", b.transform, typeof(Image));
			return b;
		});
		Engine.Prefab("prefab/atb/atk_player_2", () => Obj("atk", null, typeof(Image), typeof(AtbAttack)));
		Engine.Prefab("prefab/atb/dmg_text", () => Obj("dmg", null, typeof(Text)));
		Engine.Prefab("prefab/atb/gogo", () => Obj("gogo", null, typeof(Image)));
		// The gauge from ResultPanel is not needed here and is discarded.
		var s = new Atb { result = ResultPanel(out _) };
		var canvas = Obj("Canvas");
		var layer = Obj("AttackLayer", canvas.transform, typeof(Image));
		// Attack effects are given the AttackLayer object under the canvas.
		s.list = Add<AtbDressList>("DressList", canvas.transform, l => l.m_attack = layer);
		var eff = Obj("eff", canvas.transform, typeof(Image), typeof(Animator));
		eff.SetActive(false);
		// The enemy refers to the dress list, the inactive effect and a shadow object, all created
		// before it wakes.
		s.enemy = Add<AtbEnemy>("Enemy", canvas.transform, e => { e.m_dresses = s.list.gameObject; e.m_eff = eff; e.m_shadow = Obj("shadow", canvas.transform, typeof(Image)); }, typeof(Image));
		Add<AtbDamage>("Damage", canvas.transform, d => d.Enemy = s.enemy.gameObject, typeof(Image));
		var msg = Obj("Message", canvas.transform, typeof(Image), typeof(AtbPlayerMessage));
		Obj("Text", msg.transform, typeof(Text));
		s.msg = msg.GetComponent<AtbPlayerMessage>();
		s.attack = Add<AtbAttackBtn>("AttackButton", canvas.transform, a => { a.m_dressList = s.list.gameObject; a.m_text = msg; }, typeof(Image));
		// GameMain is built last, so every object its set refers to already exists when it wakes.
		s.main = Add<GameMainATB>("GameMain", null, g => { g.m_Enemies = s.enemy.gameObject; g.tutorial = Obj("tutorial"); g.m_Result = s.result.gameObject; g.m_Gauge = Obj("Gauge"); }, typeof(AudioSource));
		return s;
	}
	/// <summary>
	/// The buttons come back in hierarchy order; tests that compare by dress sort by id.
	/// </summary>
	static btnAtbDress[] Buttons(Atb s) => s.list.GetComponentsInChildren<btnAtbDress>();
	/// <summary>
	/// For example, Dress(5) looks up "dress5".
	/// </summary>
	static DRESS_MASTER Dress(int id) => MASTER.GET_DRESS_M("dress" + id);
	/// <summary>The damage dealt for a base damage: a bonus of up to a tenth above 20, of 0-3 below.</summary>
	static void AssertHit(int dmg, int dealt) => Assert.InRange(dealt, dmg, dmg > 20 ? dmg + dmg / 10 - 1 : dmg + 3);

	[Fact]
	public void AtbBattle_PartyFromEquipment_AttacksBoss_BossHitsBack_KillEndsWithMissionClear()
	{
		// u is the server-side user; Exp is set on it and on the local save so the two agree.
		var u = NewPlayer();
		u.Exp = 155; SaveData.Player().Exp = 155;   // level 4, five short of level 5
		Give(u, "dress", 1, 1); Give(u, "dress", 5, 1);
		SaveData.Equip().Set(0, 1); SaveData.Equip().Set(1, 5);
		var s = AtbScene();
		// 40 frames for the scene to build the party from the equipped slots.
		Engine.Run(40);
		var b = Buttons(s);
		Assert.Equal(new[] { 1, 5 }, b.Select(x => x.id).OrderBy(i => i));
		Assert.Equal(new[] { Dress(1).Hp, Dress(5).Hp }, b.OrderBy(x => x.id).Select(x => x.hp));   // dress HP from MASTER
		// Each button starts in State 1.
		Assert.All(b, x => Assert.Equal(1, x.State));

		foreach (var x in b) x.Ready();
		s.attack.Attack();
		Engine.Run(60);
		// the power of both, x1.2 for two dresses, dealt once
		AssertHit((int)((Dress(1).Atk + Dress(5).Atk) * 1.2f), 2190 - s.enemy.Hp);

		Engine.Run(130);
		Assert.True(b.Sum(x => x.hp) < Dress(1).Hp + Dress(5).Hp, "the boss hits back after its wait");

		s.enemy.Hp = 1;   // the boss nearly beaten
		// Waits up to 400 frames until every dress's wait is 0, so both can be readied again.
		Assert.True(Engine.RunUntil(() => b.All(x => x.wait == 0), 400));
		foreach (var x in b) x.Ready();
		s.attack.Attack();
		// On failure the message lists the logged exceptions.
		Assert.True(Engine.RunUntil(() => s.result.gameObject.activeSelf, 1500), string.Join("\n", Engine.Log.Where(l => l.StartsWith("Exception"))));
		Assert.Equal(0, s.enemy.Hp);
		Assert.Equal(165, u.Exp);   // the ATB clear sends 1% of the exp, at least 10
		// The score is the exp sent: 1% of 155 is 1, under the floor, so 10 is sent, and 155 + 10
		// = 165 passes the 160 needed for level 5, hence one banner.
		Assert.Equal("10", Dlg(s.result, "Score"));
		Assert.Equal(1, s.result.m_levelup.transform.childCount);   // one banner
		Assert.Equal("LEVEL UP 4→5\n", s.result.m_levelup.GetComponent<LevelUp>().m_text.transform.Find("Text").GetComponent<Text>().text);
		// The clear is recorded as mission 9001 in the local mission list.
		Assert.Contains(SaveData.Mission().MissionList.Cast<MissionData>(), m => m.Id == 9001);
		Assert.Equal(MASTER.GET_CLEAR_M("clear2"), Dlg(s.result, "ClearText"));
	}

	[Fact]
	public void AtbSpecialSkills_MagicPairHeals_SameWeaponPairDoublesDamage()
	{
		NewPlayer();
		// Four slots: two of dress 10, then dresses 1 and 2; none are given to the server user
		// here.
		SaveData.Equip().Set(0, 10); SaveData.Equip().Set(1, 10); SaveData.Equip().Set(2, 1); SaveData.Equip().Set(3, 2);
		var s = AtbScene();
		Engine.Run(40);
		var b = Buttons(s);
		Assert.Equal(4, b.Length);
		var hp = b.Select(x => x.hp).ToArray();

		foreach (var x in b.Where(x => x.id == 10)) x.Ready();
		s.attack.Attack();   // two magic dresses: skill 14, a heal for the whole party
		Assert.Equal(MASTER.TEXT["skill14"], s.msg.GetComponentInChildren<Text>().text);
		for (int i = 0; i < b.Length; i++) Assert.InRange(b[i].hp - hp[i], 1, 4);
		Engine.Run(60);
		// The heal deals no damage, so the boss stays at its starting 2190.
		Assert.Equal(2190, s.enemy.Hp);

		foreach (var x in b.Where(x => x.id != 10)) x.Ready();
		s.attack.Attack();   // two axes: skill 1, double damage
		Assert.Equal(MASTER.TEXT["skill1"], s.msg.GetComponentInChildren<Text>().text);
		Engine.Run(60);
		// The doubling applies after the x1.2, and the bonus range of AssertHit is then taken on
		// the doubled figure.
		AssertHit((int)((Dress(1).Atk + Dress(2).Atk) * 1.2f) * 2, 2190 - s.enemy.Hp);

		Assert.True(Engine.RunUntil(() => b.All(x => x.wait == 0), 400));
		// One of dresses 1 and 2 together with one dress 10.
		foreach (var x in b.Where(x => x.id <= 2).Take(1).Concat(b.Where(x => x.id == 10).Take(1))) x.Ready();
		s.attack.Attack();   // a magic dress with an axe: skill 11, power up for the whole party
		Assert.Equal(MASTER.TEXT["skill11"], s.msg.GetComponentInChildren<Text>().text);
		// All four dresses receive 600, including the two that were not readied.
		Assert.All(b, x => Assert.Equal(600, x.power_up));
	}

	[Fact]
	public void AtbBossSingleAttackFallsOnAnyDress_TheFirstToo()
	{
		NewPlayer();
		SaveData.Equip().Set(0, 1);
		var s = AtbScene();
		Engine.Run(40);
		var b = Buttons(s).Single();
		// 999 HP keeps the only dress alive through every attack.
		b.hp = 999;
		// If only sweeps hit, twenty attacks would cost 20 HP, so losing more means a single
		// attack fell on this dress, which is also the first.
		Engine.Run(160 * 20);
		// twenty attacks: a sweep takes 1 HP, a single attack 3; only single attacks take more than 20
		Assert.True(999 - b.hp > 20, "lost " + (999 - b.hp));
	}

	// ---- Gate battle ----
	// the server's draw of 60 finds the dress at HARD (75%) and not at NORMAL (50%)
	[Theory]
	[InlineData(9997, false)]
	[InlineData(9998, true)]
	public void GateBattle_BossDown_ThreeChestResult_DressFoundAtTheLevelsChance_LastChestLeadsHome(int stage, bool dress)
	{
		var u = NewPlayer();
		// Every server draw returns 60.
		Server.Rng = new FixedDraw(60);
		// Stage 9997 or 9998 chooses the level, NORMAL or HARD, per the theory's data.
		GLOBAL.SelectStage = stage;
		Engine.Prefab("prefab/monster", () =>
		{
			var m = Obj("monster", null, typeof(Image), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(EnemyBase));
			var eb = m.GetComponent<EnemyBase>();
			eb.m_Monster = Obj("Monster", m.transform, typeof(Image));
			eb.m_Gauge = Obj("target", m.transform, typeof(Image));
			return m;
		});
		Engine.Prefab("prefab/battle/dead_enemy", () => Obj("dead_enemy", null, typeof(Image)));
		ResultPrefab();
		Obj("UI");
		var enemies = Obj("Enemies");
		var result = ResultPanel(out _);
		// Three box children, one for each chest.
		var chests = Obj("Tresure", result.transform, typeof(Image), typeof(GateTresure));
		for (int i = 0; i < 3; i++) Obj("box" + i, chests.transform, typeof(Image));
		Add<GameMainGate>("GameMain", null, g => { g.m_Enemies = enemies; g.m_Result = result.gameObject; g.m_Gauge = Obj("Gauge"); }, typeof(AudioSource));
		// Three frames for the boss to spawn into Enemies.
		Engine.Run(3);
		var eb = enemies.GetComponentInChildren<EnemyBase>();
		Assert.True(eb.Boss);
		Assert.Equal(600, eb.HP);   // a low level: the 600 floor
		eb.ApplyDamage(600);   // the player's finishing hit

		Assert.True(Engine.RunUntil(() => result.gameObject.activeSelf, 600), string.Join("\n", Engine.Log.Where(l => l.StartsWith("Exception"))));
		Assert.Equal(600, u.Point);   // the gate's 100 gold
		var gt = chests.GetComponent<GateTresure>();
		Assert.Equal(3, gt.items.Count);

		DialogGachaResult last = null;
		// The chests are opened in order; only the middle one can hold dress10, and only at HARD.
		var found = new[] { "gold0", dress ? "dress10" : "gold0", "gold0" };
		for (int i = 0; i < 3; i++)
		{
			// Chest 0 is opened each time; items is empty after three openings, as checked below.
			gt.btnTresure(0);
			// The latest gacha_result root belongs to the chest just opened.
			last = Roots("gacha_result(Clone)").Last().GetComponent<DialogGachaResult>();
			Assert.Equal(MASTER.GET_DRESS_M(found[i]).Name, last.transform.Find("Panel").Find("Name").GetComponent<Text>().text);
			// Only the third dialog, the last chest, leads home.
			Assert.Equal(i == 2, last.BackHome);
			Engine.Step();
		}
		Assert.Empty(gt.items);
		// Closing the last dialog requests home within 1.5 seconds.
		last.cancel();
		Engine.RunSeconds(1.5f);
		Assert.True(Requested("home"));
		// Reloading reads the save back, so the dress count reflects what the server sent.
		ReloadSave();
		// A missing dress record counts as 0.
		Assert.Equal(dress ? 1 : 0, SaveData.GetDressId(10)?.value ?? 0);
	}

	// ---- Onigiri training ----
	static OnigiriMain OnigiriScene(out MissionResult result, out ExpGauge gauge)
	{
		Engine.Prefab("prefab/player_onigiri", () =>
		{
			var p = Obj("player_onigiri", null, typeof(Image), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(PlayerCharacterOnigiri));
			p.GetComponent<PlayerCharacterOnigiri>().m_Cursor = Obj("cursor", p.transform, typeof(Image));
			return p;
		});
		var icons = Obj("Icons");
		var combo = Obj("Combo", null, typeof(Text));
		var timer = Obj("Timer", null, typeof(Text), typeof(BattleTimer));
		var score = Obj("Score", null, typeof(Text));
		score.GetComponent<Text>().text = "0";
		result = ResultPanel(out gauge);
		var r = result.gameObject;
		// OnigiriMain is built last, so the icons, combo, timer, result and score it refers to
		// already exist when it wakes.
		return Add<OnigiriMain>("OnigiriMain", null, m => { m.m_icons = icons; m.m_combo = combo; m.m_timer = timer; m.m_Result = r; m.m_score = score; }, typeof(AudioSource));
	}

	/// <summary>The field: the hole and the rice-ball generator, with the rice-ball prefabs.</summary>
	static OnigiriGen Field(OnigiriMain main)
	{
		Engine.Prefab("prefab/battle/prefab_onigiri", () =>
		{
			var o = Obj("onigiri", null, typeof(Image), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource), typeof(Onigiri));
			// The Onigiri tag is set on each rice ball the prefab creates.
			o.tag = "Onigiri";
			return o;
		});
		Engine.Prefab("prefab/battle/onigiri_score", () => Obj("onigiri_score", null, typeof(Image)));
		var effect = Obj("effect", null, typeof(Image));
		effect.SetActive(false);
		var hole = Add<HoleFix>("Hole", null, h => { h.m_hole_effect = effect; h.m_ScoreObject = main.m_score; h.m_WallObject = Obj("Wall"); }, typeof(Image));
		var gen = Add<OnigiriGen>("Gen", null, g => g.hole = hole.gameObject);
		// Assigned after the generator exists, since the generator's set needs the hole; the hole
		// already woke without it.
		hole.m_Enemy = gen.gameObject;
		return gen;
	}

	[Fact]
	public void Onigiri_FromMenu_RiceBallsEaten_TimerEndSendsScoreAndShowsResult()
	{
		var u = NewPlayer();
		u.Exp = 100; SaveData.Player().Exp = 100;
		Add<TresureMenu>("Menu", null, null);
		Engine.Step();
		// Starts training from the menu; two seconds are allowed for the onigiri request.
		Roots("Menu").Single().GetComponent<TresureMenu>().connectInitTraning();
		Engine.RunSeconds(2);
		Assert.True(Requested("onigiri"));

		var main = OnigiriScene(out var result, out _);
		var gen = Field(main);
		var hole = gen.hole.GetComponent<HoleFix>();
		Engine.Run(2);
		// After two frames the generator holds nine rice balls.
		Assert.Equal(9, gen.transform.childCount);
		Assert.NotNull(main.m_icons.GetComponentInChildren<PlayerCharacterOnigiri>());

		var big = gen.transform.GetChild(0).gameObject;   // the first rice ball is a 2-point one
		// The trigger message is sent directly instead of waiting for physics to bring the ball
		// into the hole.
		hole.gameObject.SendMessage("OnTriggerEnter2D", big.GetComponent<Collider2D>());
		Assert.Equal(2, hole.m_Score);
		Assert.False(big.GetComponent<CircleCollider2D>().enabled);   // eaten
		Engine.Run(10);
		Assert.Equal("2", main.m_score.GetComponent<Text>().text);

		// A timer of 1 makes the round end almost at once.
		main.m_timer.GetComponent<BattleTimer>().timer = 1;
		Assert.True(Engine.RunUntil(() => result.gameObject.activeSelf, 300), string.Join("\n", Engine.Log.Where(l => l.StartsWith("Exception"))));
		Assert.Equal(101, u.Exp);   // a score under 50 earns the least, 1
		Assert.Equal(2, u.OnigiriBest);
		Assert.Equal("2", Dlg(result, "Score"));
		// A score of 2 shows rank C.
		Assert.Equal("C", result.m_rank.GetComponent<Text>().text);
		Assert.False(result.m_levelup.activeSelf);
	}

	[Fact]
	public void OnigiriNeverSpawnsOnTheHole()
	{
		NewPlayer();
		var gen = Field(OnigiriScene(out _, out _));
		Engine.Run(2);
		// A hundred spawns are checked, one each round.
		for (int k = 0; k < 100; k++)
		{
			Engine.Run(40);   // one new rice ball each 40 frames while fewer than ten lie on the field
			var last = gen.transform.GetChild(gen.transform.childCount - 1);
			var p = ((RectTransform)last).anchoredPosition;
			// The hole's area is x between -60 and 60 with y above 110.
			Assert.False(-60 < p.x && p.x < 60 && p.y > 110, "spawned on the hole at " + p);
			// Destroying the new ball keeps the count under ten, so another one spawns the next
			// round.
			UnityEngine.Object.Destroy(last.gameObject);
		}
	}

	// ---- Level up ----
	[Fact]
	public void LevelUp_ResultPassingALevel_ShowsNewLevel_GaugeFollows()
	{
		var u = NewPlayer();
		u.Exp = 159; SaveData.Player().Exp = 159;   // one short of level 5 (LV_EXP_TBL: 160)
		var main = OnigiriScene(out var result, out var gauge);
		Engine.Step();
		// The score is set to 2 directly, with no rice ball eaten; under 50 it earns 1.
		main.m_score.GetComponent<Text>().text = "2";
		main.m_timer.GetComponent<BattleTimer>().timer = 1;
		Assert.True(Engine.RunUntil(() => result.gameObject.activeSelf, 300));
		// 159 + 1 = 160, exactly level 5's threshold.
		Assert.Equal(160, SaveData.Player().Exp);
		Assert.True(result.m_levelup.activeSelf);
		var banner = result.m_levelup.GetComponent<LevelUp>().m_text;
		Assert.Equal("LEVEL UP 4→5\n", banner.transform.Find("Text").GetComponent<Text>().text);
		// 30 frames for the gauge to update.
		Engine.Run(30);
		Assert.Equal("5", gauge.m_rank.GetComponent<Text>().text);
		// 0% because the exp sits exactly on level 5's threshold.
		Assert.Equal("0%", gauge.m_exp_per.GetComponent<Text>().text);
	}

	// ---- Game over ----
	[Fact]
	public void GameOver_AtbPartyDown_SendsEquippedDressesBroken_ChangeHomeClearsEquipment()
	{
		var u = NewPlayer();
		// Two of dress 1 and one of dress 5 on the server.
		Give(u, "dress", 1, 2); Give(u, "dress", 5, 1);
		SaveData.Equip().Set(0, 1); SaveData.Equip().Set(1, 5);
		Engine.Prefab("prefab/dialog_game_over", () => Obj("dialog_game_over", null, typeof(Image), typeof(GameOver)));
		var s = AtbScene();
		Engine.Run(40);
		// 99 damage to each button brings the whole party down.
		foreach (var x in Buttons(s)) x.Damage(99);   // the whole party falls
		// Waits for the log line with that prefix, written when the server's reply arrives.
		Assert.True(Engine.RunUntil(() => Engine.Log.Any(l => l.StartsWith("通信結果")), 600), string.Join("\n", Engine.Log.Where(l => l.StartsWith("Exception"))));
		var go = Roots("dialog_game_over(Clone)").Single().GetComponent<GameOver>();
		// One of the two dress 1 is lost, and dress 5 is gone.
		Assert.Equal(1, GameServer.Game.Count(u, "dress", 1));
		Assert.Equal(0, GameServer.Game.Count(u, "dress", 5));
		Assert.Single(SaveData.Equip().EquipList);   // the dress still owned stays equipped until home

		// Going home clears the equipment and requests the home scene.
		go.changeHome();
		Engine.RunSeconds(1.5f);
		Assert.Empty(SaveData.Equip().EquipList);
		Assert.True(Requested("home"));
	}
}
