/*
 * Tests the config and sound dialogs, dialog1 and the sliding dialogs, the battle menu's exits,
 * and the scripted tutorial and stage events. `EventObj` builds an event window with the child
 * names the event scripts look up. `Say` walks a script: it waits for each message to be typed out
 * in full, holds a few frames to show it does not move on by itself, then taps. Persistence is
 * checked by reloading the save, and the destination of a path by `Engine.ScenesRequested` after
 * 1.5 s of frames. That list only grows within a test, so later checks include the earlier scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTutorialTests : GameTest
{
	/// <summary>
	/// The press and the release each get their own frame, so a script watching for either sees it
	/// once.
	/// </summary>
	static void Tap() { Input.SetMouseButton(true); Engine.Step(); Input.SetMouseButton(false); Engine.Step(); }


	// An event window as the event prefabs hold it: Window/Text, Cinema, the characters and the views it switches.
	static T EventObj<T>(string name = "Event") where T : Component
	{
		// Every event type shares this layout; the component is added last so its start-up finds
		// all children already in place.
		var root = new GameObject(name);
		foreach (var n in new[] { "Character", "Character2", "Fade", "Icon", "Item", "minichara", "Bg" }) Obj(n, root.transform, typeof(Image));
		Obj("Text", Obj("Window", root.transform, typeof(Image)).transform, typeof(Text));
		Obj("Cinema", root.transform, typeof(Text));
		Obj("NameDialog", root.transform, typeof(InputField));
		return root.AddComponent<T>();
	}
	static Text WindowText(Component ev) => ev.transform.Find("Window/Text").GetComponent<Text>();
	static GameObject Child(Component ev, string n) => ev.transform.Find(n).gameObject;

	// Each message is typed out, stays until a tap, and the tap moves on.
	static void Say(Text t, params string[] messages)
	{
		foreach (var m in messages)
		{
			// Waits up to 1500 frames for the whole message; an empty message matches as soon as
			// the window is empty.
			Assert.True(Engine.RunUntil(() => t.text == m, 1500), "message never shown: " + m + " (shown: " + t.text + ")");
			// Five more frames, then the same text: the message stays until tapped rather than
			// moving on by itself.
			Engine.Run(5);
			Assert.Equal(m, t.text);
			Tap();
		}
	}

	[Fact]
	public void ConfigShowsAndSavesNameCountryAndLanguage()
	{
		// `LangType` 0 shows the japanase toggle on; choosing english later saves 1.
		SaveData.Player().LangType = 0;
		// `SengConfig` writes the name into the save, and `DialogConfig` then shows it in its
		// input field.
		var seng = Obj("Seng", null, typeof(SengConfig)).GetComponent<SengConfig>();
		seng.Name = "Rin"; seng.saveConfig();

		var config = Obj("Config", null, typeof(Image));
		var panel = Obj("Panel", config.transform, typeof(Image));
		// The country flag sits at Country/Image; with no country saved its sprite is named
		// "unknown".
		var flag = Obj("Image", Obj("Country", panel.transform, typeof(Image)).transform, typeof(Image)).GetComponent<Image>();
		var lang = Obj("Language", panel.transform, typeof(ToggleGroup));
		var en = Obj("english", lang.transform, typeof(Toggle)).GetComponent<Toggle>();
		var ja = Obj("japanase", lang.transform, typeof(Toggle)).GetComponent<Toggle>();
		// Sharing one `ToggleGroup` keeps only one language on at a time.
		en.group = ja.group = lang.GetComponent<ToggleGroup>();
		var input = Obj("InputField", panel.transform, typeof(InputField)).GetComponent<InputField>();
		var dc = config.AddComponent<DialogConfig>();
		// `CountryList` instantiates this prefab once per `COUNTRY_TBL` entry; the flag's Text
		// child carries the country name.
		Engine.Prefab("prefab/country_list", () =>
		{
			var b = Obj("country_list", null, typeof(Button), typeof(btnCountryList));
			Obj("Text", Obj("flag", b.transform, typeof(Image)).transform, typeof(Text));
			return b;
		});
		var list = Obj("country", null, typeof(RectTransform), typeof(CountryList));
		Engine.Step();

		Assert.Equal("Rin", input.text);
		Assert.True(ja.isOn); Assert.False(en.isOn);
		Assert.Equal("unknown", flag.sprite.name);
		Assert.Equal(MASTER.COUNTRY_TBL.Length, list.transform.childCount);
		// The Japan button is found by its label, and its flag sprite carries the same name.
		var japan = list.transform.Cast<Transform>().Single(t => t.GetComponentInChildren<Text>().text == "Japan").gameObject;
		Assert.Equal("Japan", japan.transform.GetChild(0).GetComponent<Image>().sprite.name);

		// Choosing a country sets the config's flag sprite and hides the list.
		japan.GetComponent<btnCountryList>().eventBtn(japan);
		Assert.Equal("Japan", flag.sprite.name);
		Assert.False(list.activeSelf);

		// The typed name reaches the config only through `InputFieldName`; `eventOk` then saves
		// everything and hides the dialog.
		input.text = "Ken"; dc.InputFieldName();
		ja.isOn = false; en.isOn = true;
		dc.eventOk();
		Assert.False(config.activeSelf);
		ReloadSave();
		Assert.Equal(("Ken", "Japan", 1), (SaveData.Player().Name, SaveData.Player().Country, SaveData.Player().LangType));
	}

	[Fact]
	public void SoundDialogsSetAndSaveTheVolumesThatTheSoundsUse()
	{
		// The volumes are saved before `SoundMaster` starts, so the background music plays at 0.3
		// from the first frame.
		SaveData.Player().BGM = 0.3f; SaveData.Player().SE = 0.6f; SaveData.Save();
		var bgm = Obj("BGM", null, typeof(AudioSource), typeof(SoundMaster)).GetComponent<AudioSource>();
		// `SoundConfig` is handed its three scrollbars in BGM, SE, VOICE order, the same order
		// `GetComponentsInChildren` returns below.
		Engine.Prefab("prefab/battle/dialog_sound", () =>
		{
			var d = Obj("dialog_sound", null, typeof(Image), typeof(DialogSound));
			var sc = d.AddComponent<SoundConfig>();
			sc.BGM = Obj("BGM", d.transform, typeof(Scrollbar)); sc.SE = Obj("SE", d.transform, typeof(Scrollbar)); sc.VOICE = Obj("VOICE", d.transform, typeof(Scrollbar));
			return d;
		});
		// `GameMenu.playSe` plays through the menu's own `AudioSource` at the saved SE volume;
		// `BtnSound` opens the sound dialog.
		var menu = Obj("Menu", null, typeof(AudioSource), typeof(GameMenu), typeof(BtnSound));
		Engine.Step();
		Assert.Equal(0.3f, bgm.volume); Assert.True(bgm.isPlaying);

		menu.GetComponent<BtnSound>().btnEvent();
		var dialog = Roots("dialog_sound(Clone)").Single();
		Engine.Step();
		var bars = dialog.GetComponentsInChildren<Scrollbar>();
		// The bars open on the saved 0.3 and 0.6; VOICE, which was not set, shows 0.5.
		Assert.Equal(new[] { 0.3f, 0.6f, 0.5f }, bars.Select(b => b.value));
		bars[0].value = 0.8f; bars[1].value = 0.2f;
		// Two frames let the moved BGM bar reach the playing music (0.8); the SE value takes
		// effect on the next sound.
		Engine.Run(2);
		Assert.Equal(0.8f, bgm.volume);
		menu.GetComponent<GameMenu>().playSe();
		Assert.Equal(0.2f, menu.GetComponent<AudioSource>().volume);
		// Closing destroys the battle sound dialog after a frame and saves both volumes.
		dialog.GetComponent<DialogSound>().close();
		Engine.Step();
		Assert.False(dialog);
		ReloadSave();
		Assert.Equal((0.8f, 0.2f), (SaveData.Player().BGM, SaveData.Player().SE));

		// the home's sound dialog closes by hiding itself
		var home = Obj("Sound", null, typeof(Image), typeof(SoundDialog));
		var cfg = home.AddComponent<SoundConfig>();
		cfg.BGM = Obj("BGM", home.transform, typeof(Scrollbar)); cfg.SE = Obj("SE", home.transform, typeof(Scrollbar)); cfg.VOICE = Obj("VOICE", home.transform, typeof(Scrollbar));
		Engine.Step();
		cfg.SE.GetComponent<Scrollbar>().value = 0.9f;
		Engine.Step();
		// The home dialog's `Close` hides it instead of destroying it and still saves the new SE
		// value.
		home.GetComponent<SoundDialog>().Close();
		Assert.False(home.activeSelf);
		ReloadSave();
		Assert.Equal(0.9f, SaveData.Player().SE);
	}

	/// <summary>
	/// Registers a dialog1 prefab whose text sits at Window/Image/Text.
	/// </summary>
	static GameObject Dialog1WithWindow() => Engine.Prefab("prefab/dialog1", () =>
	{
		var d = Obj("dialog1", null, typeof(Dialog1));
		Obj("Text", Obj("Image", Obj("Window", d.transform, typeof(Image)).transform, typeof(Image)).transform, typeof(Text));
		return d;
	});

	[Fact]
	public void Dialog1ShowsItsTextAndLeadsHomeTitleOrToTheStore()
	{
		Dialog1WithWindow();
		var caller = Obj("Caller", null, typeof(GameMenu)).GetComponent<GameMenu>();
		// An error dialog leads to the title when ended; the alert dialog below, told
		// `IsBackHome`, leads home instead.
		caller.setErrorDialog("broken");
		var d = Roots("dialog1(Clone)").Single();
		Assert.Equal("broken", d.GetComponentInChildren<Text>().text);
		d.GetComponent<Dialog1>().EndDialog();
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "title" }, Engine.ScenesRequested);
		Assert.False(d);

		caller = Obj("Caller", null, typeof(GameMenu)).GetComponent<GameMenu>();
		caller.setAlertDialog("offline");
		d = Roots("dialog1(Clone)").Single();
		d.SendMessage("IsBackHome", true);
		d.GetComponent<Dialog1>().linkWeb();
		// `linkWeb` opens a Play store page, which the engine records as an OpenURL log line.
		Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL: https://play.google.com/store/apps/details?id="));
		d.GetComponent<Dialog1>().EndDialog();
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "title", "home" }, Engine.ScenesRequested);
	}

	[Fact]
	public void DialogsSlideInCloseAndLeadToTheirScenes()
	{
		var d = Obj("dialog", null, typeof(Image));
		var window = Obj("Window", d.transform, typeof(Image)).GetComponent<RectTransform>();
		// `DialogBase` moves the window up on its first frame (y between 21 and 320), then slides
		// it back to the starting y of 20 by frame 40; x is never touched.
		window.anchoredPosition = new Vector2(10, 20);
		var db = d.AddComponent<DialogBase>();
		Engine.Step();
		Assert.InRange(window.anchoredPosition.y, 21, 320);
		Engine.Run(40);
		Assert.Equal(10, window.anchoredPosition.x);
		Assert.InRange(window.anchoredPosition.y, 20, 20.01f);
		// `ok` and then `cancel` together still yield a single "scene" request, and the dialog is
		// destroyed.
		db.ok(); db.cancel();
		Engine.RunSeconds(1.5f);
		Assert.False(d);
		Assert.Equal(new[] { "scene" }, Engine.ScenesRequested);

		var e = Obj("error", null, typeof(Image));
		var panel = Obj("Panel", e.transform, typeof(Image)).GetComponent<RectTransform>();
		// `DialogError` slides its Panel's world position down to 0 within 60 frames; `ok` leads
		// to the title.
		var de = e.AddComponent<DialogError>();
		Engine.Step();
		Assert.InRange(panel.position.y, 1, 300);
		Engine.Run(60);
		Assert.InRange(panel.position.y, 0, 0.01f);
		de.ok();
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "scene", "title" }, Engine.ScenesRequested);
	}

	[Fact]
	public void BattleMenuLeavesTheBattleForTheMissionScreen()
	{
		var menu = Obj("Menu", null, typeof(Image), typeof(DialogMissionConfig)).GetComponent<DialogMissionConfig>();
		// Retiring sets `MainState` to `MISSION` and requests home; resetting to `NONE` below
		// shows that `changeGame` sets it again itself.
		menu.eventRetire();
		Engine.RunSeconds(1.5f);
		Assert.Equal(STATE.MISSION, GLOBAL.MainState);
		Assert.Equal(new[] { "home" }, Engine.ScenesRequested);

		GLOBAL.MainState = STATE.NONE;
		Obj("Camera", null, typeof(GameMenu)).GetComponent<GameMenu>().changeGame();
		Engine.RunSeconds(1.5f);
		Assert.Equal(STATE.MISSION, GLOBAL.MainState);
		Assert.Equal(new[] { "home", "home" }, Engine.ScenesRequested);
	}

	[Fact]
	public void OpeningTutorialTypesItsScriptInEnglishAndMovesToTheBattle()
	{
		// `LangType` 1 picks the English script; the gacha_scene prefab is instantiated partway
		// through with its Button hidden.
		SaveData.Player().LangType = 1;
		Engine.Prefab("prefab/gacha_scene", () => { var g = Obj("gacha_scene", null, typeof(Image)); Obj("Button", g.transform, typeof(Button)); return g; });
		var ev = EventObj<TutorialEvent>();
		var cinema = Child(ev, "Cinema").GetComponent<Text>();
		// The script opens on the Cinema text alone, with the message window hidden.
		Engine.Run(20);
		Assert.StartsWith("It was", cinema.text);
		Assert.True(Child(ev, "Cinema").activeSelf); Assert.False(Child(ev, "Window").activeSelf);

		var text = WindowText(ev);
		Assert.True(Engine.RunUntil(() => text.text.Length > 0, 1000));
		// A proper prefix of the first message shows it is typed character by character, not shown
		// whole.
		Assert.True(text.text.Length < "・・・Hu・・・hu".Length && "・・・Hu・・・hu".StartsWith(text.text));
		Assert.False(Child(ev, "Cinema").activeSelf); Assert.True(Child(ev, "Character").activeSelf);
		Say(text, "・・・Hu・・・hu", "Tsu! Oh, fairy! !", "Monster appeared suddenly ...", "You, will do use the Litgraph");
		// The Item view appears after the fourth message.
		Assert.True(Child(ev, "Item").activeSelf);
		Say(text, "I want the power to defeat the monster", "Hurry up!");
		var gacha = Roots("gacha_scene(Clone)").Single();
		Assert.False(gacha.transform.Find("Button").gameObject.activeSelf);
		// The empty message is a blank window that still waits for a tap.
		Say(text, "", "... This is the sealed weapon of power! ! !", "And if so, beat the monsters!");
		Assert.True(Child(ev, "Character2").activeSelf); Assert.False(Child(ev, "Character").activeSelf);
		Assert.Empty(Engine.ScenesRequested);
		Say(text, "!?..Fairy get down!!");
		Engine.RunSeconds(1.5f);
		// The last tap ends the script and requests tuto_scene.
		Assert.Equal(new[] { "tuto_scene" }, Engine.ScenesRequested);
	}

	/// <summary>
	/// `TutorialMain` chooses between the two parts from the saved `TutorialProgress` and shows
	/// `m_login` after the second.
	/// </summary>
	static TutorialMain Main(GameObject part1, GameObject part2, GameObject login)
	{
		var m = Obj("Main", null, typeof(TutorialMain)).GetComponent<TutorialMain>();
		m.m_tutorial1 = part1; m.m_tutorial2 = part2; m.m_login = login;
		return m;
	}

	[Fact]
	public void SecondPartAsksTheNameThenLogsInAndShowsTheLoginBonus()
	{
		var user = NewPlayer();
		// Progress 1 starts part two and hides part one.
		SaveData.Player().LangType = 0; SaveData.Player().TutorialProgress = 1;
		var part1 = Obj("Tutorial1");
		var ev = EventObj<TutorialEventGacha>("Tutorial2");
		var login = Obj("LoginBonus"); login.SetActive(false);
		Main(part1, ev.gameObject, login);
		Engine.Step();
		Assert.False(part1.activeSelf);
		var text = WindowText(ev);
		Say(text, "・・・はぁ・・・はぁ", "もっともっと強くならないと。。。", "妖精さんこれからもチカラを貸して貰えないかな！", "あれ？そういえば名前を聞いてなかったね");
		var name = Child(ev, "NameDialog");
		// After the fourth message the name dialog appears within 50 frames, while the event stays
		// active waiting for it.
		Engine.Run(50);
		Assert.True(name.activeSelf); Assert.True(ev.gameObject.activeSelf);

		name.GetComponent<InputField>().text = "ユウ";
		// `eventWaitUnLock` hands over the name dialog; the name then appears in the next message
		// and is saved.
		ev.eventWaitUnLock(name);
		Say(text, "ユウさん!!", "あなたと一緒なら魔王にだって勝てると思うんだ！", "あんなヤツさっさと倒してこよ！");
		Assert.False(ev.gameObject.activeSelf);
		// Ending part two logs in: the bonus window opens, and the server's name equals the Base64
		// `UTFName` of the saved name.
		Assert.True(Engine.RunUntil(() => login.activeSelf, 500));
		Assert.Equal("ユウ", SaveData.Player().Name);
		Assert.Equal(SaveData.Player().UTFName, user.Name);
		Engine.RunSeconds(1.5f);
		Assert.Empty(Engine.ScenesRequested);
	}

	[Fact]
	public void TutorialEndLeadsHomeOnTheSameDayAndShowsAnErrorWithoutAUser()
	{
		Engine.Prefab("prefab/dialog1", () =>
		{
			var d = Obj("dialog1", null, typeof(Dialog1));
			Obj("Text", Obj("Image", Obj("Window", d.transform, typeof(Image)).transform, typeof(Image)).transform, typeof(Text));
			return d;
		});
		// no uuid: the server refuses, the tutorial tells so and stays
		SaveData.Player().TutorialProgress = 1;
		var part = Obj("Tutorial2");
		Main(Obj("Tutorial1"), part, Obj("LoginBonus"));
		Engine.Step();
		// Hiding the part is what ends it and starts the login; without a UUID the server refuses,
		// and dialog1 shows error_text1.
		part.SetActive(false);
		Assert.True(Engine.RunUntil(() => Roots("dialog1(Clone)").Any(d => d.GetComponentInChildren<Text>().text == MASTER.GET_TEXT_M("error_text1")), 500));

		var user = NewPlayer();
		// A `LastLogin` equal to the server clock is the same day, so there is no bonus and the
		// login window stays hidden.
		user.LastLogin = Server.Clock();
		SaveData.Player().TutorialProgress = 0;
		var part1 = Obj("Tutorial1b");
		var login = Obj("LoginBonus"); login.SetActive(false);
		Main(part1, Obj("Tutorial2b"), login);
		Engine.Step();
		// With progress 0 the part-two object is destroyed rather than merely hidden.
		Assert.False(Roots("Tutorial2b").Any());
		part1.SetActive(false);
		Assert.True(Engine.RunUntil(() => Requested("home"), 500));
		Assert.False(login.activeSelf);
	}

	[Fact]
	public void AtbTutorialExplainsThenHandsOverToTheEnemyAndSavesItsFlag()
	{
		SaveData.Player().LangType = 0;
		var ev = EventObj<TutorialEventAtb>();
		var enemy = Obj("Enemy"); enemy.SetActive(false);
		// `m_enemy` stays inactive until the script's last message hands the battle over to it.
		ev.m_enemy = enemy;
		var text = WindowText(ev);
		Say(text, "あれ？今までとバトル方法が違うみたい・・", "【強敵】と戦うには、このバトルシステムで戦わないとダメみたいね");
		// This message waits for the tap without `Say`'s hold; the Icon view is shown only while
		// it waits.
		Assert.True(Engine.RunUntil(() => text.text == "装備している武器のアイコンをタップしてから", 500));
		Assert.True(Child(ev, "Icon").activeSelf);
		Tap();
		Say(text, "私のアイコンをタップで攻撃できるわ");
		Assert.False(Child(ev, "Icon").activeSelf);
		Say(text, "複数を選択するとより強い攻撃ができるから、うまく使ってね", "ＨＰが０になったら装備が破壊されるから注意して！");
		Assert.False(enemy.activeSelf);
		Say(text, "こいつを倒せれば、いいアイテムが手に入るはず！");
		Engine.Step();
		Assert.False(ev.gameObject.activeSelf); Assert.True(enemy.activeSelf);
		// Reloading from disk proves the "tutorial_atb2" flag was saved, not only set in memory.
		SaveData.Load();
		Assert.True(SaveData.Player().checkEvent("tutorial_atb2"));
	}

	[Fact]
	public void DragonStageEventAdvisesRetireOnlyToALowLevelPlayer()
	{
		SaveData.Player().LangType = 1;
		var ev = EventObj<TutorialEventBattleStage>();
		ev.setStageEvent("stage10");
		var text = WindowText(ev);
		// Both the weak and the strong player hear these five messages; only the ending differs.
		var common = new[] { "Oops!!", "Not a de ... Dragon !!", "And what a bummer Naa ... well to ask",
			"t has a need to defeat the monsters around in shed damage to Dragon", "Dragon be careful because there may be referred to as new monster!" };
		Say(text, common);
		Say(text, "Our forces may not reach the Dragon", "Select 「Retire」 from the top right corner of the button If you do not win likely");
		Engine.Step();
		Assert.False(ev.gameObject.activeSelf);

		// Experience at `LV_EXP_TBL[9]` makes the player strong enough for the single hopeful
		// ending, with no advice to retire.
		SaveData.Player().Exp = MASTER.LV_EXP_TBL[9];
		var strong = EventObj<TutorialEventBattleStage>("Strong");
		strong.setStageEvent("stage10");
		text = WindowText(strong);
		Say(text, common);
		Say(text, "Our forces defeat the Dragon");
		Engine.Step();
		Assert.False(strong.gameObject.activeSelf);
	}

	[Fact]
	public void ShopEventCallsOutThenOpensTheShop()
	{
		SaveData.Player().LangType = 1;
		Engine.Prefab("prefab/shop", () => Obj("shop", null, typeof(Image)));
		var ev = EventObj<TutorialEventShop>();
		ev.setEventData("event_shop");
		var text = WindowText(ev);
		// The first call is shown whole after one frame, then each tap brings it back larger (30,
		// 45, 60).
		Engine.Step();
		Assert.Equal("<size=30>ho!!</size>", text.text);
		Tap();
		Say(text, "<size=45>ho!!</size>", "<size=60>ho!!</size>", "Hey wait Nyah! !", "It great to and defeat the Dragon",
			"It's recession is just useless guy recently", "It seems to me to buy it you guys if the good ones");
		// The shop prefab appears only after the last message, and the event object is destroyed.
		Assert.Empty(Roots("shop(Clone)"));
		Say(text, "Prosperous business!!");
		Engine.Step();
		Assert.False(ev);
		Assert.Single(Roots("shop(Clone)"));
	}

	[Fact]
	public void GateEventLoadedByEventCheckTalksThenCloses()
	{
		SaveData.Player().LangType = 0;
		// `eventCheck` loads prefab/event/ plus `event_file` and starts the script named by
		// `event_key`; Bg starts hidden and is shown before the last question.
		Engine.Prefab("prefab/event/gate", () => { var g = EventObj<StageEvent>("gate"); Child(g, "Bg").SetActive(false); return g.gameObject; });
		var check = Obj("check", null, typeof(eventCheck)).GetComponent<eventCheck>();
		check.event_file = "gate"; check.event_key = "event_gate";
		Engine.Step();
		var ev = Roots("gate(Clone)").Single().GetComponent<StageEvent>();
		Say(WindowText(ev), "～～♪", "ワッ！？　ナンダ？？", "メズラシイ　人間　カ", "オレ？　オレ「スペキーオ」\n", "オマエラ　ナカナカ　強ソウダナ", "オレニ　カテバ　特別ナ装備アゲルゾ");
		Assert.True(Child(ev, "Bg").activeSelf);
		Say(WindowText(ev), "ウデダメシ　スルカ？");
		Engine.Step();
		Assert.False(ev);
	}

	[Fact]
	public void TutorialBattleGivesItsDressAndSavesTheProgressOnceTheEnemiesAreGone()
	{
		// Enemies carry the Enemy tag.
		Engine.Prefab("prefab/monster", () => { var m = Obj("monster", null, typeof(Image)); m.tag = "Enemy"; return m; });
		Engine.Prefab("prefab/dress", () => Obj("dress", null, typeof(Image), typeof(DressButton)));
		Engine.Prefab("prefab/player", () => Obj("player", null, typeof(Image), typeof(CircleCollider2D), typeof(PlayerCharacter)));
		var enemies = Obj("Enemies", null, typeof(RectTransform));
		var canvas = Obj("PlayerCanvas", null, typeof(RectTransform));
		var list = Obj("DressList", null, typeof(RectTransform), typeof(MissionDressListTuto)).GetComponent<MissionDressListTuto>();
		list.m_player_canvas = canvas;
		var main = Obj("Camera", null, typeof(GameMainTuto)).GetComponent<GameMainTuto>();
		main.m_Enemies = enemies;
		// One frame lets `GameMainTuto` place stage1's enemies and `MissionDressListTuto` build
		// the single dress button and its player.
		Engine.Step();
		var chara = canvas.GetComponentInChildren<PlayerCharacter>();
		Assert.Equal((1, 99, 21), (chara.ID, chara.HP, chara.ATK)); // 20 and the weapon's base power 1
		Assert.Empty(SaveData.MDress().MissionDressList);
		Assert.Equal(1, list.transform.childCount);
		// The tutorial battle always plays stage1: its enemy count is placed, and `SelectStage` is
		// set to 1.
		Assert.Equal(MASTER.GET_STAGE_M("stage1").EnemyId.Count, enemies.transform.childCount);
		Assert.Equal(1, GLOBAL.SelectStage);

		Engine.Run(10);
		Assert.Empty(Engine.ScenesRequested);
		// Destroying every enemy ends the battle: the tutorial scene is requested and
		// `TutorialProgress` 1 is saved.
		foreach (Transform e in enemies.transform) UnityEngine.Object.Destroy(e.gameObject);
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "tutorial" }, Engine.ScenesRequested);
		SaveData.Load();
		Assert.Equal(1, SaveData.Player().TutorialProgress);
	}
}
