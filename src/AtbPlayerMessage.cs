/*
 * Fades a message in by 0.1 alpha per frame, holds it for 100 frames, then fades it by 8% per
 * frame down to 0.01. The Text's alpha is kept equal to the object's. setMessage sets the text and
 * restarts from the fade-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class AtbPlayerMessage : MyBehaviour {

	Text m_text;
	int state = 0;
	int count;
	// Use this for initialization
	void Start () {
		alpha (gameObject, 0.0f);
		m_text = GetComponentInChildren<Text> ();
		Color col = m_text.color;
		col.a = alpha (gameObject);
		m_text.color = col;
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 1) {
			//出現後
			alpha (gameObject, alpha (gameObject) + 0.1f);
			Color col = m_text.color;
			col.a = alpha (gameObject);
			m_text.color = col;

			if (alpha (gameObject) >= 1.0f) {
				state = 2;
			}
		} else if (state == 2) {
			//待機
			count++;
			if (count >= 100) {
				state = 3;
			}
		} else if (state == 3) {
			//消え
			alpha (gameObject, alpha (gameObject) * 0.92f);
			Color col = m_text.color;
			col.a = alpha (gameObject);
			m_text.color = col;

			if (alpha (gameObject) <= 0.01f) {
				// State 0 is idle until setMessage is called again.
				state = 0;
			}
		}
	}

	public void setMessage(string text)
	{
		m_text.text = text;
		state = 1;
		count = 0;
	}
}
