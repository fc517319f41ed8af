/*
 * Serializable dress data. DressData holds a dress's stats, HP fields and an equip flag, and
 * resolves its display name from the master table keyed "dress" plus id. SaveMissionDressData
 * keeps a list of MissionDressData entries and appends one on every Add without checking for
 * duplicates. GetData returns the entry at a zero-based position, or null past the end.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class DressData{
    public int		id;
    public int		exp;
    public int		add_atk;
    public int		add_hp;
    public int      value;
    public int      hp;
    public int      hp_max;
    public int      hp_lastupdate_unixtime;
    public int      hp_persec;
    public bool     equip;

    public DressData(){
        equip = false;
    }
    public string GetName(){
        return MASTER.GET_DRESS_M("dress"+id).Name;
    }
}

[Serializable]
public class MissionDressData{
	public string type;
	public int id;
	public int hp;
	public int atk;
}

[Serializable]
public class SaveMissionDressData{
	public SaveMissionDressData(){
		MissionDressList = new ArrayList();
	}
	
	public ArrayList		MissionDressList 
    {
		get; 
		set; 
    }
	public void Add( string type, int id, int hp, int _atk ){

		MissionDressData data = new MissionDressData();
		data.type = type;
		data.id = id;
		data.atk = _atk;
		data.hp = hp;
		
		MissionDressList.Add( data );
	}
	public MissionDressData GetData(int index){
		int i = 0;
		foreach( MissionDressData data in MissionDressList ){
			if (i == index) {
				return data;
			}
			i++;
		}
		return null;
	}
}
