/*
 * Runs the login-bonus screen. Start disables the icon buttons whose index the player has already
 * claimed. eventIcon posts a claim to the server and records it locally, and connectResult builds
 * the reward dialog from the reply. Once a reply has arrived and that dialog has been destroyed,
 * Update moves on a single time: to the treasure scene if treasure time remains, otherwise to
 * home.
 */
using UnityEngine;
using System.Collections;

public class LoginBonus : MyBehaviour {
	bool m_connect;
	public GameObject m_dialog;
	bool m_trans;
	public LoginBonus(){

	}

	void Start () {
		m_trans = false;
		SaveData.Load ();
		Transform trans = GetTransformFromName (this.transform, "Icons");
		if(trans){
			int i = 0;
			// Icons are matched to claim indexes by child order, so the first child under Icons is
			// index 0.
			foreach(Transform child in trans.transform){
				UnityEngine.UI.Button button = child.GetComponent<UnityEngine.UI.Button> ();
				if (SaveData.Player ().checkLogin (i)) {
					button.interactable = false;
				}
				i++;
			}
		}
	}
	public void connectResult(string _text){
		base.connectResult (_text);
		JSONObject json = new JSONObject (_text);
		// Each event flag is added only once and saved straight away; both checks depend on the
		// same clearMission(10) condition, so they trigger together.
		if (!SaveData.Player ().checkEvent ("mission_shop") && SaveData.clearMission (10)) {
			SaveData.Player ().EventFlg.Add ("mission_shop");
			this.println ("ショップが召還されました");
			SaveData.Save ();
		}
		if (!SaveData.Player ().checkEvent ("mission_atb") && SaveData.clearMission (10)) {
			SaveData.Player ().EventFlg.Add ("mission_atb");
			this.println ("強敵が召還されました");
			SaveData.Save ();
		}
		Debug.Log ("_text:" + _text + ":" + json.HasField ("LoginBonusResult"));
		if (json.HasField ("LoginBonusResult") && !json ["LoginBonusResult"].IsNull) {
			GameObject prefab = Resources.Load ("prefab/gacha_result") as GameObject;
			this.m_dialog = GameObject.Instantiate (prefab);
			this.m_dialog.SetActive (true);	
			this.setLoginItemDialog (this.m_dialog, _text);
			m_connect = true;
		} else {
			this.println("ERROROR");
		}
		Header header = getHeaderScript ();
		if (header) {
			header.Refresh ();
		}
	}
	public void eventIcon(int _index){
		if (!m_connect) {
			System.Collections.Hashtable postData = new System.Collections.Hashtable ();
			postData.Add ("user_id", SaveData.Player ().UserId);
			postData.Add("index",_index);
			Connect("gacha/loginbonus", postData, false);
		}
		SaveData.Player ().LoginBonus.Add (_index);
		SaveData.Save ();
	}
	// Update is called once per frame
	void Update () {
		// m_trans stops the scene load from being requested again on later frames while the
		// transition runs.
		if ((m_connect==true) && this.m_dialog == null && !m_trans){
			if (SaveData.Player ().TresureTime > 0) {
				LoadTransition.Load ("tresure");
			} else {
				LoadTransition.Load ("home");
			}
			m_trans = true;
		}
	}
}
