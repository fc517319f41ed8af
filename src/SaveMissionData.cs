/*
 * Serializable per-mission progress: record, accumulated hole count, clear flag and a list of item
 * ids. SaveMissionData.check returns the mission with the given Id and appends a new one when none
 * exists, so lookups also grow the list. Update stores a play result and marks the mission cleared
 * once holes reach the stage's ClearNum. It also merges used item ids without duplicates and saves
 * everything.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MissionData
{
	public MissionData ()
	{
        Items = new ArrayList();
	}
	public int Id {
		get;
		set;
	}

    public int Record
    {
        get;
        set;
    }

    public int Hole{
        get;
        set;
    }

	public bool ClearFlg {
		get;
		set;
	}
	public ArrayList Items{
		get;
		set;
	}
	public bool check( int id ){
		foreach( int item_id in Items ){
			if( id == item_id ){
				return true;
			}
		}
		return false;
	}

}

[Serializable]
public class SaveMissionData
{
	public SaveMissionData ()
	{
        MissionList = new ArrayList();
	}
	public ArrayList MissionList{
		get;
		set;
	}
	public MissionData check( int _id ){
		foreach (MissionData data in MissionList) {
			if( data.Id == _id ){
				return data;
			}
		}
		MissionData __data = new MissionData();
		__data.Id = _id;
		MissionList.Add (__data);
		return __data;
	}
	public void Update( int id, int record, int _holein, ArrayList items ){
		MissionData data = check (id);
		if (data == null) {
			data = new MissionData();
		}
		// Record is overwritten with the latest value, not compared with the previous one.
		data.Record = record;
		STAGE_MASTER stageM = MASTER.GET_STAGE_M("stage"+id);
		// Holes accumulate across plays and are capped at the stage's ClearNum. With ClearNum 3,
		// Hole 2 and _holein 2, the sum 4 is capped to 3 and the mission is cleared.
		data.Hole += _holein;
		if( stageM.ClearNum <= data.Hole ){
			data.Hole = stageM.ClearNum;
			data.ClearFlg = true;
		}
		if (items != null) {
			foreach( UseItem _item in items ){
				if( !data.check( _item.iid )){
					data.Items.Add( _item.iid );
				}
			}

		}
		SaveData.Save ();
	}

}
