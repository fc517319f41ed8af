/*
 * Spawns an active copy of the award_list prefab from Resources each time createAwardList is
 * called.
 */
using UnityEngine;

public class createAward : MonoBehaviour {

	public void createAwardList() {
		GameObject prefab_result = (GameObject)Resources.Load("prefab/award_list");
		GameObject ch_result = Instantiate(prefab_result);
		ch_result.SetActive(true);
	}
}
