/*
 * Covers the screen with a texture by raising its alpha, loads a scene by name or index, then
 * lowers the alpha again, all on a GameObject kept across the load and destroyed at the end. The
 * static Load overloads build a fresh object through InstantiateManually, and InstantiateWithLevel
 * clones a prefab; in both cases Start runs the sequence by itself. Fade only advances
 * percentFadeInOrOut, which OnGUI reads through showingPercent on every draw.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadTransition : MonoBehaviour {

	// フェードアウト/イン完了にかかる時間(秒）
	public float fadeOutSeconds;
	public float fadeInSeconds;
	public string levelIndexOrName = "0"; // ロードするシーン名（またはインデックス）
	public bool isIndex = true; // シーン名かシーンインデックスか

	public int guiDepth = -10; // 描画描画順。利い値の方が遅くに描画・手前に配置される

	public Color imageOpaqueColor = Color.white;
	public Color imageClearColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

	public Texture image; // 画面一杯に描画するイメージ

	public int  type;

	public float  count;

	private float percentFadeInOrOut;
	private bool fadingIn;

	// 表示中の割合。フェードアウト時は0から1に、フェードイン中は1から0に変化する
	private float showingPercent {
		get {
			// At 0.3 of the way through, a fade-in shows 0.7 and a fade-out shows 0.3.
			return fadingIn ? 1.0f - percentFadeInOrOut : percentFadeInOrOut;
		}
	}



	private IEnumerator Fade (bool fade_in , float seconds)
	{

		fadingIn = fade_in;
		percentFadeInOrOut = 0.0f;
		// Real time keeps the fade moving even when Time.timeScale is zero; clamping at 1 ends the
		// loop on the first frame past seconds.
		float startTime = Time.realtimeSinceStartup;
		do {
			yield return null;
			percentFadeInOrOut = Mathf.Min((Time.realtimeSinceStartup - startTime) / seconds, 1.0f);
		} while(percentFadeInOrOut < 1.0f);



	}

	/// <summary>
	/// Keeping the object across the load lets this same coroutine carry on into the new scene for
	/// the fade-in; with isIndex set, levelIndexOrName must parse as an int or int.Parse throws.
	/// </summary>
	private IEnumerator Start ()
	{
		// Don't Destroy when load new scene
		DontDestroyOnLoad(gameObject);

		// フェードアウト
		yield return StartCoroutine(Fade(false , fadeOutSeconds));
		// フェードアウト後1フレーム待つ
		yield return new WaitForEndOfFrame();
		yield return null; // IMEのキャンセル処理が入るため１フレーム待ち入れる
		// ロード
		if (isIndex)
			SceneManager.LoadScene(int.Parse(levelIndexOrName));
		else
			SceneManager.LoadScene (levelIndexOrName);

		yield return null;
		// フェードイン
		yield return null; // IMEのキャンセル処理が入るため１フレーム待ち入れる
		yield return StartCoroutine(Fade(true , fadeInSeconds));
		yield return null;
		// 自身を破棄
		Destroy(gameObject);
	}

	void OnGUI()
	{
		GUI.depth = guiDepth;
		if (image)
		{
		if(type == 0){
			GUI.color = Color.Lerp(imageClearColor, imageOpaqueColor, showingPercent);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), image);
		}else{
			// Draws the image at count times screen size, centred: with count 2 on a 1000-wide
			// screen the rect is 2000 wide and starts at x -500. This branch does not set
			// GUI.color.
			GUI.DrawTexture(new Rect(-Screen.width*count/2+Screen.width/2, -Screen.height*count/2+Screen.height-Screen.height/2, Screen.width*count, Screen.height*count), image);

		}
		}
		// count rises by 0.1 on each OnGUI call whatever the type, and OnGUI can be called more
		// than once per frame.
		count += 0.1f;
	}

	// 手動でインスタンス化。
	private static LoadTransition InstantiateManually (float secondsFade , Texture image , Color color , int type = 0)
	{
		// Start is not called during this method, so the fields set below are in place before the
		// transition begins.
		GameObject go = new GameObject("loadTransition", typeof(LoadTransition));
		LoadTransition obj = go.GetComponent<LoadTransition>();
		obj.fadeInSeconds = secondsFade;
		obj.fadeOutSeconds = secondsFade;
		obj.type = type;
		if (image)
		{
			obj.image = image;
		}
		obj.imageOpaqueColor = color;
		obj.imageClearColor = color;
		// Both colours share the given RGB and differ only in alpha, so the Lerp in OnGUI changes
		// only transparency.
		obj.imageOpaqueColor.a = 1.0f;
		obj.imageClearColor.a = 0.0f;
		return obj;
	}

	// 指定したシーンまでロードする
	public static LoadTransition Load (
		string levelName,
		float secondsFade,
		Texture image , Color color, int type = 0)
		{
		var instance = InstantiateManually(secondsFade, image, color , type);
		instance.isIndex = false;
		instance.levelIndexOrName = levelName;
		return instance;
	}

	public static LoadTransition Load (string levelName, float secondsFade = 0.5f)
	{
		// No image is passed, so OnGUI draws nothing while the fade timing and scene load still
		// run.
		return Load(levelName, secondsFade, null, Color.white, 0);
	}

	public static LoadTransition Load (
		int levelIndex,
		float secondsFade,
		Texture image , Color color)
		{
		var instance = InstantiateManually(secondsFade, image, color);
		instance.isIndex = true;
		instance.levelIndexOrName = levelIndex.ToString();
		return instance;
	}

	IEnumerator WaitUntilFinishedProc ()
	{
		// The loop has no exit of its own; it yields once per frame for as long as this component
		// keeps running its coroutines.
		while (true) {
			// ロードが完了するまで待機する
			yield return null;
		}
	}

	// シーンのロードが完了するまでブロックします。
	public YieldInstruction WaitUntilFinished ()
	{
		return StartCoroutine(WaitUntilFinishedProc());
	}

	// プレハブから作ったインスタンスを使いまわしたいとき用。シーン名で
	public static LoadTransition InstantiateWithLevel (LoadTransition prefab, string levelName)
	{
		// Instantiate copies the prefab's serialized settings, so only the target scene is set
		// here.
		var instance = Instantiate(prefab);
		instance.isIndex = false;
		instance.levelIndexOrName = levelName;
		return instance;
	}

	// プレハブから作ったインスタンスを使いまわしたいとき用。シーンインデックスで
	public static LoadTransition InstantiateWithLevel (LoadTransition prefab, int levelIndex)
	{
		var instance = Instantiate(prefab);
		instance.isIndex = true;
		instance.levelIndexOrName = levelIndex.ToString();
		return instance;
	}

}
