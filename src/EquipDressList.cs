/*
 * When SaveData.Load succeeds, Awake requests the user's items from Useritem/get; connectResult
 * passes the reply on to the base class.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EquipDressList : MyBehaviour {

	void Awake () {
		if (SaveData.Load())
		{
			Hashtable _table = new Hashtable();
			_table.Add("user_id", SaveData.Player().UserId);
			Connect("Useritem/get", _table, false);
		}
	}

	// Use this for initialization
	public void Start ()
	{
	}

	public new void connectResult(string _text)
	{
		base.connectResult(_text);
	}

	void Update () {
	}
}
