/*
 * Splits a damage value into decimal digits queued in dmg. Update spawns one dmg_text prefab per
 * digit every NEXT_COUNT frames, clears the spawned text at counter 200 and wraps the counter at
 * 250. setDamage also passes the full amount to the AtbEnemy on Enemy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AtbDamage : MyBehaviour {
	public readonly int NEXT_COUNT = 5;
	private uint counter = 0;
	public ArrayList dmg = new ArrayList();
	GameObject m_prefab;

	public GameObject Enemy;

	// Use this for initialization
	void Awake () {
		m_prefab = (GameObject)Resources.Load("prefab/atb/dmg_text");
	}
	
	// Update is called once per frame
	void Update () {

		if (counter % NEXT_COUNT == 0 && dmg.Count > 0) {
			//追加
			GameObject pref = GameObject.Instantiate (m_prefab);
			pref.transform.SetParent (this.transform);
			Text txt = pref.GetComponent<Text> ();
			txt.text = "" + dmg [0];
			// Adds one full-width space for each digit still queued after this one, up to two.
			if (dmg.Count>1) {
				txt.text +="　";
			}
			if (dmg.Count>2) {
				txt.text +="　";
			}


			pref.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			pref.SetActive(true);
			dmg.RemoveAt(0);
		}

		if (counter == 200) {
			//リセット
			ClearObject ();
		}

		if (counter == 250) {
			counter = 0;
		}

		counter++;
	}

	void ClearObject()
	{
		for (var i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild(i);
			if (child.gameObject.activeSelf) {
				Object.Destroy (child.gameObject);
			}
		}

	}

	public void setDamage(int _dmg)
	{
		// Resets the display and restarts the counter so the first digit appears on the next
		// Update.
		ClearObject ();
		dmg.Clear ();

		int sum = _dmg;
		if (_dmg >= 100) {
			dmg.Add (_dmg / 100);
		}
		_dmg %= 100;

		if (_dmg >= 10) {
			dmg.Add (_dmg / 10);
		} else if (dmg.Count > 0) {
			dmg.Add (0);
		}
		_dmg %= 10;

		dmg.Add (_dmg);

		counter = 0;

		AtbEnemy _enemy = Enemy.GetComponent<AtbEnemy> ();
		_enemy.setDamage (sum);
	}
}
