/*
 * Loads the save data and shows the summed dress values, the summed other item values and the user
 * id in a child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipDebug : MonoBehaviour {

	void Start () {
		this.Refresh ();
	}

	void Update () {
	
	}

	public void Refresh()
	{
		SaveData.Load ();
		int _dress = 0;
		int _item = 0;
		foreach (ItemData item in SaveData.Item().ItemList)
		{
			Debug.Log ("equip_debug item:" + item.type + ":" + item.value);
			if (item.type == "dress") {
				// Adds item.value, not one per entry.
				_dress += item.value;
			} else {
				_item += item.value;
			}
		}
		UnityEngine.UI.Text _txt = this.GetComponentInChildren<UnityEngine.UI.Text> ();
		_txt.text = "服の数:" + _dress + "\nアイテム数:" + _item + "\nuser_id:" + SaveData.Player().UserId;
	}
}
