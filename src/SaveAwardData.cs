/*
 * Serializable record of earned award ids. check scans the list for a matching id and returns null
 * when it is absent. Add appends a new entry only when check finds none, so ids added through it
 * stay unique.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class AwardData{
	public int id;
}

	[Serializable]
public class SaveAwardData{
	public SaveAwardData(){
		AwardList = new ArrayList();
	}

	public ArrayList AwardList {
		get;
		set;
	}
	public AwardData check( int id ){
		foreach( AwardData data in AwardList ){
			if( data.id == id ){
				return data;
			}
		}
		return null;
	}
	public void Add( int id ){
		AwardData data = check (id);
		if (data == null) {
			data = new AwardData ();
			data.id = id;
			AwardList.Add (data);
			
		}
	}
	
}
