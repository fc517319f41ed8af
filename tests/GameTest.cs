using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world: no objects, empty PlayerPrefs in a new folder,
/// SaveData reloaded, the game's globals at their start values, and the stand-in server (one for the
/// run, on a free loopback port) as Network's address.</summary>
public abstract class GameTest : IDisposable
{
	static Microsoft.AspNetCore.Builder.WebApplication s_Server;
	protected static GameServer.Game Server;
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		if (s_Server == null)
		{
			s_Server = GameServer.Server.Start("http://127.0.0.1:0");
			Server = (GameServer.Game)s_Server.Services.GetService(typeof(GameServer.Game));
			Network.BaseUrl = s_Server.Urls.First() + "/";
		}
		Server.Rng = new System.Random();
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Engine.Reset();
		NotifyLocal.Alarms.Clear();
		GLOBAL.SelectStage = -1; GLOBAL.MainState = STATE.NONE; GLOBAL.BattleUseItem.Clear(); GLOBAL.BattleCombo = 0;
		ReloadSave();
	}

	public void Dispose()
	{
		if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
	}

	/// <summary>Drops the save data in memory and loads it again from PlayerPrefs, as a new start does.</summary>
	protected static void ReloadSave()
	{
		foreach (var f in typeof(SaveData).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
		SaveData.Load();
	}

	protected static string ServerUrl => s_Server.Urls.First();

	/// <summary>A server Rng whose every draw is the given percent of its range.</summary>
	protected sealed class FixedDraw(int percent) : System.Random { public override int Next(int maxValue) => maxValue * percent / 100; }

	/// <summary>A user made on the stand-in server and saved as the player.</summary>
	protected static GameServer.User NewPlayer(string uuid = null)
	{
		var u = new GameServer.User { Id = Server.Users.Count + 1, Uuid = uuid ?? Guid.NewGuid().ToString(), Money = 3, Point = 500 };
		lock (Server) Server.Users.Add(u);
		SaveData.Player().UserId = u.Id;
		SaveData.Player().UUID = u.Uuid;
		SaveData.Save();
		return u;
	}

	/// <summary>A scene object with the given components under an optional parent (a UI object when any is a UI type).</summary>
	protected static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name);
		if (components.Any(t => typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(t))) go.AddComponent<RectTransform>();
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>The dialog1 prefab with its Panel and text, as Connect and the alerts load it.</summary>
	protected static GameObject Dialog1Prefab() => Engine.Prefab("prefab/dialog1", () =>
	{
		var d = Obj("dialog1", null, typeof(Dialog1));
		var panel = Obj("Panel", d.transform);
		var image = Obj("Image", panel.transform, typeof(Image));
		Obj("Text", image.transform, typeof(Text));
		return d;
	});

	// prefab/gacha_result as the result jobs fill it: Panel with Name, Info and icon.
	protected static GameObject ResultPrefab() => Engine.Prefab("prefab/gacha_result", () =>
	{
		var d = Obj("gacha_result", null, typeof(DialogGachaResult));
		var panel = Obj("Panel", d.transform, typeof(Image));
		Obj("Name", panel.transform, typeof(Text));
		Obj("Info", panel.transform, typeof(Text));
		Obj("icon", panel.transform, typeof(Image));
		return d;
	});

	protected static bool Requested(string scene) => Engine.ScenesRequested.Contains(scene);
	protected static IEnumerable<GameObject> Roots(string name) => UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == name);
}
