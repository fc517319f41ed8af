/*
 * Pops up a speech bubble with one of four random lines. The bubble grows from tiny to full size
 * while it follows a parabola and drifts sideways at a random speed per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageWindowHome : MonoBehaviour {
	float count;
	Text m_text;
	Image image;
	float vec;
	// Use this for initialization
	void Start () {
		m_text = this.gameObject.GetComponentInChildren<Text>();
		image = this.gameObject.GetComponent<Image> ();
		int r = Random.Range(0,4);
		// Font size scales with screen width; for example, 800 pixels gives 40, which is doubled
		// to 80 for the red line.
		int size=(int)(Screen.width*0.05f);
		switch(r){
		case 0:
			m_text.text="<color=red><size="+(size*2f)+">いやぁ</size></color>";
			break;
		case 1:
			m_text.text="<size="+(size*1.2f)+">もうっ</size>";
			break;
		case 2:
			m_text.text="<size="+(size*1.2f)+">コラッ！</size>";
			break;
		case 3:
			m_text.text="<size="+(size*1.2f)+">ちょ、ちょっと</size>";
			break;
		}
		var pos = this.gameObject.transform.position;
		pos.y = 0;
		pos.x = 0;
		pos.z = 0;
		this.gameObject.transform.position = pos;
		vec = Random.Range (-1.4f, 1.4f);
		var anchoredPosition = image.rectTransform.anchoredPosition;
		anchoredPosition.x=0;
		anchoredPosition.y=0;
		image.rectTransform.anchoredPosition=anchoredPosition;
		Vector3 scale = image.rectTransform.localScale;
		scale.Set (0.01f, 0.01f, 0.01f);
		image.rectTransform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 scale = image.rectTransform.localScale;
		// Grows 20% a frame from 0.01 and is clamped at 1, so it reaches full size in about 26
		// frames.
		scale *= 1.2f;
		if (scale.x > 1) {
			scale.Set (1, 1, 1);
		}
		image.rectTransform.localScale = scale;
		var pos1 = image.rectTransform.position;
		// Height rises, then falls: 40c-3c² peaks near c=6.7, which is about 56 frames at 0.12 per
		// frame.
		pos1.y = Screen.height*0.3f+40*count - 3 * count*count;
		pos1.x+=vec;
		var anchoredPosition = image.rectTransform.anchoredPosition;
		anchoredPosition.x=0;
		anchoredPosition.y=0;
		image.rectTransform.anchoredPosition=anchoredPosition;
		image.rectTransform.position = pos1;

		count+=0.12f;
	}
}
