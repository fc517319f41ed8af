/*
 * Static hub holding one in-memory instance of each save section, each created on first access
 * through its accessor. Save writes all seven sections to PlayerPrefs under separate keys via
 * Serialize and then flushes. Load reads sections back, replacing the in-memory instances, and
 * seeds the temp item list with default entries. The helper queries derive counts and limits from
 * the player, item and mission sections.
 */
using System;
using UnityEngine;

public class SaveData
{
    static SaveItemData        m_item;
	static SaveAwardData 	   m_award;
    static SaveItemData        m_titem;
    static SaveMissionDressData m_mission_dress;
    static SaveMissionData      m_mission;
    static SavePlayerData       m_player;
    static SaveEquipData        m_equip;


	/// <summary>
	/// Reloads saved sections first, so in-memory changes not yet saved are replaced by stored
	/// data. It then returns the first equip entry whatever its Index, or null when the list is
	/// empty.
	/// </summary>
	public static EquipData GetEquipDress(){
        Load ();
		foreach( EquipData d in Equip().EquipList ){
            Debug.Log("装備しているドレス:"+d.DressId );
            return d;
        }
        Debug.Log("ERROR:ドレスがみつからない");
        
        return null;

    }
    public static SaveMissionDressData MDress(){
        if (m_mission_dress == null) {
            m_mission_dress = new SaveMissionDressData();
        }
        return m_mission_dress;
    }
    /// <summary>
    /// Linear scan of the item list for an entry of type "dress" with this id; returns null if
    /// there is none.
    /// </summary>
    public static ItemData GetDressId( int _id )
    {
        foreach( ItemData d in Item().ItemList  ){
            if( d.type == "dress" && d.id == _id ){
                return d;
            }
        }


        return null;
    }
    public static SaveMissionData Mission(){
        if (m_mission == null) {
            m_mission = new SaveMissionData();
        }
        return m_mission;
    }
	public static SaveEquipData Equip(){
		if (m_equip == null) {
			m_equip = new SaveEquipData();
		}
		return m_equip;
	}

    public static string CurrentMission(){
        return "mission" + CurrentMissionNo();
    }
    public static int CurrentMissionNo(){
        return Player().CurrentMission;
    }

    /// <summary>
    /// Counts cleared missions in group _current, where a mission's group is Id / 100 + 1 using
    /// integer division. For example, Id 205 gives 2 + 1 = 3, so it counts when _current is 3.
    /// </summary>
    public static int ClearMissionNum( int _current ){
        int count = 0;
        foreach( MissionData _d in Mission().MissionList ){
            int _check = (_d.Id / 100)+1;
            if( _check != _current ){
                continue;
            }
            if( _d.ClearFlg == true ){
                count ++;
            }
        }
        return count;
    }
    /// <summary>
    /// Dress capacity starts at 15 and grows by one every 10 levels; level 25 gives 25 / 10 + 15 =
    /// 17.
    /// </summary>
    public static int MaxDressNum(){
        int _level = Player().Level();
        return (_level / 10) + 15;
    }
    /// <summary>
    /// One slot plus one per 10 levels, one more from level 3 and another from level 5. Level 4
    /// gives 0 + 1 + 1 = 2; level 12 gives 1 + 1 + 1 + 1 = 4.
    /// </summary>
    public static int MaxEquipDressNum(){
        int _level = Player().Level();
        int _siz = (_level/10)+1;
        if( _level >= 3 ){
            _siz++;
        }
        if( _level >= 5 ){
            _siz++;
        }
        return _siz;
    }
    /// <summary>
    /// Sums the value field of dress items, so it counts owned copies rather than distinct dress
    /// ids.
    /// </summary>
    public static int DressNum(){
        int _count = 0;
        foreach (ItemData _item in Item().ItemList) {
            if (_item.type == "dress") {
                _count += _item.value;
            }
        }
        return _count;
    }
	public static SaveAwardData Award(){
		if (m_award == null) {
			m_award = new SaveAwardData ();
		}
		return m_award;
	}

	
	public static SaveItemData Item(){
		if (m_item == null) {
			m_item = new SaveItemData();
		}
		return m_item;
	}

    /// <summary>
    /// Same type as Item() but a separate instance, stored under its own key.
    /// </summary>
    public static SaveItemData TempItem()
    {
        if (m_titem == null) {
            m_titem = new SaveItemData();
        }
        return m_titem;
    }

    public static SavePlayerData Player()
    {
        if (m_player == null) {
            m_player = new SavePlayerData();
        }
        return m_player;
    }


    /// <summary>
    /// Returns the clear flag of the first mission with exactly this Id, or false if none is
    /// recorded. Unlike Mission().check, it does not add a missing entry.
    /// </summary>
    static public bool clearMission( int _id ){
        foreach (MissionData _m in Mission().MissionList) {
            if (_m.Id == _id) {
                return _m.ClearFlg;
            }
        }
        return false;
    }
    /// <summary>
    /// PlayerPrefs.Save flushes all keys together after every section is written. Returns true
    /// whenever it completes without an exception.
    /// </summary>
    static public bool Save(){

        Serialize.Save<SaveItemData> ("SaveItemData", Item() );
        Serialize.Save<SaveItemData> ("SaveTempItemData", TempItem() );
        Serialize.Save<SaveMissionDressData> ("SaveMissionDressData", MDress() );
        Serialize.Save<SaveMissionData> ("SaveMissionData", Mission() );
        Serialize.Save<SavePlayerData> ("SavePlayerData", Player() );
		Serialize.Save<SaveEquipData> ("SaveEquipData", Equip() );
		Serialize.Save<SaveAwardData> ("SaveAwardData", Award() );
		PlayerPrefs.Save ();
		return true;
    }
    /// <summary>
    /// A missing key makes Serialize.Load return null, which nulls that field; the lazy accessors
    /// then build an empty section on next use. Any exception, such as a type rejected by the
    /// binder or bad Base64, is logged and swallowed. Sections assigned before the failure stay
    /// loaded and the rest keep their previous value. True is returned either way.
    /// </summary>
    static public bool Load(){
        
        try{
            m_titem = Serialize.Load<SaveItemData> ("SaveTempItemData");
            m_item = Serialize.Load<SaveItemData> ("SaveItemData");
            m_mission = Serialize.Load<SaveMissionData> ("SaveMissionData");
            m_player = Serialize.Load<SavePlayerData> ("SavePlayerData");
            m_equip = Serialize.Load<SaveEquipData> ("SaveEquipData");
            m_award = Serialize.Load<SaveAwardData> ("SaveAwardData");
            // Recreates the temp item section when its key was missing, so the Count check below
            // does not dereference null.
            TempItem();
            // With fewer than three entries, item ids 0 to 2 are added with value 0. For ids
            // already present, Add only adds zero, so they stay unchanged.
            if (m_titem.ItemList.Count < 3) {
                m_titem.Add (0, "item", 0);
                m_titem.Add (1, "item", 0);
                m_titem.Add (2, "item", 0);
            }
            // Ensures power ids 0 to 3 exist, new ones starting at 1; existing power values are
            // left as they are.
            for(int i = 0; i < 4; i ++ ){
                if( m_titem.check( i, "power" ) == null ){
                    m_titem.Add( i, "power", 1);
                }
            }

        } catch( Exception e ){
            Debug.Log ("セーブデータ読込失敗:" + e.Message );
        }

        return true;
    }
	
}
