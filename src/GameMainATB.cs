/*
 * Battle controller for the ATB tutorial stage, built on GameMain. Awake takes the stage from
 * GLOBAL.SelectStage or 9001, and only turns enemies on when the "tutorial_atb2" event is already
 * recorded. Update tests the m_Enemies object itself, so the result starts once that object is
 * destroyed. Result skips timer and item handling, and ResultConnect replaces the exp reward with
 * a share of the player's own exp.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections;

public class GameMainATB : GameMain
{
	public GameObject tutorial;
	public GameMainATB ()
	{

	}

	void Awake ()
	{

		if (GLOBAL.SelectStage > 0) {
			m_current_mission_id = GLOBAL.SelectStage;
		} else {
			m_current_mission_id = 9001;
			GLOBAL.SelectStage = m_current_mission_id;
		}

		if (SaveData.Player ().checkEvent ("tutorial_atb2")) {
			// もう実行済みなら、そもそも消滅させる
			tutorial.SetActive( false);
			m_Enemies.SetActive (true);
		} else {
			m_Enemies.SetActive (false);
		}


		Debug.Log ("★GameMain AWAKE stage=★:" + GLOBAL.SelectStage);
	}

	void LoadStageData (string _name)
	{
	}

	void Update ()
	{
		if (m_end) {
			return;
		}

		bool flg = true;
		// Unity objects test false once destroyed.
		if (m_Enemies) {
			flg = false;
		}

		if (flg) {
			print ("aaa:" + m_Enemies);
			m_end = true;
			AudioSource asrc = this.GetComponent<AudioSource> ();
			asrc.Stop ();

			bool clear = true;
			if (m_Enemies) {
				clear = false;
				GLOBAL.SelectStage = -1;
			}
			Result (clear, m_holein);
		}
	}

	public void ResultConnect (int _exp, int _money, ArrayList _break)
	{

		foreach (int iid  in _break) {
			println("壊れた装備:"+iid);
			// 確認して、一致する装備が居たら削除
			for (int i = 0; i < 20; i++) {
				EquipData eq = SaveData.Equip().GetIndex (i);
				if (eq != null) {
					if (eq.DressId == iid) {
						SaveData.Equip().deleteIndex(i);
						break;
					}
				}
			}
		}

		Debug.Log ("クリア通信");

		// Exp is 1% of the player's exp with a floor of 10, capped at 300 per broken dress when
		// any broke: exp 500 gives 10, exp 25000 gives 250, and exp 50000 with one break gives
		// 300.
		_exp = (int)(SaveData.Player ().Exp * 0.01f);
		if (_exp < 10) {_exp = 10;}
		if (_break.Count > 0) {
			if (_exp > 300 * _break.Count) {
				_exp = 300 * _break.Count;
			}
		}
		// Kept in m_mission_exp so connectResult shows this value on the result panel.
		m_mission_exp = _exp;

		Hashtable parameter = new Hashtable ();
		parameter.Add ("user_id", SaveData.Player ().UserId);
		parameter.Add ("add_exp", "" + _exp);
		parameter.Add ("add_money", "" + _money);
		parameter.Add ("break_dresses", _break);
		parameter.Add ("mission_id", m_current_mission_id);
		parameter.Add ("mission_counter", m_holein);
		Connect ("User/mission_clear", parameter);

	}

	public void Result (bool _clear, int _hole)
	{

		if (m_current_mission_id > 0) {
			// Records progress with the exp total from before ResultConnect replaces it.
			SaveData.Mission ().Update (m_current_mission_id, m_mission_exp, _hole, m_getitems);
		}

		GLOBAL.BattleUseItem.Clear ();

		ResultConnect (m_mission_exp, m_mission_money, m_breaklist);
	}
}
