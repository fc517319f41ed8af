using UnityEngine;
using UnityEngine.UI;

public class GachaDressCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int dress_num = SaveData.DressNum ();

		Text t = this.GetComponent<Text> ();
		t.text = ""+dress_num + "/" + SaveData.MaxDressNum ();
	}

	// Update is called once per frame
	void Update () {
		int dress_num = SaveData.DressNum ();

		Text t = this.GetComponent<Text> ();
		t.text = "" + dress_num + "/" + SaveData.MaxDressNum ();
	}
}
