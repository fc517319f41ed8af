/*
 * While the icons holder has at most nine children, moves the mini character to a random cell of a
 * 3x3 grid every 300 frames. After that it parks the character at the origin and shows the end
 * message. If the character is destroyed, Update loads home.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainTresure : MyBehaviour {
	public GameObject 	m_miniChara;
	public GameObject m_icons;
	public GameObject m_text;
	int m_mini_count;
	// Use this for initialization
	public MainTresure(){
	}
	void Start () {
		this.changePosition ();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.m_miniChara != null) {
			updateMiniChara ();
		} else {
			LoadTransition.Load ("home");
		}
	}
	void updateMiniChara(){
		if (m_icons.transform.childCount <= 9) {
			this.m_mini_count++;
			if (this.m_mini_count >= 300) {
				this.changePosition ();
			}
		} else {
			this.positionRaw (m_miniChara, 0, 0);
			Text _text = m_text.GetComponent<Text>();
			_text.text=MASTER.GET_TEXT_M("tresure_end_message");
		}
	}
	void changePosition(){
		int r = Random.Range (0, 9);
		// r picks a cell: column r%3 gives x of -230, 0 or 230, and row r/3 adds 210 per row plus
		// 20 per column; for example, r=5 gives x 230 and y 40.
		this.positionRaw (m_miniChara, -230 + 230 * (r % 3), -210 + 210 * (r / 3) + (r%3)*20);
		m_mini_count = 0;
	}
}
