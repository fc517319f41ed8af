/*
 * On the first visit, spawns the stage9999 event prefab, saves its flag so it plays only once and
 * passes event_gate to its StageEvent; on later visits it shows m_main at once.
 */
using UnityEngine;

public class MainArena : MonoBehaviour {
	public GameObject m_main;
	public GameObject m_event;
	// Use this for initialization
	public MainArena(){
	}
	void Awake(){
	}
	void Start () {
		if( !SaveData.Player ().checkEvent ("stage9999"))
		{
			GameObject prefab = Resources.Load ("prefab/event/stage9999") as GameObject;
			GameObject ins = GameObject.Instantiate (prefab);
			m_event = ins;
			ins.SetActive (true);
			if (ins) {
				SaveData.Player ().EventFlg.Add ("stage9999");
				SaveData.Save ();
				StageEvent dialog = ins.GetComponent<StageEvent>();
				if (dialog != null) {
					dialog.setEventData ("event_gate");
				}
			}
		} else {
			m_main.SetActive (true);
		}
	}
	// Update is called once per frame
	void Update () {
		// When the event object is destroyed, m_event becomes null and m_main is shown.
		if (this.m_main && this.m_event == null &&!this.m_main.activeSelf) {
			this.m_main.SetActive (true);
		}
	}
}
