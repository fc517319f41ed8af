/*
 * Tests drive the treasure hunt against a server whose clock is pinned to Now. They cover starting
 * it from the menu, the countdown timer, ending it through the timer or the finish button, the
 * treasure scene's chests and the gate's chest list. Each test builds its UI objects with Obj and
 * wires their fields by hand, then steps the engine until the server has answered, polling
 * now_time, Requested or pending requests. Checks read the server user, the saved player data, the
 * alarms and the scenes requested. The constructor swaps in the fixed clock and Dispose puts the
 * old one back.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The treasure hunt: started from the home menu after an ad, counted down, ended, and the
/// treasure scene with its chests. The server's clock is fixed for each test.</summary>
public class TresureTests : GameTest, IDisposable
{
	// today's clock, made odd: a float can't hold it (unix seconds come through a float only to a multiple of 128)
	static readonly int Now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() | 1;
	/// <summary>
	/// Six hours in seconds, 21600: starting a hunt must set its end to Now + Hunt, and the timer's
	/// gauge is secondsLeft divided by this.
	/// </summary>
	const int Hunt = 6 * 3600;
	/// <summary>
	/// the server's own clock, kept so Dispose can restore it
	/// </summary>
	readonly Func<long> m_Clock;

	public TresureTests() { m_Clock = Server.Clock; Server.Clock = () => Now; }
	/// <summary>
	/// the clock goes back before the base cleanup runs
	/// </summary>
	public new void Dispose() { Server.Clock = m_Clock; base.Dispose(); }

	/// <summary>
	/// result dialogs are found among root objects by their clone name
	/// </summary>
	static GameObject[] Results() => Roots("gacha_result(Clone)").ToArray();
	/// <summary>
	/// the item name the dialog shows
	/// </summary>
	static string Shown(GameObject d) => d.transform.Find("Panel/Name").GetComponent<Text>().text;

	/// <summary>
	/// a server user whose hunt ends secondsLeft after Now, with the same end in the local save so
	/// client and server agree; zero or negative means time is already up, and LangType 1 makes the
	/// asserted texts English
	/// </summary>
	static GameServer.User Hunter(int secondsLeft)
	{
		var u = NewPlayer();
		u.TresureTime = Now + secondsLeft;
		SaveData.Player().TresureTime = Now + secondsLeft;
		SaveData.Player().LangType = 1;
		return u;
	}

	// the timer text (TresureTime) in its panel, with its gauge and the result shown when time is up
	static TresureTime Timer(Transform canvas = null)
	{
		var panel = Obj("TimePanel", canvas, typeof(Image));
		var t = Obj("time", panel.transform, typeof(Text), typeof(TresureTime)).GetComponent<TresureTime>();
		t.m_gauge = Obj("gauge", panel.transform, typeof(Image));
		t.m_result = Obj("result", canvas, typeof(Image));
		// starts hidden so a test can see the timer turn it on when time is up
		t.m_result.SetActive(false);
		return t;
	}

	// the treasure scene: timer, icons holder (TresureIcon, one fixed child) and MainTresure's mini character
	static (TresureTime t, TresureIcon icons, MainTresure main) Scene()
	{
		// the chest the scene creates is an image carrying Takara
		Engine.Prefab("prefab/tresure/takara", () => Obj("takara", null, typeof(Image), typeof(Takara)));
		var canvas = Obj("Canvas", null, typeof(Image)).transform;
		var t = Timer(canvas);
		var icons = Obj("Icons", canvas, typeof(Image), typeof(TresureIcon)).GetComponent<TresureIcon>();
		// the fixed child, so chests are counted apart from it
		Obj("ground", icons.transform, typeof(Image));
		icons.m_time = t.gameObject;
		var main = Obj("Main", canvas, typeof(MainTresure)).GetComponent<MainTresure>();
		main.m_miniChara = Obj("mini", canvas, typeof(RawImage));
		main.m_icons = icons.gameObject;
		main.m_text = Obj("message", canvas, typeof(Text));
		return (t, icons, main);
	}
	static Takara[] Chests(TresureIcon icons) => icons.GetComponentsInChildren<Takara>();
	static Vector2 Pos(GameObject g) => ((RectTransform)g.transform).anchoredPosition;

	[Fact]
	public void TresureMenuStartsTheHuntAfterTheAdAndSetsTheAlarm()
	{
		var u = NewPlayer();
		SaveData.Player().LangType = 0;
		var menu = Obj("TresureMenu", null, typeof(TresureMenu)).GetComponent<TresureMenu>();
		Engine.Step();
		menu.connectInitTresure();
		// RunUntil returns false if 300 steps pass without the scene change
		Assert.True(Engine.RunUntil(() => Requested("tresure"), 300));

		Assert.Equal(1, Advertisement.shown);
		Assert.Equal(Now + Hunt, u.TresureTime);
		Assert.Equal(Now + Hunt, Serialize.Load<SavePlayerData>("SavePlayerData").TresureTime);
		var alarm = NotifyLocal.Alarms[NotifyLocal.ALARM_KEY_TRESURE];
		Assert.Equal("トレジャーが終了したよ！", alarm.Key);
		// the alarm's delay is counted from the game's time, so it lies between Hunt and Time.time
		// + Hunt
		Assert.InRange(alarm.Value, Hunt, Time.time + Hunt);
	}

	[Fact]
	public void TresureMenuSpeaksEnglishAndAFailedStartSetsNoAlarm()
	{
		Dialog1Prefab();
		// with no server user the start fails and shows dialog1 instead of changing scene
		SaveData.Player().UserId = 999;   // not known to the server
		SaveData.Player().LangType = 1;
		var menu = Obj("TresureMenu", null, typeof(TresureMenu)).GetComponent<TresureMenu>();
		Engine.Step();
		menu.connectInitTresure();
		Assert.True(Engine.RunUntil(() => Roots("dialog1(Clone)").Any(), 300));
		// one more second, so a late alarm or scene change would still be caught
		Engine.RunSeconds(1);
		Assert.Empty(NotifyLocal.Alarms);
		Assert.False(Requested("tresure"));

		// once a user exists the same menu succeeds, and LangType 1 gives the English alarm text
		NewPlayer();
		menu.connectInitTresure();
		Assert.True(Engine.RunUntil(() => Requested("tresure"), 300));
		Assert.Equal("Tresure has ended", NotifyLocal.Alarms[NotifyLocal.ALARM_KEY_TRESURE].Key);
	}

	[Fact]
	public void TimerCountsDownFromTheServersTime()
	{
		// 3661 seconds is 1 hour, 1 minute, 1 second, so the text reads 1:01:01 and the gauge
		// 3661/21600, about 0.1695
		Hunter(3661);
		var t = Timer();
		// now_time reaching Now shows the timer has the server's time
		Assert.True(Engine.RunUntil(() => t.now_time == Now, 300));
		Engine.Step();
		var text = t.GetComponent<Text>();
		Assert.Equal(" Remaining:1:01:01", text.text);
		Assert.Equal(3661f / Hunt, t.m_gauge.transform.localScale.x, 4);
		Engine.RunSeconds(1);
		Assert.Equal(" Remaining:1:01:00", text.text);
		Assert.False(t.m_result.activeSelf);
	}

	// ends the hunt through the timer, closes each ticket dialog and waits for the server's answer;
	// returns how many dialogs there were
	static int EndThroughTimer()
	{
		ResultPrefab();
		var t = Timer();
		Assert.True(Engine.RunUntil(() => t.now_time == Now, 300));
		t.connectEndTresure();
		int n = 0;
		// each pass waits for a result dialog or the home request; the loop stops on home or on a
		// timeout, and each dialog is closed before the next one may appear
		while (Engine.RunUntil(() => Results().Any() || Requested("home"), 300) && !Requested("home"))
		{
			var d = Results().Single();
			Assert.Equal("Lithograph", Shown(d));
			d.GetComponent<DialogGachaResult>().cancel();
			Engine.Step();
			n++;
		}
		Assert.True(Requested("home"));
		// nothing pending, so the server record is final before the caller reads it
		Assert.True(Engine.RunUntil(() => WWW.Pending == 0, 300));
		return n;
	}

	[Fact]
	public void EndingTheHuntEarlyGivesOneTicketThenHome()
	{
		var u = Hunter(100);
		Assert.Equal(1, EndThroughTimer());
		Assert.Equal(0, u.TresureTime);
		// a new player starts with 3, so one ticket gives 4
		Assert.Equal(3 + 1, u.Money);
	}

	[Fact]
	public void EndingTheHuntWhenTimeIsUpGivesThreeTickets()
	{
		// time exactly up: three tickets instead of one
		var u = Hunter(0);
		Assert.Equal(3, EndThroughTimer());
		Assert.Equal(3 + 3, u.Money);
	}

	[Fact]
	public void TresureFinishAsksFirstThenCancelsTheAlarmAndEndsTheHunt()
	{
		var u = Hunter(100);
		// an alarm set beforehand, so its cancel can be seen
		NotifyLocal.alarm("x", 100, NotifyLocal.ALARM_KEY_TRESURE);
		var f = Obj("Finish", null, typeof(TresureFinish)).GetComponent<TresureFinish>();
		f.m_dialog = Obj("dialog"); f.m_dialog.SetActive(false);
		f.m_finish = Obj("finish"); f.m_finish.SetActive(false);
		f.m_mini = Obj("mini"); f.m_btn = Obj("btn"); f.m_guard = Obj("guard");
		Engine.Step();

		f.eventTresure();   // time not up: the confirm dialog, nothing ended
		Engine.Run(10);
		Assert.True(f.m_dialog.activeSelf);
		Assert.Equal(Now + 100, u.TresureTime);
		Assert.Single(NotifyLocal.Alarms);

		// with the finish object active the call ends the hunt; the alarm goes at once, before any
		// step runs
		f.m_finish.SetActive(true);
		f.eventTresure();
		Assert.Empty(NotifyLocal.Alarms);
		Assert.True(Engine.RunUntil(() => !f.m_mini.activeSelf, 300));
		Assert.Equal(0, u.TresureTime);
		Assert.Equal(0, SaveData.Player().TresureTime);
		Assert.False(f.m_finish.activeSelf || f.m_btn.activeSelf || f.m_guard.activeSelf);
	}

	[Fact]
	public void TreasureSceneMovesTheCharacterOverTheGridAndAddsAChestEvery40Minutes()
	{
		// 21600 - 7201 = 14399 seconds left, so 7201 have passed: three whole 2400-second periods
		// and one second, hence three chests
		Hunter(Hunt - 3 * 2400 - 1);
		var (t, icons, main) = Scene();
		// the nine cells: x -230, 0, 230 by column, y -210, 0, 210 by row, each column 20 higher
		// than the last; r = 5 gives (230, 40)
		var cells = Enumerable.Range(0, 9).Select(r => new Vector2(-230 + 230 * (r % 3), -210 + 210 * (r / 3) + (r % 3) * 20)).ToList();
		Assert.True(Engine.RunUntil(() => t.now_time == Now, 300));
		Engine.Run(2);
		Assert.Equal(3, Chests(icons).Length);
		Assert.All(Chests(icons), c => Assert.Equal("ticket", c.m_item.type));
		Assert.Contains(Pos(main.m_miniChara), cells);
		// no message while the hunt runs; null counts as empty
		Assert.Equal("", main.m_text.GetComponent<Text>().text ?? "");

		var seen = new HashSet<Vector2>();
		// ten samples 300 frames apart; the character must stay on cells and move at least once
		for (int i = 0; i < 10; i++) { Engine.Run(300); seen.Add(Pos(main.m_miniChara)); }
		Assert.All(seen, p => Assert.Contains(p, cells));
		Assert.True(seen.Count > 1);
	}

	[Fact]
	public void TreasureSceneFullOfChestsEndsAndTappingThemAllGoesHome()
	{
		ResultPrefab();
		// already over, so all nine cells fill with chests
		Hunter(-1);
		var (t, icons, main) = Scene();
		Assert.True(Engine.RunUntil(() => t.now_time == Now, 300));
		Engine.Run(2);
		var chests = Chests(icons);
		Assert.Equal(9, chests.Length);
		Assert.Equal(9, chests.Select(c => Pos(c.gameObject)).Distinct().Count());
		// three tickets, the other six are items
		Assert.Equal(3, chests.Count(c => c.m_item.type == "ticket"));
		Assert.True(t.m_result.activeSelf);
		Assert.Equal("Tresure Finish！", main.m_text.GetComponent<Text>().text);
		// at the end the character sits at the centre
		Assert.Equal(Vector2.zero, Pos(main.m_miniChara));

		// the scene's end button: the hunt is reported, the timer panel goes, the chests stay to be picked up
		var f = Obj("Finish", null, typeof(TresureFinish)).GetComponent<TresureFinish>();
		// the finish button wired to the scene's own result, timer panel and character
		f.m_finish = t.m_result; f.m_btn = t.transform.parent.gameObject; f.m_mini = main.m_miniChara; f.m_guard = Obj("guard");
		Engine.Step();
		f.eventTresure();
		Assert.True(Engine.RunUntil(() => SaveData.Player().TresureTime == 0, 300));
		// stone count before the chests are opened
		int stones = SaveData.TempItem().check(0).value;
		foreach (var c in chests)
		{
			Assert.False(Requested("home"));
			c.eventTap();
			Engine.Step();
			var d = Results().Single();
			// item chests show Stone, ticket chests Lithograph
			Assert.Equal(c.m_item.type == "item" ? "Stone" : "Lithograph", Shown(d));
			d.GetComponent<DialogGachaResult>().cancel();
			// 1.5 seconds lets the chest's dialog close before the next tap
			Engine.RunSeconds(1.5f);
		}
		// home is requested once, only after the last chest
		Assert.Equal(new[] { "home" }, Engine.ScenesRequested);
		Assert.Equal(stones + 6, SaveData.TempItem().check(0).value);
	}

	[Fact]
	public void GateTresureOpensEachChestAndTheLastOneGoesHome()
	{
		ResultPrefab();
		var gate = Obj("Gate", null, typeof(GateTresure)).GetComponent<GateTresure>();
		for (int i = 0; i < 3; i++) Obj("chest" + i, gate.transform, typeof(Image));
		// index 0 is opened each time, so the names follow the order they were added
		gate.addItem("gold", 0); gate.addItem("dress", 10); gate.addItem("gold", 0);   // as GameMain adds them
		SaveData.Player().LangType = 1;
		Engine.Step();
		foreach (var name in new[] { "Gold", "Magic Style", "Gold" })
		{
			gate.btnTresure(0);
			Engine.Step();
			var d = Results().Single();
			Assert.Equal(name, Shown(d));
			d.GetComponent<DialogGachaResult>().cancel();
			Engine.RunSeconds(1.5f);
		}
		Assert.Equal(new[] { "home" }, Engine.ScenesRequested);
		// every opened item was taken off the list
		Assert.Empty(gate.items);
	}

	[Fact]
	public void NotifyTestSetsAndCancelsAnAlarm()
	{
		var n = Obj("Notify", null, typeof(NotifyTest)).GetComponent<NotifyTest>();
		n.Event();
		// Event sets alarm key 1 with its Japanese text; Event2 leaves no alarm
		Assert.Equal("アラームセット", NotifyLocal.Alarms[1].Key);
		n.Event2();
		Assert.Empty(NotifyLocal.Alarms);
	}
}
