/*
 * EnemyStageData scales an enemy's base stats by stage level. GameMain takes the mission id from
 * GLOBAL.SelectStage and builds the stage: loadData places enemies and totals their exp and money,
 * then loadEnemyData spawns monsters under m_Enemies, gives the boss a stage-specific AI list and
 * plays a stage event once per save. Update waits until m_Enemies is empty with no game-over
 * dialog. Result then adjusts rewards by the timer and settles items, and ResultConnect removes
 * broken equipment locally and posts mission_clear. The reply lands in connectResult, which opens
 * the result panel.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;


public class EnemyStageData
{
	public string id;
	public int lv;
	public int x;
	public int y;
	public ENEMY_BASE_DATA enemy;

	public EnemyStageData (ENEMY_BASE_DATA _base, int _lv)
	{
		id = _base.Icon;
		lv = _lv;
		x = 0;
		y = 0;
		enemy = _base;
	}

	/// <summary>
	/// Each stat is base plus the truncated base times level times 0.3, e.g. Hp 100 at lv 3 gives
	/// 100 + 90 = 190.
	/// </summary>
	public int getHp ()
	{
		return enemy.Hp + (int)(lv * enemy.Hp * 0.3f);
	}

	public int getAtk ()
	{
		return enemy.Atk + (int)(lv * enemy.Atk * 0.3f);
	}

	public int getExp ()
	{
		return enemy.Exp + (int)(lv * enemy.Exp * 0.3f);
	}

	public int getMoney ()
	{
		return enemy.Money + (int)(lv * enemy.Money * 0.3f);
	}

	public UseItem getItem(){
		// An int Range gives 0 to 99, so five values in a hundred yield an item and the rest
		// return null.
		int num = UnityEngine.Random.Range(0,100);
		if (num < 5) {
			UseItem res = null;
			switch (num) {
			case 0:
				res = new UseItem ("item0", 3, 0);
				break;
			case 1:
				res = new UseItem ("item0", 6, 0);
				break;
			case 2:
				res = new UseItem ("item0", 9, 0);
				break;
			case 3:
				res = new UseItem ("item1", 3, 1);
				break;
			case 4:
				res = new UseItem ("item2", 3, 2);
				break;
			default:
				res = new UseItem ("item1", 1, 1);
				break;
			}
			return res;
		}
		return null;
	}
}

public class GameMain : MyBehaviour
{
	public struct StageData
	{
		public string name;
		public EnemyStageData[] enemies;
	}

	public GameObject m_Result;
	public GameObject m_Gauge;
	public GameObject m_Enemies;
	public GameObject m_Hole;
	public GameObject m_Timer;

	public int m_current_mission_id;
	protected int m_mission_exp;
	protected int m_mission_money;
	/// <summary>
	/// Counted through AddHolein and sent as mission_counter.
	/// </summary>
	protected int m_holein;
	protected bool m_end;

	protected ArrayList m_getitems = new ArrayList ();
	/// <summary>
	/// Dress ids reported by dressBreak, plus 10000 for each item3 used in a cleared battle.
	/// </summary>
	protected ArrayList m_breaklist = new ArrayList ();

	public void AddHolein()
	{
		m_holein++;
	}

	// Use this for initialization
	void Awake ()
	{
		// Without a selected stage, falls back to mission 9999 and writes it back to
		// GLOBAL.SelectStage.
		if (GLOBAL.SelectStage > 0) {
			m_current_mission_id = GLOBAL.SelectStage;
		} else {
			m_current_mission_id = 1;
			m_current_mission_id = 9999;
			GLOBAL.SelectStage = m_current_mission_id;
		}
        Debug.Log("★GameMain AWAKE stage=★:" + GLOBAL.SelectStage);
    }

	void Start ()
	{
		m_holein = 0;
		LoadStageData ("stage" + m_current_mission_id);
	}

	public void dressBreak (int id)
	{
		Debug.Log ("これが壊れた:" + id);
		m_breaklist.Add (id);
	}

	/// <summary>
	/// Fills three treasure slots: dress 10 in the middle when the reply has AddDressView,
	/// otherwise gold in all three.
	/// </summary>
	public void connectResultDetail (JSONObject json)
	{
		Debug.Log ("詳細処理なし");
		GateTresure gt = m_Result.GetComponentInChildren<GateTresure> ();
		if (gt) {
			if (json.HasField ("AddDressView")) {
				gt.addItem ("gold"	 , 0);
				gt.addItem ("dress"	 , 10);
				gt.addItem ("gold"	 , 0);
			} else {
				gt.addItem ("gold"	 , 0);
				gt.addItem ("gold"	 , 0);
				gt.addItem ("gold"	 , 0);
			}
		}
	}

	public void connectResult (string _text)
	{
		base.connectResult (_text);
		SaveData.Save ();
		JSONObject json = new JSONObject (_text);
		if (!json.HasField ("error_code")) {
			MissionResult mr = m_Result.GetComponent<MissionResult> ();
			m_Result.SetActive (true);
			connectResultDetail (json);
			Debug.Log ("経験地:" + m_mission_exp+":"+m_mission_money+" SAVE:"+SaveData.Player().Exp);
			if (json.HasField ("view_add_item_id")) {
				// The item number is the id with "item" removed, e.g. "item2" gives 2.
				UseItem item = new UseItem (json ["view_add_item_id"].str, (int)json ["view_add_item_num"].n, int.Parse (json ["view_add_item_id"].str.Replace ("item", "")));
				m_getitems.Add (item);
			}
			mr.initResult (m_mission_exp, m_mission_money, m_getitems, m_breaklist);
		}
	}

	public StageData loadData(string _stage_name ){

		StageData res = new StageData();

		// Totals and lists are reset first, so each load starts a fresh reward tally.
		m_mission_exp = 0;
        m_mission_money = 0;

		m_breaklist.Clear ();
		m_getitems.Clear ();
		try{
		STAGE_MASTER stageInfo = MASTER.GET_STAGE_M (_stage_name);

		int enemyNum = stageInfo.EnemyId.Count;
			Debug.Log ("stage:" + _stage_name + " enemy_num:"+enemyNum);
		res.enemies = new EnemyStageData[enemyNum];

		// Row width is 200 per enemy, capped at 600; positions step by 200 from -w/2, and y
		// alternates 200 and 100.
		int w = enemyNum * 200;
		if (w >= 600) {
			w = 600;
		}
		for (int i = 0; i < enemyNum; i++) {
			int enemyId = (int)stageInfo.EnemyId[i];
			EnemyStageData ed = new EnemyStageData (MASTER.ENEMY_BASE_DATA ["enemy" + enemyId],stageInfo.Level);

			ed.x = 0 - w/2 + i * 200;
			ed.y = 200 - (i%2)*100;

            // Slots past 300 wrap to a back row at y 300; with five enemies the x values are -300,
            // -100, 100, 300, 500, and the last becomes -100.
            if (ed.x > 300)
            {
                ed.y = 300;
                ed.x -= 600;
            }
             // Integer Range excludes the maximum, so x moves by -10 to 9 and y by -40 to 39.
             ed.x += UnityEngine.Random.Range(-10,10);

            ed.y += UnityEngine.Random.Range(-40, 40); 
            // A boss is centred at (0, 180) with no jitter and turns on the health gauge.
            if (ed.enemy.Boss) {
				ed.x = 0;
				ed.y = 180;
				m_Gauge.SetActive (true);
			}
			m_mission_exp += ed.getExp ();
			m_mission_money += ed.getMoney ();

			res.enemies [i] = ed;
		}
		}catch( Exception e){
			Debug.Log(""+e.Message);
		}

		return res;
	}

	protected void loadEnemyData(string _stage_name){

		GameObject objEnemy = (GameObject)Resources.Load ("prefab/monster");

		StageData stageData = loadData (_stage_name);

		GameObject obj = (GameObject)Resources.Load ("prefab/event/" + _stage_name);

		// The event flag is recorded and saved when the event is spawned, so each stage event
		// plays once per save.
		if (obj != null && !SaveData.Player().checkEvent( _stage_name)) {

			SaveData.Player().EventFlg.Add (_stage_name );

			GameObject go = Instantiate (obj);
			if (go) {
				var tbes = go.transform.GetComponent<TutorialEventBattleStage> ();
				if (tbes != null) {
					tbes.setStageEvent (_stage_name);
				}
			}
			SaveData.Save ();
		}

		Debug.Log ("stage_name:" + _stage_name + " enemy_num:" + stageData.enemies.Length);

		foreach (EnemyStageData ed in stageData.enemies) {
			Debug.Log ("enemy:" + ed.id + " lv:" + ed.lv);

			GameObject enemy = Instantiate (objEnemy);
			enemy.SetActive (true);
			enemy.transform.SetParent (m_Enemies.gameObject.transform);

			EnemyBase _eb = enemy.GetComponent<EnemyBase> ();

			RectTransform rt = enemy.GetComponent<RectTransform> ();
			if (rt) {
				Vector2 position = rt.anchoredPosition;
				position.x = ed.x;
				position.y = ed.y;
				rt.anchoredPosition = position;
			}

			if (_eb) {
				// The sprite path is "monster/pipo-enemy" plus the enemy's Icon value.
				_eb.setImage( Resources.Load<Sprite> ("monster/pipo-enemy" + ed.id) );
				_eb.setStatus ( ed.getHp(), ed.getAtk(), ed.enemy.Boss ,"tree");

				_eb.AIType = 0;

				if (ed.enemy.Boss) {
					Gauge _gauge = m_Gauge.GetComponentInChildren<Gauge> ();
					if (_gauge) {
						_gauge.setObject (enemy , ed.getHp());
					}
					// Only the boss gets AI entries: stage110 gets one AIBomb with 1 and twenty
					// with 180, stage210 two AIBeach, stage310 six AIAddMonster and any other
					// stage four AIAddMonster; AIType is set to match.
					switch (_stage_name) {
					case ("stage110"):
						{
							_eb.AI.Add (new AIBomb (1, m_Enemies, m_Hole));
							for (int i = 0; i < 20; i++) {
								_eb.AI.Add (new AIBomb (180, m_Enemies, m_Hole));
							}
							_eb.AIType = 2;
						}
						break;
					case ("stage210"):
						{
							_eb.AI.Add (new AIBeach (1, m_Enemies, m_Hole));
							_eb.AI.Add (new AIBeach (900, m_Enemies, m_Hole));
							_eb.AIType = 3;
						}
						break;
					case ("stage310"):
						{
							_eb.AI.Add (new AIAddMonster (60, m_Enemies, m_Hole, "04_1",22));
							_eb.AI.Add (new AIAddMonster (600, m_Enemies, m_Hole, "04_2",20));
							_eb.AI.Add (new AIAddMonster (600, m_Enemies, m_Hole, "04_3",22));
							_eb.AI.Add (new AIAddMonster (600, m_Enemies, m_Hole, "04_4",23));
							_eb.AI.Add (new AIAddMonster (600, m_Enemies, m_Hole, "04_2",24));
							_eb.AI.Add (new AIAddMonster (600, m_Enemies, m_Hole, "04_3",25));
							_eb.AIType = 1;
						}
						break;
					default:
						_eb.AI.Add (new AIAddMonster (1, m_Enemies, m_Hole, "003", 1));
						_eb.AI.Add (new AIAddMonster (900, m_Enemies, m_Hole, "003", 1));
						_eb.AI.Add (new AIAddMonster (900, m_Enemies, m_Hole, "003", 1));
						_eb.AI.Add (new AIAddMonster (900, m_Enemies, m_Hole, "003", 1));
						_eb.AIType = 1;
						break;
					}
				}
				_eb.Hole = m_Hole;


			} else {
				Debug.Log ("EBsssssssssssssssssssssss");
			}
		}
	}

	protected void LoadStageData(string _name){
		loadEnemyData (_name);
	}

	// Update is called once per frame
	void Update ()
	{

		// Once the result has started, Update does nothing more.
		if (m_end) {
			return;
		}

		bool flg = true;
		if (m_Enemies.transform.childCount > 0) {
			flg = false;
		}
		// A game-over dialog at the root blocks the result even if no enemies are left.
		foreach (GameObject child in TransformExtension.FindRootObject(this.transform)) {
			if (child.name == "dialog_game_over(Clone)") {
				flg = false;
			}
		}

		if (flg) {
			m_end = true;
			AudioSource asrc = this.GetComponent<AudioSource> ();
			asrc.Stop ();

			bool clear = true;
			if (m_Enemies.transform.childCount > 0) {
				clear = false;
			}
			println ("ホールイン:" + m_holein);
			Result (clear, m_holein);
		}
    }


	public void ResultConnect (int _exp, int _money, ArrayList _break)
	{

		// For each broken id, deletes only the first equipment slot among 0 to 19 whose DressId
		// matches.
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
			// Mission progress is stored with the exp total before the timer adjustment below.
			SaveData.Mission ().Update (m_current_mission_id, m_mission_exp, _hole, m_getitems);
		}

		if (m_Timer) {
			BattleTimer bt = m_Timer.GetComponent<BattleTimer> ();
			bt.Stop = true;
			// A timer of 0 forfeits exp, money and drops.
			if (bt.timer == 0) {
				m_mission_exp = 0;
				m_mission_money = 0;
				m_getitems.Clear ();
			} else {
				// The division is integer division, so the rank steps in whole units: timer 1800
				// gives 30 / 15 = 2 and weight 1.5, timer 600 gives 0 and weight 0.5; money is not
				// scaled.
				float rank = (int)(bt.timer / 60f) / 15;
				float w = rank * 0.5f + 0.5f;
				m_mission_exp = (int)(w * m_mission_exp);
			}
		}

		if (_clear) {
			foreach (UseItem item in GLOBAL.BattleUseItem) {
				Debug.Log ("★battle use_item:" + item.id + ":" + item.num);

				// Used items are taken from TempItem, except item3, which is taken from Item as
				// "summon" and reported as broken id 10000.
				if (item.id != "item3") {
					SaveData.TempItem ().Add (item.iid, "item", -item.num);
				} else {
					SaveData.Item ().Add (item.iid, "summon", -item.num);
					m_breaklist.Add (10000);
				}
			}
			foreach (UseItem item in m_getitems) {
				SaveData.TempItem ().Add (item.iid, "item", item.num);
			}
		}
		// Cleared whether or not the stage was cleared.
		GLOBAL.BattleUseItem.Clear ();

		ResultConnect (m_mission_exp, m_mission_money, m_breaklist);
	}
}
