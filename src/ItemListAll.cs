/*
 * Lists owned dress items as buttons, leaving out copies already equipped. SetActive2 requests the
 * user's items from the server when a local save loads and builds the list in connectResult;
 * without a save it builds from local data at once. initList creates one btn_itemlist button per
 * unequipped copy and shows m_text when none are left.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemListAll : MyBehaviour
{
    public GameObject m_text;

    public void SetActive2(bool active)
    {
        if (SaveData.Load())
        {
            Hashtable hash = new Hashtable();

            hash.Add("user_id", SaveData.Player().UserId);

            Connect("Useritem/get", hash, false);
        }
        else
        {
            initList();
        }
    }

    int checkEq(ArrayList eq, ItemData d)
    {
        // Returns the position of the first equip with the same dress id, or -1 when none match.
        int ret = -1;

        int num = 0;
        // 装備中かチェック
        foreach (EquipData n in eq)
        {
            if (n.DressId == d.id)
            {
                return num;
            }
            num++;
        }

        return ret;
    }

    public void initList()
    {
        GameObject _prefab = (GameObject)Resources.Load("prefab/btn_itemlist");

        // A working copy of the equip list, so matched entries can be removed without touching the
        // saved list.
        ArrayList equip = new ArrayList();

        foreach (EquipData ed in SaveData.Equip().EquipList)
        {
            println("装備中:" + ed.DressId);
            equip.Add(ed);
        }

        int count = 0;
        // 既存のボタンを削除する
        foreach (Transform t in gameObject.transform)
        {
            GameObject.Destroy(t.gameObject);
        }

        foreach (ItemData d in SaveData.Item().ItemList)
        {
            if (d.type == "dress")
            {
                println("initList:" + d.type + ":" + d.id + " value:" + d.value);
                // すでに装備してる分を除いた配列から選択

                for (int i = 0; i < d.value; i++)
                {
                    // 装備ははずす
                    int equip_index = checkEq(equip, d);
                    // Each equipped copy cancels one owned copy. With value 2 and one equip of
                    // that id, the first pass removes the equip and the second makes a button.
                    if (equip_index >= 0)
                    {
                        equip.RemoveAt(equip_index);
                        continue;
                    }
                    GameObject _obj = GameObject.Instantiate(_prefab);

                    _obj.SetActive(true);
                    _obj.transform.SetParent(gameObject.transform);
                    RectTransform r = _obj.GetComponent<RectTransform>();
                    r.localScale = Vector3.one;

                    // リストを設定して

                    btnItemList btn = _obj.GetComponent<btnItemList>();

                    btn.Id = d.id;

                    refreshBtn(_obj, d.type + "" + d.id + " 数:" + d.value);
                    println("リスト登録:" + d.id);
                    count += 1;
                }
            }
            else
            {
                // Non-dress items are only logged and get no button.
                MonoBehaviour.print("[CAUTION]not item:" + d.type);
            }
        }

        // count drives the empty-list text: shown at zero, hidden otherwise.
        if (count == 0)
        {
            m_text.SetActive(true);
        }
        else
        {
            m_text.SetActive(false);
        }
    }

    /// <summary>
    /// 通信結果を受けてリストを作り直す。
    /// </summary>
    public override void connectResult(String _text)
    {
        base.connectResult(_text);
        initList();
    }
    void refreshBtn(GameObject _obj, String _name)
    {
    }

    // Use this for initialization
    void Start()
    {
        // リストを作る
        SetActive2(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
