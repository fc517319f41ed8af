/*
 * Opens the sound dialog by creating and activating a new copy of its prefab on each btnEvent
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSound:MonoBehaviour
{

	public void btnEvent()
	{
		GameObject prefab = (GameObject)Resources.Load ("prefab/battle/dialog_sound");

		GameObject pref = GameObject.Instantiate (prefab);
		pref.SetActive (true);
	}
}
