/*
 * Drives the treasure screen and the ad-gated ways into it. TresureIcon reads the remaining time
 * held by a TresureTime component and spawns reward icons on a shifted 3x3 grid. It returns home
 * once the timer is hidden and no icons remain. TresureMenu waits for an ad, shows it, then either
 * asks the server to start a run or loads training, and gives up after a time limit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TresureIcon : MyBehaviour
{
	public GameObject m_time;

	public bool end;

	public int offset;

	// Use this for initialization
	void Start ()
	{
		offset = Random.Range (0, 9);
	}

	int getIconNum() {

		int num = 0;

		TresureTime tr = m_time.GetComponent<TresureTime> ();

		int nokori_sec = SaveData.Player ().TresureTime - tr.now_time;
		// If either time is 0 there are no icons. Otherwise elapsed seconds are divided by 2400.
		// With 3 hours left, 10800 seconds have elapsed, giving 4 icons, and an expired run gives
		// 9.
		if (SaveData.Player ().TresureTime == 0 || tr.now_time == 0) {
			return 0;
		}
		if (nokori_sec <= 0) {
			num = 9;
		} else {


			//6時間
			int heijyun_sec = 6*60*60 - nokori_sec;

			int oki = 60*40;

			num = heijyun_sec / oki;
		}

		return num;
	}

	// Update is called once per frame
	void Update ()
	{
		if (end) {
			return;
		}
		// max counts children minus one. The first three icons spawned are tickets and later ones
		// are items.
		int max = transform.childCount - 1;
		while (getIconNum () > max) {

			GameObject obj = (GameObject)Resources.Load ("prefab/tresure/takara");
			GameObject obj2 = Instantiate (obj);
			obj2.SetActive (true);
			obj2.transform.SetParent (transform);
			scale_rect (obj2, 1);

			ItemData icon_temp = new ItemData ();
			if (max < 3) {
				icon_temp.id = 1;
				icon_temp.type = "ticket";
			} else {
				icon_temp.type = "item";
				icon_temp.id = 0;
			}
			obj2.SendMessage ("setValue", icon_temp);
			// The slot is (offset + index) % 9. Its column slot%3 sets x to -230, 0 or 230, its
			// row slot/3 sets y to -220, -10 or 200, and y rises 20 per column. Offset 4 with
			// index 0 gives slot 4 at (0, 10).
			int splus = (offset + max) % 9;
			position_rect (obj2, -230 + 230 * (splus % 3), -220 + 210 * (splus / 3) + (splus % 3) * 20);

			max = transform.childCount - 1;
		}

		if (!m_time.transform.parent.gameObject.activeSelf && max <= 0) {
			LoadTransition.Load ("home", 0.5f, null, Color.white, 0);
			end = true;
		}
	}
}

public class TresureMenu : MyBehaviour
{   
	int AdFlg{
		get;
		set;
	}
	int AdWait {
		get;
		set;
	}
	int Type{
		get;
		set;
	}
 	// Use this for initialization
	void Start ()
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// AdFlg 1 means waiting for a ready ad. 2 means it was shown; for treasure it then waits
		// for the server reply, which resets it to 0.
		if (AdFlg == 1) {
			if (Advertisement.isReady ()) {
				AdFlg = 2;
				Advertisement.Show ();
				if(Type == 1){
					Hashtable po = new Hashtable ();
					
					po.Add ("user_id", SaveData.Player ().UserId);
					Connect ("User/tresure", po, false);
				}else if(Type == 2){
					LoadTransition.Load("onigiri",0.5f,null,Color.white,0);
					AdFlg = 0;
				}
			}
			AdWait++;
			// After more than 300 updates without a ready ad, the apology dialog opens and the
			// attempt is abandoned.
			if (AdWait > 60*5) {
				
				GameObject GameWindow = (GameObject)Resources.Load("prefab/dialog/dialog_sorry");
				GameObject obj = Instantiate(GameWindow);
				obj.SetActive(true);
				AdFlg = 0;
			}
		}
	}
	public void connectInitTresure(){
		AdFlg = 1;
		Type = 1;
		AdWait = 0;

	}
	
	public void connectInitTraning(){

		int ad = Random.Range (0, 100);
		// Draws 0 to 99, so about one call in ten shows an ad before training.
		if (ad < 10) {
			AdFlg = 1;
			Type = 2;
			AdWait = 0;
		} else {
			LoadTransition.Load("onigiri",0.5f,null,Color.white,0);
		}
	}

	public override void connectResult (string _text)
	{
		base.connectResult (_text);
		
		if(Type == 1 && SaveData.Player().TresureTime > 0){


			if(SaveData.Player().LangType == 0){
				NotifyLocal.alarm ("トレジャーが終了したよ！", 60*60*6, NotifyLocal.ALARM_KEY_TRESURE);
			}else{
				NotifyLocal.alarm ("Tresure has ended", 60*60*6, NotifyLocal.ALARM_KEY_TRESURE);
			}

			LoadTransition.Load ("tresure", 0.5f, null, Color.white, 0);
		}
		AdFlg = 0;
	}
}
