/*
 * Plays a fixed 250-frame animation and then destroys its own object. Start finds Frame, Effect,
 * Fade and Stone among the grandchildren, taking Stone's last child as m_str. Update spins Frame,
 * bobs Stone, fades Effect in after frame 30, pulses m_str and grows and fades in Fade after frame
 * 180.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GachaScene : MonoBehaviour {

	GameObject m_effect;
	GameObject m_fade;
	GameObject m_frame;
	GameObject m_str;
	GameObject m_stone;

	int frame;

	// Use this for initialization
	void Start () {
		frame = 0;

		foreach (Transform child in this.transform) {
			foreach (Transform c in child) {
				switch( c.name){
				case "Frame":
					m_frame = c.gameObject;
					break;
				case "Effect":
					m_effect = c.gameObject;
					break;
				case "Fade":
					m_fade = c.gameObject;
					break;
				case "Stone":
					m_stone = c.gameObject;
					foreach (Transform child3 in c) {
						m_str = child3.gameObject;
					}
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Per-frame rotation step, falling by 0.014 each frame until it holds at -2, so the spin
	/// speeds up.
	/// </summary>
	float rot;

	// Update is called once per frame
	void Update () {

		Image img = m_effect.GetComponent<Image> ();
		Color col = img.color;

		Image imgFade = m_fade.GetComponent<Image> ();
		Color colFade = imgFade.color;

		Image imgStr = m_str.GetComponent<Image> ();
		Color colStr = imgStr.color;

		RectTransform rt = m_frame.GetComponent<RectTransform> ();
		RectTransform rtFade = m_fade.GetComponent<RectTransform> ();

		RectTransform rtStone = m_stone.GetComponent<RectTransform> ();

		if (frame == 0) {
			col.a = 0;
			colFade.a = 0;
			colStr.a = 0;
		} else {
			rt.Rotate (new Vector3(0,0,1), rot);
			rot -= 0.014f;
			if (rot < -2) {
				rot = -2;
			}
			Vector3 pos = rtStone.localPosition;
			pos.y = Mathf.Sin (frame / 30f) * 5;
			rtStone.localPosition = pos;
		}
		if (frame > 30) {
			col.a += (1 - col.a)*0.1f;
			if (col.a > 1) {
				col.a = 1;
			}
			// Alpha swings about 0.32 either side of 0.5.
			colStr.a = 0.5f + Mathf.Sin (frame / 30f) / 3.14f;
		}

		if (frame > 180) {
			Vector3 scl = rtFade.localScale;
			scl *= 1.02f;
			rtFade.localScale = scl;
			colFade.a += (1 - colFade.a)*0.08f;
		}
		// Frame counts from 0, so End runs on the 251st Update.
		if (frame == 250) {
			End ();
		}
		img.color = col;
		imgFade.color = colFade;
		imgStr.color = colStr;

		frame++;
	}

	public void End(){
		Destroy (this.gameObject);
	}
}
