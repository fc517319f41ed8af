/*
 * Controls the training scene. Start creates the player character under m_icons and gives it the
 * combo object. Update watches the timer, and the first time it reads 0 it parses the score text
 * and sends it through ResultConnect to "User/mission_clear". connectResult saves, shows the
 * result panel when there is no error_code, and opens an item dialog when AddDressView is present.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OnigiriMain : MyBehaviour {
	public GameObject m_icons;
	public GameObject m_combo;
	public GameObject m_timer;
	public GameObject m_Result;
	public GameObject m_score;



	// Use this for initialization
	void Start () {
		timer = m_timer.GetComponent<BattleTimer>();
		GameObject prefabPlayerCharacter = (GameObject)Resources.Load ("prefab/player_onigiri");
		GameObject insPlayerCharacter = GameObject.Instantiate (prefabPlayerCharacter);
		insPlayerCharacter.SetActive(true);
		PlayerCharacterOnigiri plyrChr = insPlayerCharacter.GetComponent<PlayerCharacterOnigiri>();
		insPlayerCharacter.transform.SetParent(m_icons.transform);
		plyrChr.SetComboObject(m_combo);

	}
	bool end;
	BattleTimer timer;
	// Update is called once per frame
	void Update () {
		// Makes sure the result is sent only once.
		if (end) {
			return;
		}
		if (timer.timer == 0) {
			end = true;
			// int.Parse throws if the score text is not a plain integer.
			int e = int.Parse(m_score.GetComponent<Text> ().text);
			
			ResultConnect(e);
		}
	}
	public void ResultConnect(int _exp){
		Debug.Log("result connect:"+_exp);
		
		Hashtable hashtable = new Hashtable();
		hashtable.Add("user_id", SaveData.Player().UserId);
		
		
		//獲得経験値
		int score = 0; 
		// The tiers are: under 50 gives 0, 50 to 79 gives 1, 80 to 119 gives 2, and 120 or more
		// gives 3.
		if (_exp < 50) {
			score = 0;
		} else if (_exp < 80) {
			score = 1;
		} else if (_exp < 120) {
			score = 2;
		} else {
			score = 3;
		}

		// For example, Exp 2000 at tier 3 gives 12; tier 0, or a small Exp, is raised to the
		// minimum of 1.
		int _add_exp = (int)(SaveData.Player().Exp*0.002f*score);
		if (_add_exp < 1) {
			_add_exp = 1;
		}

		Debug.Log ("EXP:::" + _add_exp);

		hashtable.Add("add_exp",""+_add_exp);
		hashtable.Add("add_money",""+0);
		hashtable.Add("mission_id", 9999999);
		
		int score2 = int.Parse(m_score.GetComponent<Text> ().text);
		hashtable.Add("mission_score", score2);
		Connect("User/mission_clear",hashtable);
	}
	
	public void connectResult(string _text)
	{
		base.connectResult(_text);
		
		SaveData.Save();
		
		JSONObject j = new JSONObject(_text);
		
		if(!j.HasField("error_code")){
			//リザルト表示
			MissionResult mr = m_Result.GetComponent<MissionResult>();
			m_Result.SetActive(true);
			if(mr){
				
				int score2 = int.Parse(m_score.GetComponent<Text> ().text);
				mr.initTrainingResult(score2);
			}
			
		}
		if(j.HasField("AddDressView")){
			GameObject prefabResult = (GameObject)Resources.Load("prefab/gacha_result");
			GameObject obj = Instantiate(prefabResult); 
			obj.SetActive(true);
			// The dialog takes the item type as a string and the id as a number cast to int.
			this.createItemDialog(obj,j["AddDressView"]["type"].str,(int)j["AddDressView"]["id"].n);
			
		}
	}
}
