/*
 * On Start, spawns prefab/event/<event_file> and, when it has a StageEvent, hands it event_key;
 * both default to event_shop_end.
 */
using UnityEngine;

public class eventCheck : MonoBehaviour {

	public string event_file="event_shop_end";
	public string event_key="event_shop_end";

	void Start () {

		GameObject obj = (GameObject)Resources.Load("prefab/event/"+event_file);
		GameObject ch=Instantiate(obj);
		ch.SetActive(true);

		if(ch) {
			StageEvent se = ch.GetComponent<StageEvent>();
			if(se!=null) {
				se.setEventData(event_key);
			}
		}

	}


	void Update () {
	}
}
