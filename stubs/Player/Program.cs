// Stand-in for the Unity player, the host program that loads the first scene and calls the scripts:
// it runs the engine stand-in's frame loop in real time, puts in the first scene's object and, on each
// scene load, the objects that scene's scripts need to start (scene files are engine assets and not
// part of the project: other scenes load empty). It prints the log and each scene asked for, and
// passes typed lines "<object name> <method> [argument]" on as SendMessage, as the scene's buttons
// would; "quit" (or the end of input) ends it.
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Engine.Reset();
int requested = 0;
var dialogs = new HashSet<Dialog1>();
Engine.Logged += line => Console.WriteLine("  " + line);
SceneManager.sceneLoaded += (scene, mode) =>
{
	Requested();
	Console.WriteLine("scene: " + scene.name);
	if (scene.name == "title") TitleScene();
	else Console.WriteLine("  (the " + scene.name + " scene's objects are not part of the project: it loads empty)");
};
Console.WriteLine("saved data: " + Application.persistentDataPath);
Engine.Prefab("prefab/dialog1", () =>
{
	var d = new GameObject("dialog1", typeof(Dialog1));
	Child(Child(Child(d, "Panel"), "Image"), "Text").AddComponent<Text>();
	return d;
});

// the first scene: the character art loader, kept across scenes, and its loading text
var loading = new GameObject("loading");
Child(loading, "Text").AddComponent<Text>();
var asset = new GameObject("AssetCharacter");
asset.AddComponent<LoadAsset>().m_loading = loading;

var typed = new BlockingCollection<string>();
new Thread(() => { string l; while ((l = Console.ReadLine()) != null) typed.Add(l); typed.CompleteAdding(); }) { IsBackground = true }.Start();
while (true)
{
	while (typed.TryTake(out var line))
	{
		var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) continue;
		if (words[0] == "quit") return;
		var target = GameObject.Find(words[0]);
		if (target == null || words.Length < 2) { Console.WriteLine("no object " + words[0] + " (type: <object name> <method> [argument], or quit)"); continue; }
		object arg = words.Length < 3 ? null : int.TryParse(words[2], out int i) ? i : words[2];
		target.SendMessage(words[1], arg);
	}
	if (typed.IsCompleted) return;
	Engine.Step();
	Requested();
	foreach (var d in UnityEngine.Object.FindObjectsOfType<Dialog1>().Where(dialogs.Add))
		Console.WriteLine("dialog: " + d.GetComponentInChildren<Text>()?.text);
	Thread.Sleep((int)(Engine.FrameTime * 1000));
}

// the title scene's object: Title with its login-bonus object and the DebugButton1 text
static void TitleScene()
{
	var title = new GameObject("Title");
	title.SetActive(false);
	var login = new GameObject("LoginBonus");
	login.SetActive(false);
	Child(Child(title, "DebugButton1"), "Text").AddComponent<Text>();
	title.AddComponent<Title>().m_login = login;
	title.SetActive(true);
}

void Requested()
{
	for (; requested < Engine.ScenesRequested.Count; requested++) Console.WriteLine("asked for scene: " + Engine.ScenesRequested[requested]);
}

static GameObject Child(GameObject parent, string name)
{
	var go = new GameObject(name);
	go.transform.SetParent(parent.transform, false);
	return go;
}
