/*
 * Tests that drive the title screen, the transfer dialog, the header and the item and dress lists
 * through the game's own components, while the `Server` users reached over loopback hold the
 * accounts. Each test builds only the GameObjects a component looks up by name and advances
 * `Engine` frames until a condition holds. It then checks the server's user record, `SaveData`
 * (often after `ReloadSave`, to show the value reached disk) and the scenes or dialog1 windows the
 * job opened. Most tests end with `NoException`, so a job that logged a failure fails even when
 * its visible result looks right.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The login, account transfer, header and item jobs, each through the game's own classes
/// against the stand-in server on loopback.</summary>
public class ServerJobsTests : GameTest
{
	/// <summary>
	/// Takes the newest root named dialog1(Clone), so when a second dialog opens on top of the
	/// first the newer one is read; null when none is open.
	/// </summary>
	static GameObject LastDialog() => Roots("dialog1(Clone)").LastOrDefault();
	static string DialogText(GameObject d) => d.transform.Find("Panel/Image/Text").GetComponent<Text>().text;

	/// <summary>
	/// Fails after 1000 frames and attaches the last 20 log lines, so a timeout shows what the game
	/// logged on its way there.
	/// </summary>
	static void Wait(Func<bool> done) => Assert.True(Engine.RunUntil(done, 1000), "timed out; log:\n" + string.Join("\n", Engine.Log.TakeLast(20)));

	/// <summary>
	/// Only the start of each log line is matched, so a line that merely mentions an error further
	/// in does not fail the test.
	/// </summary>
	static void NoException() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));

	static Title NewTitle()
	{
		// `Title` reads `m_login`; it starts inactive so that its becoming active marks the login
		// bonus screen opening.
		var title = Obj("Canvas", null, typeof(Title)).GetComponent<Title>();
		title.m_login = Obj("login");
		title.m_login.SetActive(false);
		// One step lets the component's start-up run before the test clicks anything.
		Engine.Step();
		return title;
	}

	/// <summary>
	/// The server keeps names as Base64 of their UTF-8 bytes, so server-side names are compared
	/// against this form.
	/// </summary>
	static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

	[Fact]
	public void ReturningPlayerLogsInGetsTheBonusOnTheDaysFirstLoginThenGoesHomeOrToTheHunt()
	{
		var u = NewPlayer();
		// `LastLogin` one day (86400 s) behind the server clock makes this the day's first login,
		// which opens the bonus window.
		u.Money = 7; u.Point = 1234; u.LastLogin = Server.Clock() - 86400;
		// The save starts with `UserId` -1; the assertion below shows the id is taken from the
		// server's answer.
		SaveData.Player().UserId = -1;
		SaveData.Player().Name = "勇者";
		SaveData.Save();

		var title = NewTitle();
		title.clickStart();
		Wait(() => title.m_login.activeSelf);
		Assert.Equal(u.Id, SaveData.Player().UserId);
		Assert.Equal(7, SaveData.Player().Money);
		Assert.Equal(1234, SaveData.Player().Point);
		Assert.Equal("勇者", SaveData.Player().Name);
		Assert.Equal(B64("勇者"), u.Name);
		// With the bonus window up, 1.5 s pass with no scene requested: the player stays on the
		// bonus screen.
		Engine.RunSeconds(1.5f);
		Assert.Empty(Engine.ScenesRequested);

		// A second start on the same day finds `LastLogin` already moved by the first login, so
		// there is no bonus and the title goes home.
		NewTitle().clickStart();
		Wait(() => Requested("home"));
		Assert.False(Requested("tresure"));

		// A `TresureTime` one hour ahead sends the start to the tresure scene and is copied into
		// the save.
		u.TresureTime = Server.Clock() + 3600;
		NewTitle().clickStart();
		Wait(() => Requested("tresure"));
		Assert.Equal(u.TresureTime, SaveData.Player().TresureTime);
		NoException();
	}

	[Fact]
	public void NewPlayerGetsAUuidAndTheTutorialAndResetClearsTheData()
	{
		// The count is kept to show that a new player's start creates no server user before the
		// tutorial.
		int users = Server.Users.Count;
		NewTitle().clickStart();
		Engine.Step();
		Assert.True(Requested("tutorial"));
		Assert.Equal(users, Server.Users.Count);
		string uuid = SaveData.Player().UUID;
		Assert.True(Guid.TryParse(uuid, out _));
		// Reloading proves the generated UUID was written to disk, not only held in memory.
		ReloadSave();
		Assert.Equal(uuid, SaveData.Player().UUID);

		// A nonzero `UserId` is saved first so the reset has something to clear; afterwards the
		// UUID is empty and the id is back to -1.
		SaveData.Player().UserId = 5;
		SaveData.Save();
		NewTitle().clickReset();
		Wait(() => Requested("title"));
		ReloadSave();
		Assert.Equal("", SaveData.Player().UUID);
		Assert.Equal(-1, SaveData.Player().UserId);
		NoException();
	}

	[Fact]
	public void TransferCodeShownOnTheOldDeviceMovesTheAccountToTheNewOne()
	{
		// Registers the dialog1 prefab that both the passcode display and the error paths
		// instantiate.
		Dialog1Prefab();
		var old = NewPlayer();
		NewTitle().clickTransfer();
		Wait(() => LastDialog() != null);
		// The passcode is cut out of the dialog text after its label; `\w+` stops at the first
		// character that is not a letter, digit or underscore.
		var code = Regex.Match(DialogText(LastDialog()), "Transfer Passcode:(\\w+)").Groups[1].Value;
		Assert.Equal(old.TransferCode, code);

		// A second player becomes the current save, standing for the new device; its UUID must end
		// up on the old account.
		var device = NewPlayer();
		string uuid = device.Uuid;
		var dialog = new GameObject("DialogTransfer");
		var input = Obj("InputField", Obj("Panel", dialog.transform).transform, typeof(InputField)).GetComponent<InputField>();
		var config = dialog.AddComponent<DialogTransferConfig>();
		// One step lets `DialogTransferConfig` find Panel/InputField before any text is typed.
		Engine.Step();
		input.text = "WRONG123";
		// `InputFieldName` copies the field's text into the config; `eventOk` sends what was
		// copied, so the order matters.
		config.InputFieldName();
		config.eventOk();
		// A wrong code opens a second dialog1 beside the passcode dialog, showing error_text2, and
		// leaves the saved id unchanged.
		Wait(() => Roots("dialog1(Clone)").Count() == 2);
		Assert.Equal(MASTER.GET_TEXT_M("error_text2"), DialogText(LastDialog()));
		Assert.Equal(device.Id, SaveData.Player().UserId);

		input.text = code;
		config.InputFieldName();
		config.eventOk();
		// The right code switches the save to the old account's id, and the server's old user now
		// carries the new device's UUID.
		Wait(() => SaveData.Player().UserId == old.Id);
		Assert.Equal(uuid, old.Uuid);
		ReloadSave();
		Assert.Equal(old.Id, SaveData.Player().UserId);
		NoException();
	}

	[Theory]
	[InlineData(40, "18%", "3")]
	[InlineData(1400000000, "0%", "100")]   // past the last step of the level table: the top level
	public void HeaderShowsTheServersMoneyPointsAndName(int exp, string per, string lv)
	{
		var u = NewPlayer();
		u.Money = 7; u.Point = 1234; u.Exp = exp; u.Name = B64("勇者");
		// `Header` finds its Text children by these names, so they must match exactly.
		var header = Obj("Header", new GameObject("Header").transform);
		var texts = new Dictionary<string, Text>();
		foreach (var n in new[] { "PlayerName", "GameMoney", "RealMoney", "Exp", "St" })
			texts[n] = Obj(n, header.transform, typeof(Text)).GetComponent<Text>();
		Obj("Lv", Obj("RankBase", header.transform).transform, typeof(Text));
		Obj("ExpGauge", header.transform, typeof(RectTransform), typeof(ExpGaugeHeader));
		header.AddComponent<Header>();

		// RealMoney equal to the server's `Money` (7) marks the answer's arrival; GameMoney shows
		// `Point` and the name is decoded from Base64.
		Wait(() => texts["RealMoney"].text == "7");
		Assert.Equal("1234", texts["GameMoney"].text);
		Assert.Equal("勇者", texts["PlayerName"].text);
		Assert.Equal(per, texts["Exp"].text);
		Assert.Equal(lv, header.transform.Find("RankBase/Lv").GetComponent<Text>().text);
		NoException();
	}

	[Fact]
	public void ItemListAllReplacesTheSavedItemsAndListsTheDressesNotWorn()
	{
		var u = NewPlayer();
		u.Items.Add(new GameServer.Item { Type = "dress", Id = 5, Value = 2 });
		u.Items.Add(new GameServer.Item { Type = "dress", Id = 8, Value = 1 });
		// The save holds dresses 3 and 5 while the server holds 5 and 8; loading the list replaces
		// the saved set with the server's, so 3 disappears.
		SaveData.Item().Add(3, "dress", 1);
		SaveData.Item().Add(5, "dress", 2);
		SaveData.Equip().Set(0, 5);
		SaveData.Save();
		Engine.Prefab("prefab/btn_itemlist", () => Obj("btn_itemlist", null, typeof(Image), typeof(btnItemList)));
		// `m_text` is the empty-list notice, hidden once the list has buttons.
		var empty = Obj("NoItem");
		var list = Obj("List", null, typeof(RectTransform), typeof(ItemListAll)).GetComponent<ItemListAll>();
		list.m_text = empty;

		Wait(() => list.transform.childCount > 0);
		Assert.Null(SaveData.Item().check(3, "dress"));
		Assert.Equal(2, SaveData.Item().check(5, "dress").value);
		Assert.Equal(new[] { 5, 8 }, list.GetComponentsInChildren<btnItemList>().Select(b => b.Id).OrderBy(i => i));
		Assert.False(empty.activeSelf);
		NoException();
	}

	[Fact]
	public void EquipDressListDropsTheEquipmentOfADressNoLongerOwned()
	{
		var u = NewPlayer();
		u.Items.Add(new GameServer.Item { Type = "dress", Id = 6, Value = 1 });
		SaveData.Item().Add(3, "dress", 1);
		// Slot 0 wears dress 3, which the server no longer has; after the list loads, the slot is
		// emptied and dress 6 is saved with value 1.
		SaveData.Equip().Set(0, 3);
		SaveData.Save();

		Obj("DressList", null, typeof(EquipDressList));
		Wait(() => SaveData.Item().check(6, "dress") != null);
		Assert.Null(SaveData.Item().check(3, "dress"));
		Assert.Null(SaveData.Equip().GetIndex(0));
		ReloadSave();
		Assert.Equal(1, SaveData.Item().check(6, "dress").value);
		NoException();
	}

	[Fact]
	public void ErrorAnswerFailedConnectionAndInvalidUserOpenDialog1()
	{
		Dialog1Prefab();
		// an error_code answer (unknown user): error_text<N>, back to the title
		SaveData.Player().UserId = 999999;
		SaveData.Save();
		Obj("DressList", null, typeof(EquipDressList));
		Wait(() => LastDialog() != null);
		Assert.Equal(MASTER.GET_TEXT_M("error_text1"), DialogText(LastDialog()));
		Assert.True(LastDialog().GetComponent<Dialog1>().IsBackTitle());
		UnityEngine.Object.Destroy(LastDialog());
		Engine.Step();

		// Opening a listener on port 0 reserves a free port; closing it at once leaves nothing
		// listening there, so a connection to it fails.
		var closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		// This listener stays open only to observe: `Pending` would turn true if the job had tried
		// to connect.
		var listening = new TcpListener(IPAddress.Loopback, 0);
		listening.Start();
		string url = Network.BaseUrl;
		try
		{
			// no server at the address: the connection's error
			Network.BaseUrl = "http://127.0.0.1:" + port + "/";
			NewPlayer();
			Obj("DressList", null, typeof(EquipDressList));
			Wait(() => LastDialog() != null);
			// A failed connection shows its own message, neither empty nor "Timed Out", and the
			// dialog does not lead back to the title.
			Assert.DoesNotContain(DialogText(LastDialog()), new[] { "", "Timed Out" });
			Assert.False(LastDialog().GetComponent<Dialog1>().IsBackTitle());
			UnityEngine.Object.Destroy(LastDialog());
			Engine.Step();

			// a user_id below 0 sends nothing
			Network.BaseUrl = "http://" + listening.LocalEndpoint + "/";
			// With `UserId` -1 the job stops before sending and shows its local message; 20 frames
			// give it time to have sent if it were going to.
			SaveData.Player().UserId = -1;
			SaveData.Save();
			Obj("DressList", null, typeof(EquipDressList));
			Engine.Run(20);
			Assert.Equal("ユーザー情報が不正です", DialogText(LastDialog()));
			Assert.False(listening.Pending());
		}
		finally
		{
			// Restoring the base URL and stopping the listener keeps later tests on the normal
			// server.
			Network.BaseUrl = url;
			listening.Stop();
		}
	}
}
