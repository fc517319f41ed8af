/*
 * Serializable inventory of entries identified by id and type together, each carrying a value.
 * check and GetPower look entries up by that pair. Add creates a missing entry, or adds to an
 * existing entry's value and clamps the result at zero.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ItemData{
	public string type;
	public int id;
	public int value;
}

[Serializable]
public class SaveItemData{
	public SaveItemData(){
		ItemList = new ArrayList();
	}
	public ArrayList ItemList{
		get;
		set;
	}
	public ItemData check( int id, string type = "item" ){
		foreach( ItemData data in ItemList ){
			if( data.id == id  && data.type == type){
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the matching entry's value as a float, or 0 when there is no match.
	/// </summary>
	public float GetPower(int id, string type = "power"){

		float val = 0;
		foreach( ItemData data in ItemList ){
			if( data.id == id  && data.type == type){
				return data.value;
			}
		}
		return val;
	}


	public void Add( int id, string type ,int value ){
		ItemData data = check (id, type);
		if (data == null) {
			data = new ItemData ();
			data.value = value;
			data.type = type;
			data.id = id;
			ItemList.Add (data);
			
		} else {
			// A negative value subtracts: 3 plus -5 gives -2, which is clamped to 0.
			data.value += value;
			if(data.value < 0){
				data.value = 0;
			}
		}
		Debug.Log ("item add:" + id + " type:" + type + " :" + data.value);
	}
}
