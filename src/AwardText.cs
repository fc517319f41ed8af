/*
 * Shows the name of the player's saved award, looked up as "award" + AWARD_ID, when an entry is
 * found.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardText : MonoBehaviour
{
	public AwardText ()
	{}

	void Start()
	{

		AWARD_MASTER_TEXT m_text = MASTER.AWARD_MASTER_NAME ["award" + SaveData.Player ().AWARD_ID];
		if (m_text != null) {
			Text text = GetComponent<Text> ();
			text.text = m_text.AwardName();
		}
	}
}
