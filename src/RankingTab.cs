/*
 * Each handler activates one of the weekly, total and onigiri panels and deactivates the other
 * two, so one panel shows after any call.
 */
using UnityEngine;

public class RankingTab : MonoBehaviour {
	public GameObject weekly;
	
	public GameObject total;

	public GameObject onigiri;

	public void ActiveWeek(){
		weekly.SetActive (true);
		total.SetActive (false);
		onigiri.SetActive (false);
	}
	public void ActiveTotal(){
		weekly.SetActive (false);
		total.SetActive (true);
		onigiri.SetActive (false);
	}
	public void ActiveOnigiri(){
		weekly.SetActive (false);
		total.SetActive (false);
		onigiri.SetActive (true);
	}
}
