/*
 * Loads save data and fills the mission list with dress ids from equip slots 0 to 9. Start then
 * creates up to four dress buttons in a centred row. Update replaces any button that reaches state
 * 4 with the next queued id. Once no active buttons remain, it opens the game-over dialog a single
 * time. nokori counts ids not yet turned into buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AtbDressList : MyBehaviour {

	public GameObject m_attack;

	int nokori = 0;
	bool m_end;

	// Use this for initialization
	void Awake () {
		SaveData.Load();
	}

	void Start () {
		m_end = false;

		SaveData.MDress().MissionDressList.Clear();
		for (int i = 0; i < 10; i++) {
			EquipData dress = SaveData.Equip().GetIndex(i);
			if(dress!=null)
			{
				SaveData.MDress().MissionDressList.Add(dress.DressId);
			}
		}
		ArrayList list = SaveData.MDress().MissionDressList;
		Debug.Log("dress数:"+list.Count);

		// createDressBtn lowers nokori each time, so after Start it equals the ids still left in
		// the list.
		nokori = list.Count;
		int all = list.Count;
		int count = 0;
		while(list.Count > 0)
		{
			int dress_id = (int)list[0];
			createDressBtn(dress_id,count,all);
			list.RemoveAt(0);
			count ++;
			// Stops after four buttons; the rest stay queued for replacements.
			if(count > 3)break;
		}
	}


	/// <summary>
	///　DRESS攻撃ボタン作成
	/// </summary>
	/// <param name="id"></param>
	/// <param name="count"></param>
	void createDressBtn(int id,int count,int max = 4)
	{
		int pot_max = Mathf.Min (4, max);
		// This is the distance from the first to the last button centre; with four buttons it is
		// 600 - 150 + 60 = 510.
		int start = (pot_max * 150)-150 + (20 * (pot_max - 1));
		Debug.Log ("Ww:" + start);
		GameObject prefab = (GameObject)Resources.Load ("prefab/atb/dress_button");
		GameObject pref = Instantiate (prefab);

		btnAtbDress btn = pref.GetComponent<btnAtbDress> ();

		DRESS_MASTER mm = MASTER.GET_DRESS_M("dress"+id);

		btn.hp = mm.Hp;
		btn.id = id;
		btn.power = mm.Atk;

		int type = MASTER.GET_WEAPON_TYPE (id);
		switch (type) {
		case 0:
			btn.wait_max = 250;
			break;
		case 1:
			btn.wait_max = 140;
			break;
		case 2:
			btn.wait_max = 200;
			break;
		default:
			btn.wait_max = 200;
			break;
		}

		btn.m_Attack = m_attack;

		Image img = pref.GetComponent<Image> ();
		img.sprite = Resources.Load<Sprite> ("dress/weapon_a" + id.ToString ("00"));
		// Falls back to weapon_a00 when no sprite exists for this id.
		if (img.sprite == null) {
			img.sprite = Resources.Load<Sprite> ("dress/weapon_a00");
		}

		pref.SetActive (true);
		pref.transform.SetParent (this.transform);

		//POSITIONを変更
		int gap = 0;
		if (count > 0) {
			gap = 20 * count;
		}
		// Buttons are 170 apart, so with four the x values are -255, -85, 85 and 255.
		int posx = -start / 2 + 150 * count + gap;

		position_rect(pref,posx,0);

		scale (pref, 1.0f);
		nokori--;
	}

	// Update is called once per frame
	void Update () {
		if (m_end) {
			return;
		}
		int activeCount = 0;

		foreach (Transform child in transform)
		{
			if(!child.gameObject.activeSelf)continue;

			btnAtbDress dress = child.gameObject.GetComponent<btnAtbDress>();
			// A state-4 button is removed after 1 second and its replacement takes slot
			// activeCount, with max left at 4.
			if(dress && dress.State == 4){
				GameObject.Destroy(child.gameObject,1f);
				dress.hp = -1;

				//書き換え
				if(nokori>0)
				{
					ArrayList list = SaveData.MDress().MissionDressList;
					createDressBtn((int)list[0],activeCount);
					list.RemoveAt(0);

				}
			}
			// Counts active children, including ones whose delayed Destroy has not run yet.
			activeCount++;
		}
		if(activeCount == 0)
		{
			//GAME OVER
			println("game over");
			GameObject prefab = (GameObject)Resources.Load("prefab/dialog_game_over");
			GameObject pref = Instantiate(prefab);
			pref.SetActive(true);
			// m_end stops Update from checking again, so the dialog opens only once.
			m_end = true;
		}
	}
}
