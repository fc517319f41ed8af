/*
 * Posts one form to the server at BaseUrl plus the path as a coroutine on the owning
 * MonoBehaviour. When it ends, OnDone gets the response if the error is empty and OnFail gets it
 * otherwise. Once Timeout seconds of real time have passed, only OnDisposed is called.
 */
using UnityEngine;
using System.Collections;

//サーバー通信
//Request()で所有者のコルーチンからPOSTし、終わったらOnDone/OnFail、時間切れならOnDisposedを呼ぶ
public class Network {

	//サーバーのアドレス(環境変数GAME_SERVER_URLで変えられる)
	public static string BaseUrl = System.Environment.GetEnvironmentVariable ("GAME_SERVER_URL") ?? "http://127.0.0.1:5080/";

	public System.Action<WWW> OnDone;
	public System.Action<WWW> OnFail;
	public System.Action OnDisposed;
	public float Timeout = 10f;

	MonoBehaviour m_owner;
	string m_path;
	WWWForm m_form = new WWWForm ();

	public Network(MonoBehaviour owner, string path){
		m_owner = owner;
		m_path = path;
	}

	public void AddData(string key, string value){
		m_form.AddField (key, value);
	}

	/// <summary>
	/// StartCoroutine runs Post up to its first yield, so the form is built into the request here
	/// and AddData calls made afterwards are not sent.
	/// </summary>
	public void Request(){
		m_owner.StartCoroutine (Post ());
	}

	IEnumerator Post(){
		string url = BaseUrl.TrimEnd ('/') + "/" + m_path;
		WWW www = new WWW (url, m_form);
		float start = Time.realtimeSinceStartup;
		while (!www.isDone) {
			if (Time.realtimeSinceStartup - start > Timeout) {
				if (OnDisposed != null) OnDisposed ();
				yield break;
			}
			yield return null;
		}
		if (string.IsNullOrEmpty (www.error)) {
			if (OnDone != null) OnDone (www);
		} else {
			if (OnFail != null) OnFail (www);
		}
	}
}
