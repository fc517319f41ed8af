/*
 * Each frame, uses ui/bg02 while the "mission_gate" event is set and ui/bg01 otherwise, loading
 * only when the current sprite name differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgHome : MonoBehaviour
{
	public BgHome ()
	{}
	Image m_img;
	// Use this for initialization
	void Start ()
	{
		m_img = GetComponent<Image> ();
	}

	void Update ()
	{
		if (SaveData.Player().checkEvent ("mission_gate")) {
			if (m_img.sprite.name != "bg02") {
				m_img.sprite = Resources.Load<Sprite> ("ui/bg02");
			}
		} else {
			if (m_img.sprite.name != "bg01") {
				m_img.sprite = Resources.Load<Sprite> ("ui/bg01");
			}
		}
	}
}
