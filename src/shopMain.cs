/*
 * Runs the shop screen. Start plays m_start_voice at the player's voice volume. destroy closes the
 * screen and triggers follow-up events, and destroy_event closes it and returns home.
 */
using UnityEngine;
using System.Collections.Generic;

public class shopMain : MonoBehaviour {

	public AudioClip m_start_voice;
	public AudioClip m_end_voice;

	void Start () {

        // Needs an AudioSource on this object.
        AudioSource a = GetComponent<AudioSource>();
        a.clip = m_start_voice;
        a.volume = SaveData.Player().VOICE;
        a.Play();
    }

	public void destroy() {
		Destroy(this.gameObject);

		// Destroy takes effect at frame end, so the code below still runs; every root MainScene
		// gets event_shop_end.
		foreach(GameObject obj in transform.FindRootObject()) {
			MainScene cp = obj.GetComponent<MainScene>();
			if(cp != null) {

				cp.exeMissionEvent("event_shop_end");

			}
		}


		// The shop tutorial shows once: the mission_shop flag is removed and saved after spawning
		// it.
		if(SaveData.Player().checkEvent("mission_shop")) {

			GameObject obj = (GameObject)Resources.Load("prefab/event/event_shop");
			GameObject ch=Instantiate(obj);
			if(ch) {
				TutorialEventShop tutorial_main = ch.transform.GetComponent<TutorialEventShop>();
				if(tutorial_main!=null) {
					tutorial_main.setEventData("common_shop_end");
				}
			}
			SaveData.Player().EventFlg.Remove("mission_shop");
			SaveData.Save();
		}


		foreach(object flg in SaveData.Player().EventFlg) {
			Debug.Log("EventFlg:"+flg);
		}
	}

	public void destroy_event() {
		Destroy(this.gameObject);
		LoadTransition.Load("home",0.5f,null,Color.white);
	}

}
