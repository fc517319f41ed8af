/*
 * Builds pieces of the home scene from bare objects, named and nested as the scripts look them up.
 * It drives them through their public methods, synthetic drags, mouse taps and engine frames, then
 * checks which screen shows, what the header and dress plates display, what is saved and which
 * scenes are asked for. Main, Plate, EquipScreen and StageDialog assemble the shared layouts, and
 * Drag and Tap feed input. A prefab a script instantiates is registered with Engine.Prefab before
 * that script runs, and a step follows object creation so start-up code has run before anything is
 * asserted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The home scene's screens, the equipment screen and mission select.
public class HomeScreenTests : GameTest
{
	/// <summary>
	/// Children of the Main object, one per screen; Shown reports the active ones in this order, so
	/// a test expecting a single screen compares against a one-element array.
	/// </summary>
	static readonly string[] Screens = { "Home", "Mission", "Gacha", "Shop", "Ranking", "Equip", "Tresure", "Training" };
	/// <summary>
	/// Text children of a dress plate; PlateTexts reads them in this order, so every expected plate
	/// array follows it.
	/// </summary>
	static readonly string[] Parts = { "Name", "Atk", "Hp", "Speed", "Skill" };

	// MainScene as the home scene holds it: a child per screen, the header plate, the widgets
	static MainScene Main(GameObject dressList = null)
	{
		var go = new GameObject("Main");
		// Kept inactive while its fields are set: Unity runs Awake and OnEnable of components on
		// an inactive object only when it becomes active, so MainScene starts with every widget
		// assigned.
		go.SetActive(false);
		foreach (var n in Screens) Obj(n, go.transform);
		go.AddComponent<AudioSource>();
		var ms = go.AddComponent<MainScene>();
		// The dress list is a plain object unless EquipScreen passes its real ItemList, which
		// changeEquip must then show.
		ms.m_dressList = dressList ?? Obj("EquipList"); ms.m_footer = Obj("Footer"); ms.m_state_plate = Obj("Plate", null, typeof(Image));
		ms.m_mission_icons = Obj("Icons"); ms.m_mission_chara = Obj("Chara"); ms.m_mission_select = Obj("Select");
		go.SetActive(true);
		return ms;
	}

	static GameObject Plate(Transform parent)
	{
		// The Image makes Obj add a RectTransform, which Pos needs for its cast.
		var p = Obj("plate", parent, typeof(Image), typeof(EquipDress));
		foreach (var n in Parts) Obj(n, p.transform, typeof(Text));
		Obj("icon", Obj("per", p.transform, typeof(Text)).transform, typeof(Image));
		return p;
	}

	static string Txt(GameObject go, string path) => go.transform.Find(path).GetComponent<Text>().text;
	static string[] PlateTexts(GameObject p) => Parts.Select(n => Txt(p, n)).ToArray();
	static IEnumerable<string> Shown(MainScene ms) => Screens.Where(n => ms.transform.Find(n).gameObject.activeSelf);
	/// <summary>
	/// Keeps what follows the last slash: a sprite named ui/header_gacha gives header_gacha, and a
	/// name without a slash stays whole because LastIndexOf returns -1, making the start index 0.
	/// </summary>
	static string Art(Sprite s) => s.name.Substring(s.name.LastIndexOf('/') + 1);
	/// <summary>
	/// The cast holds only for objects that Obj gave a UI component, since only those get a
	/// RectTransform.
	/// </summary>
	static Vector2 Pos(GameObject go) => ((RectTransform)go.transform).anchoredPosition;

	static void Drag(MissionMain m, float x, float fromY, float toY, int moves = 1)
	{
		// Only the begin and end events carry a position; the OnDrag events have none, so moves
		// sets only how many drag events arrive in between.
		m.OnBeginDrag(new PointerEventData(null) { position = new Vector2(x, fromY) });
		for (int i = 0; i < moves; i++) m.OnDrag(new PointerEventData(null));
		m.OnEndDrag(new PointerEventData(null) { position = new Vector2(x, toY) });
	}

	static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		// The button is held for one frame and released in the next, which is one tap.
		Input.SetMouseButton(true); Engine.Step();
		Input.SetMouseButton(false); Engine.Step();
	}



	[Fact]
	public void MainSceneShowsTheChosenScreenAloneWithItsPlate()
	{
		// This volume is asserted later on the scene's AudioSource.
		SaveData.Player().SE = 0.3f;
		// A pending state for MainScene to consume on start: it must show Gacha first and reset
		// the global to NONE.
		GLOBAL.MainState = STATE.GACHA;
		var ms = Main();
		var audio = ms.GetComponent<AudioSource>();
		var plate = ms.m_state_plate;
		Assert.Equal(STATE.NONE, GLOBAL.MainState);
		Assert.Equal(new[] { "Gacha" }, Shown(ms));
		Assert.False(audio.isPlaying);
		// Created before the screen changes and expected to be destroyed one frame after them.
		var popup = Obj("popup", null, typeof(MissionSelectDress));

		// Each case pairs a screen switch with the one screen that must then be active and the
		// header sprite suffix, null where the plate must be hidden.
		var cases = new (Action change, string screen, string plate)[] {
			(ms.changeHome, "Home", null), (ms.changeMission, "Mission", "quest"), (ms.changeGacha, "Gacha", "gacha"),
			(ms.changeShop, "Shop", "shop"), (ms.changeRanking, "Ranking", "ranking"), (ms.changeEquip, "Equip", "equip"),
			(ms.changeTresure, "Tresure", null), (ms.changeTraining, "Training", null) };
		foreach (var c in cases)
		{
			c.change();
			Assert.Equal(new[] { c.screen }, Shown(ms));
			Assert.Equal(c.plate != null, plate.activeSelf);
			if (c.plate != null) Assert.Equal("header_" + c.plate, Art(plate.GetComponent<Image>().sprite));
			Assert.Equal(c.screen == "Mission", ms.m_mission_select.activeSelf && ms.m_mission_chara.activeSelf && ms.m_mission_icons.activeSelf);
			Assert.Equal(c.screen == "Equip", ms.m_dressList.activeSelf);
		}
		// The audio plays only after the switches, at the volume saved above.
		Assert.True(audio.isPlaying);
		Assert.Equal(0.3f, audio.volume);
		Engine.Step();
		Assert.True(popup == null);
	}

	[Fact]
	public void MissionScreenStartsTheShopEventOnceMission10IsCleared()
	{
		// Registered before Main so the Mission screen can instantiate it.
		Engine.Prefab("prefab/event/event_shop", () =>
		{
			var e = Obj("event_shop", null, typeof(TutorialEventShop));
			Obj("Text", Obj("Window", e.transform).transform, typeof(Text));
			return e;
		});
		var ms = Main();
		// Mission 10 is not cleared yet, so no event appears.
		ms.changeMission(); Engine.Step();
		Assert.Empty(Roots("event_shop(Clone)"));

		SaveData.Mission().check(10).ClearFlg = true;
		// Two visits after the clear yield a single instance, so the event starts once rather than
		// on every visit.
		ms.changeHome(); ms.changeMission(); Engine.Step();
		ms.changeHome(); ms.changeMission(); Engine.Step();
		var ev = Assert.Single(Roots("event_shop(Clone)"));
		// Reloading from PlayerPrefs shows the seen flag was saved, not only set in memory.
		ReloadSave();
		Assert.True(SaveData.Player().checkEvent("event_shop"));

		UnityEngine.Object.Destroy(ev);
		// With the flag saved, destroying the event and visiting again does not bring it back.
		ms.changeHome(); ms.changeMission(); Engine.Step();
		Assert.Empty(Roots("event_shop(Clone)"));
	}

	[Fact]
	public void HomeCharacterWearsTheEquippedDressAndChatsInThePlayersLanguage()
	{
		// the character textures LoadAsset fetched at the title
		var la = Obj("AssetCharacter", null, typeof(LoadAsset)).GetComponent<LoadAsset>();
		// Disabled so LoadAsset starts no download; the textures are set directly, named a_00 to
		// a_19 by index.
		la.enabled = false;
		la.m_Texture = Enumerable.Range(0, 20).Select(i => new Texture2D(64, 64) { name = "a_" + i.ToString("00") }).ToArray();
		// LangType 1 goes with the _E message tables checked below.
		SaveData.Player().LangType = 1;
		SaveData.Item().Add(3, "dress", 1);
		// Dress 3 in slot 0 gives the character texture at index 3, a_03.
		SaveData.Equip().Set(0, 3);
		var chara = Obj("Character", null, typeof(Image), typeof(AudioSource), typeof(CharacterTalkHome));
		var talk = chara.GetComponent<CharacterTalkHome>();
		talk.m_message_window = Obj("Window");
		var line = Obj("Text", talk.m_message_window.transform, typeof(Text)).GetComponent<Text>();
		talk.text = Obj("Gauge", null, typeof(Text));
		var bg = Obj("Bg", null, typeof(Image), typeof(BgHome)).GetComponent<Image>();
		bg.sprite = Resources.Load<Sprite>("ui/bg01");

		Engine.Run(6);
		Assert.Equal("a_03", chara.GetComponent<Image>().sprite.name);
		Assert.True(talk.m_message_window.activeSelf);
		// Six frames in, the line is only partly typed; after 200 more it is a whole
		// TIME_MESSAGE_E line that begins with the earlier part, so the text is revealed step by
		// step.
		string part = line.text;
		Engine.Run(200);
		Assert.Contains(line.text, MASTER.TIME_MESSAGE_E.Cast<string>());
		Assert.True(part.Length > 0 && part.Length < line.text.Length && line.text.StartsWith(part));
		// The background stays bg01 while the mission_gate flag is absent.
		Assert.Equal("bg01", Art(bg.sprite));

		// no dress: the bare character, her line in pink at once; the gate opened: the second background
		SaveData.Equip().deleteIndex(0);
		SaveData.Player().EventFlg.Add("mission_gate");
		SaveData.Save();
		// After refreshInit and one step, the emptied slot and the new flag take effect without
		// rebuilding the objects.
		talk.refreshInit();
		Engine.Step();
		Assert.Equal("a_00", chara.GetComponent<Image>().sprite.name);
		Assert.Contains(MASTER.HMESSAGE_E.Cast<string>(), h => line.text == "<color=#ffc0cbff>" + h + "</color>");
		Assert.Equal("bg02", Art(bg.sprite));
	}

	// the equipment screen as the home scene joins it: the slot list (root EquipList) that MainScene
	// shows as its dress list, the owned-dress picker (root ItemList), the count and the Equip screen's plate
	static ItemList EquipScreen(out MainScene ms, out GameObject plate, out GameObject picker, out Text count)
	{
		// foreach gives each pass fresh name, type and text variables, so each factory registered
		// below builds its own prefab rather than both building the last one.
		foreach (var (name, type, text) in new[] { ("btn_equip", typeof(btnEquip), "num"), ("btn_itemlist", typeof(btnItemList), "Text") })
			Engine.Prefab("prefab/" + name, () =>
			{
				var b = Obj(name, null, typeof(Button), type);
				Obj("icon", b.transform, typeof(Image));
				Obj(text, b.transform, typeof(Text));
				return b;
			});
		picker = Obj("ItemList", null, typeof(SelectItemList));
		Obj("List", picker.transform, typeof(ItemListAll)).GetComponent<ItemListAll>().m_text = Obj("None", picker.transform, typeof(Text));
		// The picker starts inactive; a slot button opens it, and its None text shows when
		// ItemListAll has nothing to offer.
		picker.SetActive(false);
		var list = Obj("EquipList", null, typeof(ItemList)).GetComponent<ItemList>();
		list.m_itemList = picker;
		var c = Obj("Count", null, typeof(Text), typeof(EquipDressCount));
		c.GetComponent<EquipDressCount>().m_obj = list.gameObject;
		// Count and EquipList refer to each other; the count shows equipped slots against
		// available ones, as in 1/2.
		list.m_obj = c;
		count = c.GetComponent<Text>();
		ms = Main(list.gameObject);
		plate = Plate(ms.transform.Find("Equip"));
		return list;
	}

	[Fact]
	public void PickingAnOwnedDressForAFreeSlotEquipsItAndThePlateShowsIt()
	{
		var u = NewPlayer();
		// Exp is set on the server and in the save alike so both sides agree on the level.
		u.Exp = 40;
		u.Items.Add(new GameServer.Item { Type = "dress", Id = 5, Value = 1 });
		SaveData.Player().Exp = 40; // level 3: two slots
		SaveData.Item().Add(5, "dress", 1); SaveData.Item().Add(9, "dress", 1);
		// A temporary item, not a dress, so it is not among the picks offered below.
		SaveData.TempItem().Add(1, "power", 3);
		SaveData.Equip().Set(0, 9); // no longer on the server
		var list = EquipScreen(out var ms, out var plate, out var picker, out var count);
		ms.changeEquip(); Engine.Run(2);
		ms.changeHome(); ms.changeEquip(); Engine.Run(2);   // a second visit: still one set of slots
		var slots = list.GetComponentsInChildren<btnEquip>();
		// One button per unlocked slot plus a locked one, labelled LV5 here.
		Assert.Equal(SaveData.MaxEquipDressNum() + 1, slots.Length);
		Assert.Equal("1/2", count.text);
		Assert.Equal(new[] { 0, 1 }, slots.Take(2).Select(s => s.Index));
		Assert.False(slots[2].GetComponent<Button>().interactable);
		Assert.Equal("LV5", Txt(slots[2].gameObject, "num"));
		// (0, 1000) is the plate's hidden position, kept until a filled slot is tapped.
		Assert.Equal(new Vector2(0, 1000), Pos(plate));

		slots[1].btn();
		Assert.True(picker.activeSelf);
		// Waits for the logged server reply; the extra step lets the picker fill from it.
		Assert.True(Engine.RunUntil(() => Engine.Log.Any(l => l.StartsWith("通信結果"))));
		Engine.Step();
		// Only dress 5 is offered; the server holds no dress 9, and after the reply slot 0 is
		// empty.
		var pick = Assert.Single(picker.GetComponentsInChildren<btnItemList>());
		pick.btn();
		Engine.Step();
		Assert.False(picker.activeSelf);
		Assert.Equal(5, SaveData.Equip().GetIndex(1).DressId);
		Assert.Null(SaveData.Equip().GetIndex(0));
		Assert.False(slots[0].transform.Find("icon").gameObject.activeSelf);
		// The slot icon uses the dress's weapon art, weapon_a05 for dress 5.
		Assert.Equal("weapon_a05", Art(slots[1].transform.Find("icon").GetComponent<Image>().sprite));
		Assert.Equal("1/2", count.text);

		slots[1].btn();
		// Tapping a filled slot moves the plate to (170, 0) and fills it from that dress.
		Assert.Equal(new Vector2(170, 0), Pos(plate));
		Assert.Equal(new[] { "Sword Style", "16", "12", "NORMAL", "parry 10%" }, PlateTexts(plate));
		Assert.Equal("+1", Txt(plate, "per"));

		// The plate's own button unequips: the slot goes back to id -1 and the plate hides again.
		plate.GetComponent<EquipDress>().btn();
		Assert.Empty(SaveData.Equip().EquipList);
		Assert.Equal(-1, slots[1].Id);
		Assert.False(slots[1].transform.Find("icon").gameObject.activeSelf);
		Assert.Equal(new Vector2(0, 1000), Pos(plate));
	}

	[Fact]
	public void PickerOffersOnlyUnequippedCopiesAndSlotsGrowWithLevel()
	{
		EquipScreen(out _, out _, out var picker, out _);
		// The true argument finds ItemListAll although the picker is inactive.
		var all = picker.GetComponentInChildren<ItemListAll>(true);
		SaveData.Item().Add(3, "dress", 2); SaveData.Item().Add(5, "dress", 1); SaveData.Item().Add(1, "ticket", 4);
		// Two copies of dress 3 with one equipped leave one copy to offer, so the picker lists 3
		// and 5; the ticket is not a dress and is left out.
		SaveData.Equip().Set(0, 3);
		all.initList(); Engine.Step();
		Assert.Equal(new[] { 3, 5 }, picker.GetComponentsInChildren<btnItemList>(true).Select(b => b.Id));
		Assert.False(all.m_text.activeSelf);
		// With every copy equipped nothing is offered and the None text shows.
		SaveData.Equip().Set(1, 3); SaveData.Equip().Set(2, 5);
		all.initList(); Engine.Step();
		Assert.Empty(picker.GetComponentsInChildren<btnItemList>(true));
		Assert.True(all.m_text.activeSelf);

		// Each case makes a new ItemList so its start reads the new Exp: exp 0 gives one slot and
		// a lock labelled LV3, 160 gives three and LV10, 400000 gives five and LV30.
		foreach (var (exp, slots, lockText) in new[] { (0, 1, "LV3"), (160, 3, "LV10"), (400000, 5, "LV30") })
		{
			SaveData.Player().Exp = exp;
			var l = Obj("Slots" + exp, null, typeof(ItemList));
			Engine.Step();
			// The locked button is the last child, at index slots.
			Assert.Equal(slots + 1, l.transform.childCount);
			Assert.Equal(lockText, Txt(l.transform.GetChild(slots).gameObject, "num"));
		}
	}

	[Fact]
	public void DressButtonOpensOnePopupShowingTheDressAndItsPlate()
	{
		Engine.Prefab("prefab/dialog_select_dress", () =>
		{
			var d = Obj("dialog_select_dress", null, typeof(MissionSelectDress));
			Obj("Dress", d.transform, typeof(Image));
			Obj("Text", Obj("Message", d.transform).transform, typeof(Text));
			Plate(d.transform);
			return d;
		});
		SaveData.Player().LangType = 0;
		SaveData.Item().Add(8, "dress", 1);
		var btn = Obj("dress", null, typeof(Image), typeof(DressButton)).GetComponent<DressButton>();
		Obj("hp", btn.transform, typeof(Text));
		btn.ID = 8;
		Engine.Step();
		// Two pushes still give a single popup.
		btn.event_push();
		btn.event_push();
		Engine.Step();
		var pop = Assert.Single(Roots("dialog_select_dress(Clone)"));
		Assert.Equal(MASTER.DRESS["dress8"].Info, Txt(pop, "Message/Text"));
		Assert.Equal("a_08", Art(pop.transform.Find("Dress").GetComponent<Image>().sprite));
		// LangType 0 gives the plate its Japanese texts.
		Assert.Equal(new[] { "ランサーシリーズ", "13", "8", "速い", "突進" }, PlateTexts(pop.transform.Find("plate").gameObject));
	}

	[Fact]
	public void StageListOpensAStageOnceTheBossBeforeItIsCleared()
	{
		Engine.Prefab("prefab/stage_list", () =>
		{
			var s = Obj("stage_list", null, typeof(Image), typeof(Button), typeof(StageIcon));
			Obj("stage_name", s.transform, typeof(Text));
			Obj("stage_progress", s.transform, typeof(Text));
			return s;
		});
		// Stage 1 counts missions 1, 2, 3 and 10 for its 4/10, 101 gives stage 2 its 1/10, and
		// 9001 counts toward none of the four listed.
		foreach (int id in new[] { 1, 2, 3, 10, 101, 9001 }) SaveData.Mission().check(id).ClearFlg = true;
		// check adds mission 4 without clearing it, so it adds nothing to stage 1's count.
		SaveData.Mission().check(4);
		var list = Obj("StageList", null, typeof(MissionStageList));
		Engine.Run(2);
		var stages = list.transform.Cast<Transform>().ToList();
		Assert.Equal(new[] { "STAGE1", "STAGE2", "STAGE3", "STAGE4" }, stages.Select(s => Txt(s.gameObject, "stage_name")));
		Assert.Equal(new[] { "4/10", "1/10", "0/10", "0/10" }, stages.Select(s => Txt(s.gameObject, "stage_progress")));
		// Stage 2 opens because mission 10, the boss before it, is cleared; stages 3 and 4 stay
		// closed and dimmed to half alpha.
		Assert.Equal(new[] { true, true, false, false }, stages.Select(s => s.GetComponent<Button>().enabled));
		Assert.Equal(new[] { 1f, 1f, 0.5f, 0.5f }, stages.Select(s => s.GetComponent<Image>().color.a));
	}

	static MissionSelectDialog StageDialog()
	{
		var d = Obj("Dialog", null, typeof(MissionSelectDialog)).GetComponent<MissionSelectDialog>();
		var img = Obj("Image", d.transform);
		foreach (var n in new[] { "Name", "Text", "clear_text" }) Obj(n, img.transform, typeof(Text));
		d.m_clear_gauge = Obj("gauge", d.transform, typeof(Image));
		d.m_clear_image = Obj("clear", d.transform);
		d.m_equiplist = Obj("EquipList");
		d.m_itemlist = Obj("Items", null, typeof(ItemMission));
		// Built inactive; setDialog and setActiveDialog are what show it.
		d.gameObject.SetActive(false);
		return d;
	}

	[Fact]
	public void DraggingToAStageAndTappingTheGirlOpensItAndOkStartsTheBattle()
	{
		Dialog1Prefab();
		SaveData.Player().LangType = 0;
		SaveData.Player().CurrentMission = 2;
		// Mission 103 is the one the dialog then describes.
		SaveData.Mission().check(103).Hole = 5;
		var dialog = StageDialog();
		var cam = Obj("Camera", null, typeof(Camera));
		var main = Obj("Mission", null, typeof(MissionMain)).GetComponent<MissionMain>();
		main.m_camera = cam; main.m_bg = Obj("bg", null, typeof(Image));
		var mini = Obj("mini", null, typeof(RawImage), typeof(MiniChara)).GetComponent<MiniChara>();
		mini.m_dialog = dialog.gameObject; mini.m_mission = main.gameObject;
		Engine.Step();
		// Drags from y 600 down to 300 move the cursor to higher stages, as the next test's bounds
		// at 9 and 0 show; the 60 frames let the camera settle before its z is read.
		Drag(main, 360, 600, 300);
		Drag(main, 360, 600, 300);
		Engine.Run(60);
		Assert.Equal(2, main.m_cursor);
		Assert.Equal(-24f, cam.transform.position.z, 0.5f);

		mini.setDialog();
		Assert.True(dialog.gameObject.activeSelf);
		var d = dialog.transform.Find("Image").gameObject;
		Assert.Equal("洞窟の白穴", Txt(d, "Name"));
		Assert.Equal("コウモリでてきました", Txt(d, "Text"));
		// Mission 103 needs 14 holes: 5 filled leaves 9, and the gauge is 5/14 of its 240 width,
		// about 85.7.
		Assert.Equal("モンスターを穴に入れよう\n 残り:9", Txt(d, "clear_text"));
		Assert.Equal(5f / 14 * 240, ((RectTransform)dialog.m_clear_gauge.transform).sizeDelta.x, 0.01f);
		Assert.False(dialog.m_clear_image.activeSelf);

		// Without an equipped dress, OK shows the no_dress dialog and asks for no scene.
		dialog.OK();
		Engine.RunSeconds(1.5f);
		Assert.Equal(MASTER.TEXT["no_dress"], Txt(Assert.Single(Roots("dialog1(Clone)")), "Panel/Image/Text"));
		Assert.Empty(Engine.ScenesRequested);

		SaveData.Item().Add(4, "dress", 1); SaveData.Equip().Set(0, 4);
		dialog.OK();
		Engine.RunSeconds(1.5f);
		// With a dress, OK stores the chosen mission as SelectStage and asks for the battle scene.
		Assert.Equal(103, GLOBAL.SelectStage);
		Assert.Equal(new[] { "scene" }, Engine.ScenesRequested);
	}

	[Fact]
	public void StageCursorComesBackToTheLastStageStaysInRangeAndTheDialogShowsClears()
	{
		// SelectStage 110 must put the cursor on index 9 and save CurrentMission 2.
		GLOBAL.SelectStage = 110;
		var cam = Obj("Camera", null, typeof(Camera));
		var main = Obj("Mission", null, typeof(MissionMain)).GetComponent<MissionMain>();
		main.m_camera = cam; main.m_bg = Obj("bg", null, typeof(Image));
		Engine.Step();
		Assert.Equal(9, main.m_cursor);
		Assert.Equal(-178f, cam.transform.position.z, 0.01f);
		// Reloading shows CurrentMission reached PlayerPrefs.
		ReloadSave();
		Assert.Equal(2, SaveData.Player().CurrentMission);
		// At 9 a further drag does not move the cursor, and eleven drags back stop at 0 rather
		// than going below it.
		Drag(main, 360, 600, 300);
		Assert.Equal(9, main.m_cursor);
		for (int i = 0; i < 11; i++) Drag(main, 360, 300, 600);
		Assert.Equal(0, main.m_cursor);

		// the long drag at the left edge leads to the atb battle, once
		Drag(main, 100, 300, 300, 301);
		Drag(main, 100, 300, 300, 301);
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "atb" }, Engine.ScenesRequested);

		SaveData.Player().LangType = 1;
		// Mission 5 with hole 9 is complete: a full 240 gauge, the clear image and Remaining:0.
		SaveData.Mission().check(5).Hole = 9;
		var dialog = StageDialog();
		dialog.setActiveDialog(5);
		var d = dialog.transform.Find("Image").gameObject;
		Assert.True(dialog.m_clear_image.activeSelf);
		Assert.Equal(240f, ((RectTransform)dialog.m_clear_gauge.transform).sizeDelta.x, 0.01f);
		Assert.Equal("Try to put the monster in the hole\n Remaining:0", Txt(d, "clear_text"));
		// Mission 10 is the boss, with its own name and goal and no clear image.
		dialog.setActiveDialog(10);
		Assert.Equal("Boss hole", Txt(d, "Name"));
		Assert.Equal("Defeat all the monsters", Txt(d, "clear_text"));
		Assert.False(dialog.m_clear_image.activeSelf);
		// NO hides both the dialog and its equip list.
		dialog.NO();
		Assert.False(dialog.gameObject.activeSelf || dialog.m_equiplist.activeSelf);
	}

	[Fact]
	public void TappingTheGateIconsLeadsToSpekioAndTheStrongEnemyBattle()
	{
		Dialog1Prefab();
		Engine.Prefab("prefab/dialog_select", () =>
		{
			var d = Obj("dialog_select", null, typeof(Canvas), typeof(DialogSelect));
			var box = Obj("box", d.transform, typeof(Image));
			Obj("message", box.transform, typeof(Text));
			Obj("title_text", Obj("title", box.transform).transform, typeof(Text));
			return d;
		});
		// Tagged MainCamera, the tag Unity's Camera.main looks for.
		Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		Obj("Touch", null, typeof(TouchHandler));
		var gate = Obj("mission_icon_gate(Clone)", null, typeof(BoxCollider));
		gate.transform.position = new Vector3(2, 0, 0);
		// The gate at world x 2 and the atb gate at x -2 are the targets of the taps at screen x
		// 560 and 160 below.
		Obj("mission_atb_gate(Clone)", null, typeof(BoxCollider)).transform.position = new Vector3(-2, 0, 0);
		Engine.Step();

		// The first tap, with no dress equipped, gives the no_dress dialog instead of the
		// selection.
		Tap(160, 640);
		Assert.Equal(MASTER.GET_TEXT_M("no_dress"), Txt(Assert.Single(Roots("dialog1(Clone)")), "Panel/Image/Text"));
		SaveData.Item().Add(4, "dress", 1); SaveData.Equip().Set(0, 4);
		Tap(160, 640);
		var sel = Assert.Single(Roots("dialog_select(Clone)"));
		Assert.Equal(12, sel.GetComponent<Canvas>().sortingOrder);
		Assert.Equal("【強敵バトル】", Txt(sel, "box/title/title_text"));
		Assert.StartsWith("【精霊サラマンダー Lv.1】", Txt(sel, "box/message"));

		// The tap at x 560 destroys the gate and asks for spekio; changeGame on the selection then
		// adds atb, so both are requested in that order.
		Tap(560, 640);
		Assert.True(gate == null);
		sel.GetComponent<DialogSelect>().changeGame();
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "spekio", "atb" }, Engine.ScenesRequested);
	}

	[Fact]
	public void PopupManagerAttachesItsLoginPopupToItsObject()
	{
		var pm = Obj("Popups", null, typeof(PopupManager));
		// After one step PopupManager has added a PopupLogin to its own object.
		Engine.Step();
		Assert.NotNull(pm.GetComponent<PopupLogin>());
	}
}
