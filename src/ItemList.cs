/*
 * Builds the equip slot buttons. SetActive2 creates one button per unlocked slot plus one locked
 * button labelled with the next unlock level. refreshBtn then puts the equipped dress icon on each
 * slot and stores its id on the btnEquip. After each rebuild, the linked m_obj's EquipDressCount
 * is refreshed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemList : MyBehaviour
{
    public GameObject m_itemList;
    public GameObject m_obj;

    public void SetActive2(bool active)
    {

        GameObject _prefab = (GameObject)Resources.Load("prefab/btn_equip");

        int level = SaveData.Player().Level();
        int maxcount = SaveData.MaxEquipDressNum();
        // The one extra button beyond the unlocked slots is the locked one, shown last.
        maxcount++;

        // 既存のボタンを削除する
        foreach (Transform t in gameObject.transform)
        {
            // Deactivating first matters because Destroy waits until frame end and refreshBtn
            // skips inactive children. Without it, the old buttons would shift the slot numbering
            // in this frame.
            t.gameObject.SetActive(false);
            GameObject.Destroy(t.gameObject);
        }

        // ボタンを先に作成する(LOCKの分を増やす)
        for (int i = 0; i < maxcount; i++)
        {

            GameObject _obj = GameObject.Instantiate(_prefab);

            _obj.SetActive(true);
            _obj.transform.SetParent(gameObject.transform);

            RectTransform r = _obj.GetComponent<RectTransform>();
            r.localScale = Vector3.one;

            if (i == maxcount - 1)
            {
                foreach (Transform t in _obj.transform)
                {
                    // 数を表示
                    if (t.name == "num")
                    {
                        Text i_num = t.GetComponent<Text>();
                        if (i_num)
                        {
                            // Next unlock label: below 3 shows LV3, below 5 LV5, below 10 LV10,
                            // otherwise the next multiple of ten. For example, level 14 gives LV20
                            // and level 20 gives LV30.
                            if (level < 3)
                            {
                                i_num.text = "LV3";
                            }
                            else if (level < 5)
                            {
                                i_num.text = "LV5";
                            }
                            else if (level < 10)
                            {
                                i_num.text = "LV10";
                            }
                            else
                            {
                                i_num.text = "LV" + ((level/10)*10+10);
                            }
                        }
                    }
                }

                Button _btn = _obj.GetComponent<Button>();
                // The locked button cannot be pressed and skips the list setup below.
                _btn.interactable = false;
                continue;
            }

            foreach (Transform t in _obj.transform)
            {

                // 数を表示
                if (t.name == "num")
                {
                    t.gameObject.SetActive(false);
                }
            }

            // リストを設定して
            btnEquip btn = _obj.GetComponent<btnEquip>();

            // Index is the slot number i, the same order refreshBtn reads from SaveData.Equip().
            btn.m_list = m_itemList;
            btn.Index = i;
        }

        refreshBtn();

        // 装備数の更新
        if (m_obj)
        {
            EquipDressCount edc = m_obj.GetComponent<EquipDressCount>();
            edc.refresh();
        }

    }

    /// <summary>
    /// ボタンのデータを更新する。
    /// </summary>
    public void refreshBtn()
    {
        // num counts only active children, so it lines up with equip slot indexes.
        int num = 0;
        foreach (Transform t in gameObject.transform)
        {
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            // 装備されてたら装備画像をセット
            foreach (Transform g in t)
            {
                // 装備IDすぐ取れる
                btnEquip b = t.gameObject.GetComponent<btnEquip>();

                if (g.name == "icon")
                {
                    // 装備につながってる
                    EquipData eq = SaveData.Equip().GetIndex(num);

                    if (eq != null)
                    {
                        println("装備中です[" + num + "] dress:" + eq.DressId);
                        g.gameObject.SetActive(true);

                        Image i = g.GetComponent<Image>();

                        if (i)
                        {
                            // Dress ids are padded to two digits, e.g. 7 loads dress/weapon_a07.
                            i.sprite = Resources.Load<Sprite>("dress/weapon_a" + (eq.DressId).ToString("00"));
                            i.SetNativeSize();
                        }
                        b.Id = eq.DressId;
                    }
                    else
                    {
                        // Id -1 marks an empty slot.
                        b.Id = -1;
                        g.gameObject.SetActive(false);
                    }
                }

            }
            num++;
        }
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
