/*
 * Game-over screen: on start it posts a mission-clear request with zero exp and money, listing
 * every equipped dress id as broken. changeHome then empties the equip list, saves and returns
 * home.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MyBehaviour
{
    public Texture m_tex;

    void Start()
    {
        // API送信
        Hashtable hash = new Hashtable();

        hash.Add("user_id", SaveData.Player().UserId);
        hash.Add("add_exp", "" + 0);
        hash.Add("add_money", "" + 0);

        ArrayList _breaklist = new ArrayList();
        // Built from EquipList, which changeHome clears afterwards.
        foreach (EquipData ed in SaveData.Equip().EquipList)
        {
            _breaklist.Add(ed.DressId);
        }
        hash.Add("break_dresses", _breaklist);

        Connect("User/mission_clear", hash, false);
    }

    public void changeHome()
    {
        SaveData.Equip().EquipList.Clear();
        SaveData.Save();

        LoadTransition.Load("home", 0.5f, m_tex, Color.white);
    }
}
