/*
 * Runs the enemy on frame counters. Hp starts at 2190, and every 50 frames a "gogo" effect appears
 * at one of three spots. At AI_WAIT those effects are removed and the enemy either hits every
 * dress button for 1 or queues three hits on one random active button. setDamage lowers Hp,
 * clamped at 0, and starts a 10-frame shake. At 0 Hp the enemy fades and jitters until it is
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class AtbEnemy : MyBehaviour {

	public GameObject m_dresses;
	public GameObject m_eff;
    public GameObject m_shadow;

	private uint ai_counter = 0;
	private uint AI_WAIT = 160;

	private uint anim_counter = 0;
	public int Shake { get; set; }

	// Use this for initialization
	GameObject gogo;

	void Start () {
		gogo = (GameObject)Resources.Load ("prefab/atb/gogo");
		Hp = 2190;
	}

	public void setEnemy(int id)
	{
		//イベントに被ってる
	}

	/// <summary>
	/// 各ドレスに対応するダメージ
	/// </summary>
	ArrayList m_damage_list = new ArrayList();

	//効果音を止める
	ArrayList m_gogo_list = new ArrayList();

	public int Hp;

	public void setDamage(int _dmg)
	{
		Shake = 10;
		Hp -= _dmg;
		if (Hp < 0) {
			Hp = 0;
		}
	}

	// Update is called once per frame
	void Update () {
		anim_counter++;
		float xRand = 0;
		float yRand = 0;
		if (Hp == 0) {
            alpha(m_shadow,0);
			xRand = Random.Range (-14, 14);
			yRand = Random.Range (-14, 14);
			// Alpha shrinks by 2% per frame, so from full alpha it drops below 0.02 after roughly
			// 194 frames.
			alpha(gameObject,alpha(gameObject) * 0.98f);
			if (alpha(gameObject) < 0.02f)
			{
				//敵削除
				Destroy(gameObject);
			}
			// The sine term bobs the enemy up and down by 10 units over a 360-frame cycle.
			position_rect(gameObject, -200 + xRand,
				Mathf.Sin(Mathf.Deg2Rad * (anim_counter % 360)) * 10 + yRand);
			return;
		}

		ai_counter++;
		// Counter values 49, 99 and 149 come before 160, giving three effects that match the three
		// switch cases.
		if (ai_counter % 50 == 49) {
			//エフェクト
			GameObject eff = GameObject.Instantiate (gogo);
			eff.transform.SetParent (transform);
			eff.SetActive (true);
			scale_rect (eff, 0.2f);

			switch(m_gogo_list.Count)
			{
			case 0:
				position_rect(eff, -30, -200);
				break;
			case 1:
				position_rect (eff, 160, 200);
				break;
			case 2:
				position_rect (eff, -70, 400);
				break;
			}
			m_gogo_list.Add (eff);
		}

		if (ai_counter >= AI_WAIT) {
			//攻撃
			while (m_gogo_list.Count > 0) {
				GameObject.Destroy ((GameObject)m_gogo_list [0]);
				m_gogo_list.RemoveAt (0);
			}

			ai_counter = 0;
			int rnd = Random.Range (0, 4);

			// rnd is 0 to 3, so the all-target attack has a one-in-two chance.
			if (rnd < 2) {
				//全体攻撃
				for (int i = 0; i < m_dresses.transform.childCount; i++) {
					btnAtbDress dress = m_dresses.transform.GetChild (i).GetComponent<btnAtbDress> ();
					if (dress) {
						dress.Damage (1);
					}
				}
			} else {
				//個別攻撃
				int rnd_unit = Random.Range (0, m_dresses.transform.childCount);
				//重複防止
				for (int i = 0; i < m_dresses.transform.childCount; i++) {
					GameObject pod = m_dresses.transform.GetChild (i).gameObject;
					if (!pod.activeSelf) {
						continue;
					}
					btnAtbDress dress = m_dresses.transform.GetChild (i).GetComponent<btnAtbDress> ();
					if (dress && i == rnd_unit) {
						m_damage_list.Add (dress);
						m_damage_list.Add (dress);
						m_damage_list.Add (dress);
						break;
					}
				}
			}

			m_eff.SetActive (true);
			Animator anim = m_eff.GetComponent<Animator>();
			anim.SetTime (0);

		} else {
			// After the reset, queued hits land on counter values 1, 6 and 11.
			if (m_damage_list.Count > 0 && ai_counter % 5 == 1) {
				btnAtbDress _dress = (btnAtbDress)m_damage_list [0];
				_dress.Damage (1);
				m_damage_list.RemoveAt (0);
			}
		}

		if (Shake > 0) {

			xRand = Random.Range (-14, 14);
			yRand = Random.Range (-14, 14);
			Shake--;
			// The shadow blinks off and on each frame while shaking.
			if(Shake%2 == 0)
			{
				alpha(m_shadow,0);
			}else{
				alpha(m_shadow,1);
			}
		}

		position_rect (gameObject, -200 + xRand, 
			Mathf.Sin (Mathf.Deg2Rad * (anim_counter % 360)) * 10 + yRand);
	}
}
