/*
 * Covers the home scene's buying and reward screens against the local GameServer: gacha draws and
 * ad tickets, sharing a result, login bonuses, shop and arena lists, awards, rankings, curing a
 * dress and the dress catalog. Each test builds the objects a script finds by name and registers
 * the prefabs it instantiates. It then calls the script's public methods and runs frames until a
 * result dialog appears or pending requests settle. Finally it compares the server's User, the
 * saved data (often after ReloadSave, to show it reached PlayerPrefs) and the texts shown, with
 * amounts starting from NewPlayer's 3 money and 500 points.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class HomeShopTests : GameTest
{

	/// <summary>
	/// Reads a Text directly under the dialog's Panel, the layout ResultPrefab builds.
	/// </summary>
	static string PanelText(GameObject dialog, string child) => dialog.transform.Find("Panel/" + child).GetComponent<Text>().text;
	/// <summary>
	/// The first object with that name, or null when there is none.
	/// </summary>
	static GameObject Shown(string name) => Roots(name).FirstOrDefault();
	/// <summary>
	/// Runs frames until that object exists, with 600 passed to RunUntil as its limit.
	/// </summary>
	static bool Wait(string name) => Engine.RunUntil(() => Shown(name) != null, 600);
	// lets any request on the way come back and be handled
	static void Settle() { Engine.RunUntil(() => WWW.Pending == 0, 300); Engine.Run(5); }
	/// <summary>
	/// Ranking names are put on the server in this form, and the ranking rows must show them
	/// decoded.
	/// </summary>
	static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

	static GachaCursor GachaScreen()
	{
		var go = Obj("GachaCursor", null, typeof(Image));
		var c = go.AddComponent<GachaCursor>();
		// Three gacha panels the cursor turns between; m_cur reads 2 on the second.
		c.rect = Enumerable.Range(1, 3).Select(i => Obj("gacha" + i, go.transform, typeof(Image))).ToArray();
		c.m_info = Obj("Info", null, typeof(Text), typeof(SetString));
		return c;
	}

	[Fact]
	public void GachaDrawOfTheChosenGachaSavesTheDressAndSpendsATicket()
	{
		var user = NewPlayer();
		// The save starts with the same 3 money as the server so both can be seen to drop to 2.
		SaveData.Player().Money = user.Money;
		ResultPrefab(); Dialog1Prefab();
		var cursor = GachaScreen();
		Engine.Step();
		Assert.Equal(MASTER.GET_TEXT_M("gacha_info1"), cursor.m_info.GetComponent<Text>().text);

		// a flick to the left turns the wheel on to the second gacha
		Input.mousePosition = new Vector3(360, 640); Input.SetMouseButton(true); Engine.Run(2);
		Input.mousePosition = new Vector3(340, 640); Engine.Step();
		// Sixty frames let the turn finish before the cursor and the info text are read.
		Input.SetMouseButton(false); Engine.Run(60);
		Assert.Equal(2, cursor.m_cur);
		Assert.Equal(MASTER.GET_TEXT_M("gacha_info2"), cursor.m_info.GetComponent<Text>().text);

		cursor.runGachaExec(cursor.m_cur);
		Assert.True(Wait("gacha_result(Clone)"));
		var dress = user.Items.Single(i => i.Type == "dress");
		// Dresses 5, 6 and 7 are the draws accepted from the second gacha.
		Assert.Contains(dress.Id, new[] { 5, 6, 7 });
		var dialog = Shown("gacha_result(Clone)");
		Assert.Equal(MASTER.GET_DRESS_M("dress" + dress.Id).Name, PanelText(dialog, "Name"));
		Assert.Equal(MASTER.GET_DRESS_M("dress" + dress.Id).Info, PanelText(dialog, "Info"));
		Assert.Equal(MASTER.GET_DRESS_M("dress" + dress.Id).Name, dialog.GetComponent<DialogGachaResult>().Name);
		Assert.NotNull(SaveData.Item().check(dress.Id, "dress"));
		// One ticket spent: 3 becomes 2 both in the save and on the server.
		Assert.Equal(2, SaveData.Player().Money);
		Assert.Equal(2, user.Money);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void WatchingAnAdGivesATicketAndNoAdServiceGivesTheApology()
	{
		var user = NewPlayer();
		ResultPrefab(); Dialog1Prefab();
		Engine.Prefab("prefab/dialog/dialog_sorry", () => Obj("dialog_sorry", null, typeof(DialogBase)));
		var cursor = GachaScreen();
		Engine.Step();

		// the ad service not ready: after ten seconds the apology, nothing sent
		cursor.addTicket();
		// Settle then gives any request time to finish, and the server money must still be 3.
		Engine.Run(310);
		Settle();
		Assert.NotNull(Shown("dialog_sorry(Clone)"));
		Assert.Null(Shown("gacha_result(Clone)"));
		Assert.Equal(3, user.Money);

		// With the ad service initialized, the next request shows one ad and a ticket arrives: 3
		// becomes 4 in both places and the result names ticket1.
		Advertisement.Initialize("1");
		cursor.addTicket();
		Assert.True(Wait("gacha_result(Clone)"));
		Assert.Equal(1, Advertisement.shown);
		Assert.Equal(4, user.Money);
		Assert.Equal(4, SaveData.Player().Money);
		Assert.Equal(MASTER.GET_DRESS_M("ticket1").Name, PanelText(Shown("gacha_result(Clone)"), "Name"));
	}

	[Fact]
	public void SharingAResultCountsItSavesItAndHandsTheTextToThePhone()
	{
		// Name is set directly, with no draw before it.
		var dialog = UnityEngine.Object.Instantiate(ResultPrefab()).GetComponent<DialogGachaResult>();
		dialog.Name = "Sword";
		dialog.shareTwitter();

		Assert.Equal(1, SaveData.Player().TWEET_NUM);
		// Loading SavePlayerData from storage shows the count was saved, not only raised in
		// memory.
		Assert.Equal(1, Serialize.Load<SavePlayerData>("SavePlayerData").TWEET_NUM);
		// The share intent is seen through the log: its text carries the name in 『』 followed by
		// Get!!!
		Assert.Contains(Engine.Log, l => l.Contains("putExtra(android.intent.extra.TEXT, 『Sword』Get!!!"));
		Assert.Contains(Engine.Log, l => l.Contains("startActivity"));
	}

	static LoginBonus LoginScreen()
	{
		var go = Obj("LoginBonus", null, typeof(LoginBonus));
		var icons = Obj("Icons", go.transform, typeof(Image));
		// Seven buttons, found as Icons/icon0 to Icons/icon6.
		for (int i = 0; i < 7; i++) Obj("icon" + i, icons.transform, typeof(Button));
		return go.GetComponent<LoginBonus>();
	}

	[Fact]
	public void LoginBonusShowsTheRewardAndGoesHomeWhenClosed()
	{
		var user = NewPlayer();
		// Bonus 0 already claimed, so icon0 is disabled while icon2 stays open.
		SaveData.Player().LoginBonus.Add(0); SaveData.Save();
		ResultPrefab(); Dialog1Prefab();
		var bonus = LoginScreen();
		Engine.Step();
		Assert.False(bonus.transform.Find("Icons/icon0").GetComponent<Button>().interactable);
		Assert.True(bonus.transform.Find("Icons/icon2").GetComponent<Button>().interactable);

		bonus.eventIcon(2);
		Assert.True(Wait("gacha_result(Clone)"));
		// Claiming bonus 2 gives two tickets: 3 becomes 5, and the name carries a red ×2.
		Assert.Equal(5, user.Money);
		Assert.Equal(5, SaveData.Player().Money);
		Assert.True(SaveData.Player().checkLogin(2));
		Assert.Equal(MASTER.GET_DRESS_M("ticket1").Name + "<color=red>×2</color>", PanelText(Shown("gacha_result(Clone)"), "Name"));
		// No scene is asked for while the result is open; cancelling it leads home after two
		// seconds.
		Engine.RunSeconds(1);
		Assert.Empty(Engine.ScenesRequested);

		Shown("gacha_result(Clone)").GetComponent<DialogGachaResult>().cancel();
		Engine.RunSeconds(2);
		Assert.Equal(new[] { "home" }, Engine.ScenesRequested);
	}

	[Fact]
	public void LoginBonusDuringATreasureHuntGoesToTheHunt()
	{
		var user = NewPlayer();
		// TresureTime an hour past the server clock puts the player in a hunt, so closing the
		// bonus result goes there instead of home.
		user.TresureTime = Server.Clock() + 3600;
		ResultPrefab(); Dialog1Prefab();
		var bonus = LoginScreen();
		Engine.Step();
		bonus.eventIcon(0);
		Assert.True(Wait("gacha_result(Clone)"));
		Shown("gacha_result(Clone)").GetComponent<DialogGachaResult>().cancel();
		Engine.RunSeconds(2);
		Assert.Equal(new[] { "tresure" }, Engine.ScenesRequested);
	}

	static ShopList ShopScreen<T>(string prefab) where T : ShopList
	{
		// The button prefab goes under the given path so ShopList and ArenaList each fill from
		// their own.
		Engine.Prefab(prefab, () =>
		{
			var b = Obj("btn", null, typeof(Image), typeof(btnShop));
			Obj("Icon", b.transform, typeof(Image));
			Obj("Name", b.transform, typeof(Text));
			Obj("Price", b.transform, typeof(Text));
			return b;
		});
		// The AudioSource and the two voice clips let a purchase play a voice, checked later with
		// isPlaying.
		var list = Obj("ShopList", null, typeof(Image), typeof(AudioSource), typeof(T)).GetComponent<T>();
		list.m_last = Obj("last", null, typeof(Image));
		list.m_voices = new[] { new AudioClip(), new AudioClip() };
		return list;
	}

	static btnShop Button(ShopList list, int i) => list.transform.GetChild(i).GetComponent<btnShop>();

	[Fact]
	public void BuyingAShopItemSpendsPointsAndAddsTheItem()
	{
		var user = NewPlayer();
		// Saved points match the server's 500, so both must show 500 - 300 = 200 after buying
		// item0.
		SaveData.Player().Point = user.Point;
		ResultPrefab(); Dialog1Prefab();
		var shop = ShopScreen<ShopList>("prefab/btn_shop");
		Engine.Run(2);
		// Three items are listed; the one bought is then removed, leaving two.
		Assert.Equal(3, shop.transform.childCount);
		Assert.Equal(MASTER.GET_DRESS_M("item0").Name + "\n", Button(shop, 0).transform.Find("Name").GetComponent<Text>().text);
		Assert.Equal("300point", Button(shop, 0).transform.Find("Price").GetComponent<Text>().text);

		Button(shop, 0).eventBtn();
		Assert.True(Wait("gacha_result(Clone)"));
		Engine.Step();
		Assert.Equal(200, user.Point);
		// Reloading shows the points and the temporary item reached PlayerPrefs.
		ReloadSave();
		Assert.Equal(200, SaveData.Player().Point);
		Assert.Equal(1, SaveData.TempItem().check(0).value);
		Assert.Equal(MASTER.GET_DRESS_M("item0").Name, PanelText(Shown("gacha_result(Clone)"), "Name"));
		Assert.Equal(2, shop.transform.childCount);
		Assert.True(shop.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void WithTooFewPointsOrNoTicketNothingIsSent()
	{
		var user = NewPlayer();
		// 999 saved points are one short of the 1000 the second item costs.
		SaveData.Player().Point = 999;
		ResultPrefab(); Dialog1Prefab();
		var shop = ShopScreen<ShopList>("prefab/btn_shop");
		var cursor = GachaScreen();
		Engine.Run(2);
		Button(shop, 1).eventBtn();     // 1000 points
		cursor.runGachaExec(1);         // no ticket saved
		// Settle gives any request time to arrive; the server must still hold 500 points and 3
		// money.
		Settle();
		Assert.Null(Shown("gacha_result(Clone)"));
		Assert.Null(Shown("dialog1(Clone)"));
		Assert.Equal((500, 3), (user.Point, user.Money));
		Assert.Equal(3, shop.transform.childCount);
	}

	[Fact]
	public void ArenaListMakesThreeLevelsAndABattleNeedsADress()
	{
		NewPlayer();
		Dialog1Prefab();
		var arena = ShopScreen<ArenaList>("prefab/btn_arena");
		Engine.Run(2);
		Assert.Equal(new[] { 9997, 9998, 9999 }, Enumerable.Range(0, 3).Select(i => Button(arena, i).STAGE));
		Assert.EndsWith("75% possibility<color=yellow>HARD</color>", Button(arena, 1).transform.Find("Name").GetComponent<Text>().text);

		// Without a dress the battle stops at dialog1; with one it stores 9998 and asks for
		// scene_gate.
		Button(arena, 1).eventBattle();
		Engine.RunSeconds(1);
		Assert.NotNull(Shown("dialog1(Clone)"));
		Assert.Empty(Engine.ScenesRequested);

		SaveData.Item().Add(1, "dress", 1);
		SaveData.Equip().Set(0, 1);
		Button(arena, 1).eventBattle();
		Engine.RunSeconds(1.5f);
		Assert.Equal(9998, GLOBAL.SelectStage);
		Assert.Equal(new[] { "scene_gate" }, Engine.ScenesRequested);
	}

	static void AwardPrefab() => Engine.Prefab("prefab/btn_award", () =>
	{
		var b = Obj("btn_award", null, typeof(Image), typeof(btnAward));
		var icon = Obj("icon", b.transform, typeof(Image));
		// Two children are named Text, one under icon and one under Button, so lookups use paths
		// such as Button/Text.
		Obj("Text", icon.transform, typeof(Text));
		Obj("Name", b.transform, typeof(Text));
		Obj("Info", b.transform, typeof(Text));
		var button = Obj("Button", b.transform, typeof(Button));
		Obj("Text", button.transform, typeof(Text));
		return b;
	});

	[Fact]
	public void AwardListShowsEveryAwardAndClaimingOneMakesItTheTitle()
	{
		var user = NewPlayer();
		// Five saved shares; award 2 must then be claimable.
		SaveData.Player().TWEET_NUM = 5;
		ResultPrefab(); Dialog1Prefab();
		AwardPrefab();
		var window = Obj("AwardWindow", null, typeof(Image));
		var list = Obj("List", window.transform, typeof(Image), typeof(AwardListAll));
		Engine.Run(2);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
		// One button per MASTER.AWARD entry, with ids from 0 upward in order.
		Assert.Equal(Enumerable.Range(0, MASTER.AWARD.Count), list.GetComponentsInChildren<btnAward>().Select(b => b.Id));

		var award2 = list.GetComponentsInChildren<btnAward>().Single(b => b.Id == 2);
		Assert.True(award2.transform.Find("Button").GetComponent<Button>().interactable);
		award2.btn();
		Assert.True(Wait("gacha_result(Clone)"));
		Engine.Step();
		Assert.Equal(2, SaveData.Player().AWARD_ID);
		Assert.NotNull(SaveData.Award().check(2));
		// The award's ticket raises money from 3 to 4, and the window is destroyed once the award
		// is claimed, so it converts to false.
		Assert.Equal(4, user.Money);
		Assert.Equal(MASTER.GET_DRESS_M("ticket1").Name, PanelText(Shown("gacha_result(Clone)"), "Name"));
		Assert.False(window);
	}

	[Fact]
	public void AClaimedAwardIsWornAgainWithoutAskingTheServer()
	{
		var user = NewPlayer();
		// Award 3 is already held locally, so its button reads change, and wearing it sends
		// nothing: money stays 3 and no result opens.
		SaveData.Award().Add(3);
		ResultPrefab(); Dialog1Prefab(); AwardPrefab();
		var window = Obj("AwardWindow", null, typeof(Image));
		var list = Obj("List", window.transform, typeof(Image), typeof(AwardListAll));
		Engine.Run(2);
		btnAward Award(int id) => list.GetComponentsInChildren<btnAward>().Single(b => b.Id == id);
		string Label(int id) => Award(id).transform.Find("Button/Text").GetComponent<Text>().text;
		Assert.Equal(MASTER.GET_TEXT_M("change"), Label(3));
		Assert.Equal(MASTER.GET_TEXT_M("gettable"), Label(4));
		Assert.False(Award(4).transform.Find("Button").GetComponent<Button>().interactable);

		Award(3).btn();
		Settle();
		Assert.Equal(3, SaveData.Player().AWARD_ID);
		Assert.Null(Shown("gacha_result(Clone)"));
		Assert.Equal(3, user.Money);
		Assert.False(window);
	}

	[Fact]
	public void RankingTabsListEachRankingWithDecodedNames()
	{
		lock (Server)
		{
			// Exp near the int limit puts these two above any user that earlier tests left on the
			// shared server, making them ranks one and two.
			Server.Users.Add(new GameServer.User { Id = Server.Users.Count + 1, Name = B64("勇者"), Exp = 2000000000, OnigiriBest = 900000000 });
			// WeekKey is the ISO year times 100 plus the ISO week of now in UTC, the current week,
			// so Knight's 5 counts in the weekly list.
			Server.Users.Add(new GameServer.User { Id = Server.Users.Count + 1, Name = B64("Knight"), Exp = 1900000000, OnigiriBest = 800000000, Country = "jp",
				WeekExp = 5, WeekKey = System.Globalization.ISOWeek.GetYear(DateTime.UtcNow) * 100 + System.Globalization.ISOWeek.GetWeekOfYear(DateTime.UtcNow) });
		}
		Engine.Prefab("prefab/btn_ranking", () =>
		{
			var r = Obj("btn_ranking", null, typeof(Image));
			Obj("Icon", r.transform, typeof(Image));
			Obj("country", r.transform, typeof(Image));
			var title = Obj("Title", r.transform, typeof(Image));
			Obj("Text", title.transform, typeof(Text));
			Obj("Comment", r.transform, typeof(Text));
			return r;
		});
		var tab = Obj("Ranking", null, typeof(Image), typeof(RankingTab)).GetComponent<RankingTab>();
		// Each list gets its agreement text, which Rows leaves out of its count.
		GameObject List<T>(string name) where T : RankingList
		{
			var go = Obj(name, tab.transform, typeof(Image), typeof(T));
			go.GetComponent<T>().m_agreement = Obj("agreement", go.transform, typeof(Text));
			return go;
		}
		tab.total = List<RankingList>("total");
		tab.weekly = List<RankingListWeek>("weekly");
		tab.onigiri = List<RankingListOnigiri>("onigiri");
		tab.ActiveTotal();
		// Waits for more than the agreement child, steps once more before reading, then drops the
		// agreement.
		List<Transform> Rows(GameObject l) { Engine.RunUntil(() => l.transform.childCount > 1, 300); Engine.Step(); return l.transform.Cast<Transform>().Where(t => t.name != "agreement").ToList(); }
		string Row(Transform r) => r.Find("Title/Text").GetComponent<Text>().text + " " + r.Find("Comment").GetComponent<Text>().text;

		var total = Rows(tab.total);
		// The total list holds at most 100 rows.
		Assert.Equal(Math.Min(100, Server.Users.Count), total.Count);
		Assert.Equal(new[] { "勇者 ポイント:2000000000", "Knight ポイント:1900000000" }, total.Take(2).Select(Row));
		Assert.Equal("bottun_Ranking_1", total[0].Find("Icon").GetComponent<Image>().sprite.name);
		Assert.Equal("jp", total[1].Find("country").GetComponent<Image>().sprite.name);

		tab.ActiveOnigiri();
		Assert.False(tab.total.activeSelf);
		var onigiri = Rows(tab.onigiri);
		Assert.Equal(Server.Users.Count(u => u.OnigiriBest > 0), onigiri.Count);
		Assert.Equal("Knight ポイント:800000000", Row(onigiri[1]));

		tab.ActiveWeek();
		// The weekly list is given a second to load, and its request is logged under RankingList.
		Engine.RunSeconds(1);
		var week = Rows(tab.weekly);
		Assert.Equal(Server.Users.Count(u => u.WeekExp > 0), week.Count);
		Assert.Contains("Knight ポイント:5", week.Select(Row));
		Assert.Contains(Engine.Log, l => l.Contains("\"RankingList\""));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void CuringADressReplacesTheSavedItemsWithTheServers()
	{
		var user = NewPlayer();
		user.Items.Add(new GameServer.Item { Type = "dress", Id = 1, Value = 1 });
		// Local dress 9 (two copies) is absent on the server; after the cure the local items must
		// be the server's: dress 1 and the cured dress 3.
		SaveData.Item().Add(9, "dress", 2);
		SaveData.Save();
		Dialog1Prefab();
		var select = Obj("MissionSelectDress", null, typeof(Image), typeof(MissionSelectDress)).GetComponent<MissionSelectDress>();
		select.SelectDress = new ItemData { type = "dress", id = 3, value = 0 };
		Engine.Step();

		select.cureDress();
		// Local dress 9 disappearing marks the server's list as applied.
		Assert.True(Engine.RunUntil(() => SaveData.Item().check(9, "dress") == null, 300));
		Assert.Equal(new[] { "dress1:1", "dress3:1" }, SaveData.Item().ItemList.Cast<ItemData>().Select(i => i.type + i.id + ":" + i.value).OrderBy(s => s));
		Assert.Equal(1, GameServer.Game.Count(user, "dress", 3));
	}

	[Fact]
	public void CatalogListsTheDressesOfEachWeaponType()
	{
		Engine.Prefab("prefab/gacha/catalog_image", () =>
		{
			var i = Obj("catalog_image", null, typeof(Image));
			Obj("type", i.transform, typeof(Image));
			Obj("per", i.transform, typeof(Text));
			return i;
		});
		Engine.Prefab("prefab/gacha/catalog", () =>
		{
			var c = Obj("catalog", null, typeof(Image));
			// Categories 0 to 3 each show one weapon type, in the child order Dresses reads.
			for (int t = 0; t < 4; t++) Obj("category" + t, c.transform, typeof(Image), typeof(CatalogCategory)).GetComponent<CatalogCategory>().view_type = t;
			return c;
		});
		Obj("Catalog", null, typeof(Image), typeof(Catalog)).GetComponent<Catalog>().drawCatalog();
		Engine.Run(2);
		var catalog = Shown("catalog(Clone)");
		string[] Dresses(int t) => catalog.transform.GetChild(t).Cast<Transform>().Select(i => i.GetComponent<Image>().sprite.name).ToArray();
		// Art names are weapon_a plus a two-digit id; category 2 holds 8, 9 and 11 while 10 is
		// alone in category 3, so ids are not grouped by range.
		Assert.Equal(new[] { 1, 2, 3, 4 }.Select(i => "weapon_a0" + i), Dresses(0));
		Assert.Equal(new[] { "weapon_a05", "weapon_a06", "weapon_a07" }, Dresses(1));
		Assert.Equal(new[] { "weapon_a08", "weapon_a09", "weapon_a11" }, Dresses(2));
		Assert.Equal(new[] { "weapon_a10" }, Dresses(3));
		var sword = catalog.transform.GetChild(1).GetChild(0);
		Assert.Equal("LV_SWARD", sword.Find("type").GetComponent<Image>().sprite.name);
		// The sword, first in category 1, carries the LV_SWARD sprite and an 80% text.
		Assert.Equal("80%", sword.Find("per").GetComponent<Text>().text);
	}
}
