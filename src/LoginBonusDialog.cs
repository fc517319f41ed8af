/*
 * Fills the Text on the same object with the master text keyed login_bonus_dialog when it starts.
 */
using UnityEngine;

public class LoginBonusDialog : MonoBehaviour {
	// Use this for initialization
	public LoginBonusDialog(){
	}
	void Start () {
		UnityEngine.UI.Text dialog = GetComponent<UnityEngine.UI.Text>();
		dialog.text = MASTER.GET_TEXT_M ("login_bonus_dialog");
	}
	// Update is called once per frame
	void Update () {
	}
}
