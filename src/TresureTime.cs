/*
 * Shows the countdown of a six-hour treasure run based on the server's time and runs the reward
 * dialogs at its end. Start asks the server for the current time. Each reply resets now_time,
 * which FixedUpdate then advances locally. After connectEndTresure, FixedUpdate shows reward
 * dialogs one at a time, then loads home once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class TresureTime : MyBehaviour
{
	public int end_time;

	public int now_time;

	int frame_counter;

	Text time;
	
	bool end;

	bool end2;

	public GameObject m_gauge;

	public GameObject m_result;

	public int dialog_view_count;

	GameObject m_dialog;
	
	// Use this for initialization
	void Start ()
	{
		time = GetComponent<Text> ();
		


		Hashtable po = new Hashtable ();
		
		po.Add ("user_id", SaveData.Player ().UserId);
		Connect ("User/checkTresure", po, false);
	}
	
	
	
	public void connectEndTresure(){
		Hashtable param = new Hashtable ();
		
		param.Add ("user_id", SaveData.Player ().UserId);
		Connect ("User/endTresure", param, false);
		end = true;
		dialog_view_count = 1;
		// Three reward dialogs are shown when the saved end time is not ahead of now_time, and one
		// otherwise.
		if (SaveData.Player ().TresureTime <= now_time) {
			dialog_view_count = 3;
		}
	}
	public void connectInitTresure(){
		Hashtable po = new Hashtable ();
	
		po.Add ("user_id", SaveData.Player ().UserId);
		Connect ("User/tresure", po, false);
	}
	public override void connectResult (string _text)
	{

		JSONObject p = new JSONObject (_text);
		if (p.HasField ("NowTime")) {
			now_time = (int)p ["NowTime"].n;
			frame_counter = 0;
			Debug.Log ("now_time:"+now_time);
		}
	}
	
	void FixedUpdate ()
	{
		if(end2){
			return;
		}
		// A new dialog is created only after the previous one is destroyed, and the timer stands
		// still while a dialog is open.
		if (end && m_dialog == null && dialog_view_count > 0) {
			GameObject obj = (GameObject)Resources.Load ("prefab/gacha_result");
			m_dialog = Instantiate (obj);
			m_dialog.SetActive (true);
			createItemDialog(m_dialog,"ticket",1,1);
			dialog_view_count--;
			return;
		}

		if (m_dialog) {
			return;
		}

		if (end) {
			LoadTransition.Load ("home", 0.5f, null, Color.white, 0);

			end2 = true;
		}
		frame_counter++;
		
		// now_time gains one every 50 steps, which is one second at Unity's default fixed step.
		if (frame_counter % 50 == 0) {
			now_time++;
		}

		if (SaveData.Player ().TresureTime > 0 && now_time > 0) {

			int nokori_sec = SaveData.Player ().TresureTime - now_time;
			if (nokori_sec < 0) {
				nokori_sec = 0;
			}
			if (nokori_sec == 0) {
				m_result.SetActive (true);
			} 
			// With 3725 seconds left the text shows 1:02:05. The gauge width is the fraction of
			// six hours left, 1 at the start and 0 at the end.
			int hour = nokori_sec/3600;
			int min = nokori_sec%3600/60;
			int sec = nokori_sec%60;
			
			time.text = MASTER.GET_TEXT_M ("at")+hour+
				":"+min.ToString("00")+
				":"+sec.ToString("00");

			float x = nokori_sec / (60.0f*60.0f*6.0f);
			
			scale (m_gauge, new Vector3(x,1,1));
		}
		
	}
	
}
