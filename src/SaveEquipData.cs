/*
 * Stores which dress is equipped in each numbered slot, as EquipData entries in an ArrayList. Set
 * and deleteIndex edit the list by slot Index and persist immediately through SaveData.Save.
 * refreshList drops equip entries for a dress once they outnumber the owned copies recorded in the
 * item data.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EquipData
{
    public EquipData ()
    {
    
    }
    public int DressId {
        get;
        set;
    }
    public int Index {
        get;
        set;
    }


}

[Serializable]
public class SaveEquipData
{
    public SaveEquipData ()
    {
        EquipList = new ArrayList();
    }
    public ArrayList EquipList{
        get;
        set;
    }

    //装備中の服データを整理する
    public void refreshList(){
        // Owned-copy count per dress, indexed directly by dress id.
        int[] ids = new int[100];
        for( int i = 0; i < ids.Length; i++ ){
            ids[i] = 0;
        }

        Debug.Log("通信後キャッシュ整理=================");
        //まず全部数数える
        foreach (ItemData _item in SaveData.Item().ItemList) {
            if( _item.type == "dress" ){
                ids[_item.id] = _item.value;
            }
        }

        // Walks backward so RemoveAt does not shift entries still to be visited. Each equip entry
        // uses up one owned copy. For example, owning 2 of dress 5 with three entries for it, the
        // lowest-index entry, visited last, drives the count to -1 and is removed.
        for(int i = EquipList.Count-1; i >= 0; i -- ){
            EquipData d = (EquipData)EquipList[i];
            ids[d.DressId]--;
            if( ids[d.DressId] < 0 ){
                //ERROR
                Debug.Log("refresh この服もってないや:" + d.DressId );
                EquipList.RemoveAt( i );
                // Resetting to zero means any further entries for this dress also go below zero
                // and are removed.
                ids[d.DressId]=0;
            }
        }
    }
    public EquipData GetIndex( int index ){
        foreach (EquipData _item in EquipList) {
            if( _item.Index == index ){
                return _item;
            }
        }
        
        return null;
    }
    /// <summary>
    /// Finds the position of the first entry with this slot Index and removes it. Saves even when
    /// nothing matched.
    /// </summary>
    public void deleteIndex( int _index ){
        int idx = -1;
        bool found = false;
        foreach (EquipData _item in EquipList) {
            idx ++;
            Debug.Log("e:" + _item.Index+":"+_index );
            if( _item.Index == _index ){
                found = true;
                break;
            }
            
        }
        if( found && idx >= 0 ){
            Debug.Log("delete index:"+idx );
            EquipList.RemoveAt(idx);
        }
        SaveData.Save();
    }
    /// <summary>
    /// Updates the slot's existing entry in place or appends a new one, so slots set only through
    /// here keep one entry each; then saves.
    /// </summary>
    public void Set( int index, int dress_id ){
        //この装備はある？
        EquipData _data = GetIndex(index);

        bool addflg = false;
        if (_data == null) {
            _data = new EquipData();
            addflg = true;
        }
        _data.Index = index;
        _data.DressId = dress_id;
        Debug.Log("EquipSet: index:"+index+" dress:"+dress_id+ " add:"+addflg );
        if( addflg )
            EquipList.Add( _data );
        SaveData.Save();
    }

}
