/*
 * Picks the battle background map_NN from the selected stage. The id is SelectStage / 100 + 1,
 * raised to 1 if not positive and kept below 100. For example, stage 250 gives map_03.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBg : MonoBehaviour
{
	public BattleBg ()
	{
	}

	void Start()
	{
		int id = GLOBAL.SelectStage/100 + 1;
		if(id <= 0){
			id = 1;
		}
        id = id % 100;
        Debug.Log("BG select_stage:" + GLOBAL.SelectStage + " mission:" + id.ToString("00"));

		Image img = GetComponent<Image> ();
		img.sprite = Resources.Load<Sprite> ("game/map/map_" + id.ToString ("00"));
     }
}
