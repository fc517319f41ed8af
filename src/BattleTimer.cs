/*
 * Counts down from 3600 fixed steps and shows them as M:SS, with 3600 steps per minute and 60 per
 * second. It also shrinks the gauge width from 400 to 0. Stop freezes both, and timer 1800 reads
 * "0:30" with a width of 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleTimer : MonoBehaviour {
	public int timer;

	public GameObject gauge;

	public bool Stop { get; set; }

	Text text{ get; set; }


	// Use this for initialization
	void Start () {
		timer = 3600;
		text = GetComponent<Text> ();
		Stop = false;

	

	}

	// Update is called once per frame
	void FixedUpdate () {

		if (Stop) {
			return;
		}

		int sec = timer % 3600 / 60;
		text.text = "" + (timer / 3600) + ":" + sec.ToString ("00");

		if (timer > 0) {
			timer--;
		}

		if (gauge) {

			RectTransform rect = gauge.GetComponent<RectTransform> ();

			Vector2 tmp = rect.sizeDelta;
			tmp.x = (400 * timer / 3600f);
			rect.sizeDelta = tmp;
		}
	}
}
