/*
 * Runs a three-position carousel for choosing a gacha, and a flow that grants a ticket after an
 * advert. Each frame, updateUI turns drag input from the base Scene into the angle m_rad, eases it
 * toward a multiple of 120 after release, lays out every rect and picks m_cur. updateGacha then
 * acts on flags set by button callbacks: GachaFlg from runGacha and AdFlg from addTicket. Server
 * replies return through connectResult, which opens a result dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GachaCursor : Scene {

	public GameObject[] rect;
	public int m_cur;
	/// <summary>
	/// Carousel angle in degrees, brought back into 0 to 360 each frame.
	/// </summary>
	float m_rad;
	/// <summary>
	/// Degrees still to travel to the snap target after release.
	/// </summary>
	float offset;

	public GameObject m_info;
	/// <summary>
	/// Set by a touch below 150 or above 920, so drags there do not turn the carousel; cleared on
	/// release.
	/// </summary>
	bool m_lock;
	bool GachaFlg{ get; set; }
	/// <summary>
	/// Advert state: 0 idle, 1 waiting for an advert to be ready, 2 advert shown and reward
	/// requested.
	/// </summary>
	int AdFlg{ get; set; }
	int AdWait{ get; set; }

	// Use this for initialization
	void Start () {
		Update ();
	}


	void compare(float a,float b){
	}

	/// <summary>
	/// Moves each child to the last sibling index in UIComparer order, so the child sorted last
	/// ends last and is drawn over the rest.
	/// </summary>
	[ContextMenu("Sort game object")]
	void Sort() {
		List<Transform> list = new List<Transform>();
		int cnt = transform.childCount;
		for (int i = 0; i < cnt; i++) {
			list.Add(transform.GetChild(i));
		}
		IComparer c = new UIComparer();
		list.Sort ((obj1, obj2) => c.Compare (obj1, obj2));
		foreach (Transform t in list) {
			t.SetSiblingIndex(cnt-1);
		}
	}
	void  updateUI(){
		TapOn ();
		if (m_tap_on) {
			if (m_tap_pos.y < 150 || m_tap_pos.y > 920) {
				m_lock = true;
			}
		}
		if (m_tap_off_frame && m_lock) {
			m_lock = false;
			m_tap_speed.x = 0;
			m_tap_speed.y = 0;
		}
		if (m_lock) { return; }

		// Fast flicks snap a whole step forward or back, slow ones snap to the nearest step; with
		// m_rad 250 the remainder is 10, so speed -3 gives offset 110 (target 360), and speed 3 or
		// a slow release gives -10.
		if (m_tap_off_frame) {
			if (m_tap_speed.x < -2) {
				offset = 120 - (m_rad % 120);
			} else if (m_tap_speed.x > 2) {
				offset = -(m_rad % 120);
			} else {
				float rad = (m_rad % 120);
				if (rad > 60) {
					offset = 120 - rad;
				} else {
					offset = -rad;
				}
			}
			m_tap_speed.x = 0;
			m_tap_speed.y = 0;
		}
		m_rad -= (m_tap_speed.x * 0.1f);

		if (m_rad < 0) {
			m_rad += 360;
		}
		// Each frame without a touch moves a fifth of the remaining offset (10 gives 2, leaving 8)
		// and zeroes it below 0.02; a touch cancels the snap.
		if (!m_tap_on) {
			if (offset != 0) {
				m_rad += offset * 0.2f;
				if(Mathf.Abs(offset) > 0.02f) {
					offset -= offset * 0.2f;
				} else {
					offset = 0;
				}
			}
		} else {
			if (offset != 0) {
				offset = 0;
			}
		}

		m_rad %= 360;

		// Items sit 120 degrees apart on a circle of radius 300, flattened to a fifth vertically
		// and larger lower down; at m_rad 0, rect[1] gets n 180, lands at (0, -10) with scale
		// 0.82.
		for (int i = 0; i < rect.Length; i++) {
			int n = (int)m_rad + i * 120 + 60;
			n = n % 360;
			float y = Mathf.Cos (n / 180f * Mathf.PI) * 300;
			float x = Mathf.Sin (n / 180f * Mathf.PI) * 300;
			position_rect (rect [i], x, y * 0.2f + 50);
			scale_rect (rect [i], 0.52f + y * -0.001f);
		}
		// Below 60 or above 300 selects 1, above 180 up to 300 selects 3, and 60 to 180 selects 2.
		if (m_rad < 60 || m_rad > 300) {
			m_cur = 1;
		} else if (m_rad > 180) {
			m_cur = 3;
		} else {
			m_cur = 2;
		}
		Sort ();
	}

	void updateGacha(){

		if (GachaFlg) {
			Debug.Log ("GachaId:" + m_cur);
			runGachaExec (m_cur);
			GachaFlg = false;
		}


		if (AdFlg == 1) {
			if (Advertisement.isReady ()) {
				AdFlg = 2;
				Advertisement.Show (); //動画再生

				Hashtable parameter = new Hashtable();
				parameter.Add("user_id", SaveData.Player().UserId);
				parameter.Add("session", SaveData.Player().Session+StringUtils.GeneratePassword(20));
				Connect("User/add_gamemoney", parameter);
			}
			AdWait++;
			// After more than 300 frames without an advert, an apology dialog opens and the state
			// returns to idle so addTicket can start again.
			if (AdWait > 30*10) {
				// 見れなかった時はお詫びダイアログ
				GameObject dialog_sorry = (GameObject)Resources.Load ("prefab/dialog/dialog_sorry");
				GameObject obj = Instantiate (dialog_sorry);
				obj.SetActive (true);
				AdFlg = 0;
			}
		}
	}

	// Update is called once per frame
	void Update () {

		updateUI ();
		updateGacha ();

		SetString setString = m_info.GetComponent<SetString> ();
		if (setString) {
			setString.setString ("gacha_info" + m_cur);
		}
	}

	public void setGachaDialog(GameObject dialog,string _result){
		Debug.Log ("GachaDialog::"+_result);
		JSONObject res_json = new JSONObject (_result);
		JSONObject result = res_json ["GachaResult"];
		int iid = int.Parse( result ["item_id"].str );
		string itype = result ["item_type"].str;
		DialogGachaResult dgr = dialog.GetComponent<DialogGachaResult> ();

		foreach (Transform child in dialog.transform) {
			if (child.name == "Panel") {
				foreach (Transform c in child) {
					switch (c.name) {
					case "Name":
						Text nameText = c.GetComponent<Text> ();
						Debug.Log ("keyword:" + result ["item_type"].str + result ["item_id"].str);
						// The master key is item_type followed by item_id, e.g. "dress" and "3"
						// give "dress3".
						nameText.text = MASTER.GET_DRESS_M (result ["item_type"].str + result ["item_id"].str).Name;
						dgr.Name = nameText.text;
						break;
					case "Info":
						Text infoText = c.GetComponent<Text> ();
						infoText.text = MASTER.GET_DRESS_M (result ["item_type"].str + result ["item_id"].str).Info;
						break;
					case "icon":
						Image icon = c.GetComponent<Image> ();
						switch (itype) {
						case "dress":
							icon.sprite = Resources.Load<Sprite> ("dress/weapon_a" + (iid).ToString ("00"));
							break;
						case "summon":
							icon.sprite = Resources.Load<Sprite> ("item/weapon_seirei_" + (iid).ToString ("00"));
							break;
						}
						break;
					default:
						break;
					}
				}
			}
		}
	}

	public void addTicket(){
		// Only starts from idle, so taps while waiting or watching do not reset the counter.
		if (AdFlg == 0) {
			AdFlg = 1;
			AdWait = 0;
		}
	}

	public void addTicketDbg(){
		Hashtable parameter = new Hashtable();
		parameter.Add("user_id", SaveData.Player().UserId);
		Connect("User/add_gamemoney", parameter);
	}

	public void connectResult(string _text){

		AdFlg = 0;

		base.connectResult (_text);

		JSONObject json = new JSONObject(_text);

		// A reply without GachaResult is shown as one ticket gained.
		if(json.HasField("GachaResult")){
			GameObject gacha_result = (GameObject)Resources.Load ("prefab/gacha_result");
			GameObject obj = Instantiate (gacha_result);
			obj.SetActive (true);
			setGachaDialog (obj, _text);
		} else {
			GameObject gacha_result = (GameObject)Resources.Load ("prefab/gacha_result");
			GameObject obj = Instantiate (gacha_result);
			obj.SetActive (true);
			createItemDialog (obj, "ticket", 1, 1);
			Debug.Log ("ｶﾞﾁｬゲット");
		}

		Header header = getHeaderScript ();
		if (header != null) {
			header.Refresh ();
		}
	}

	public void runGachaExec(int _id){
		if (SaveData.Player().Money > 0) {
			Hashtable parameter = new Hashtable ();
			parameter.Add ("user_id", SaveData.Player ().UserId);
			parameter.Add("gacha_id",string.Empty+_id);
			parameter.Add("pay","ticket");
			Connect ("gacha/gacha", parameter);
		}
	}

	public void runGacha(){
		Debug.Log ("runGacha==========");

		// Needs a balance above zero and fewer than 15 dresses; a zero balance gets the no-money
		// text, any other failure the limit text.
		if (SaveData.Player ().Money > 0 && SaveData.DressNum () < 15) {
			GameObject gacha_scene;
			gacha_scene = (GameObject)Resources.Load ("prefab/gacha_scene");
			Instantiate (gacha_scene);
			GachaFlg = true;
		} else {
			GameObject obj = (GameObject)Resources.Load ("prefab/dialog1");
			GameObject dialog = Instantiate (obj);
			dialog.SetActive (true);

			if (SaveData.Player ().Money == 0) {
				dialog.SendMessage ("setText", MASTER.GET_TEXT_M ("gacha_no_money"));
			} else {
				dialog.SendMessage ("setText", MASTER.GET_TEXT_M ("gacha_max"));
			}
		}
	}
}
