/*
 * Builds the mission's dress roster from the equip slots, shows it as a row of cards and spawns
 * the characters one at a time. Awake fills the saved MissionDressList, and Start turns it into
 * card icons behind one blank leading card before calling NextCard. Each NextCard drops the front
 * card, enlarges the next one and spawns a player or summon from the head of the list, removing
 * that entry; when the list is empty it opens the game over dialog instead. FixedUpdate then
 * slides the cards into place from a decaying offset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionDressList : MyBehaviour
{

    public GameObject main;
    public GameObject game;
    public GameObject m_player_canvas;
    public GameObject m_combo;
    bool anime_flg = false;
    int anime = 0;
    float anime_move_w = 0;
    void Awake()
    {
        setMissionDress();
    }

    void debugMissionDress()
    {
        // Only adds entries when no equipment exists, calling Set for indexes 0 to 2 with 10.
        if (SaveData.Equip().EquipList.Count > 0)
        {
            return;
        }
        Debug.Log("=========服がないのでDebugDress追加:");
        for (int i = 0; i < 3; i++)
        {
            SaveData.Equip().Set(i, 10);
        }
    }
    void setMissionDress()
    {
        // The roster is rebuilt from scratch each time. Equip slots 0 to 9 that return null are
        // skipped, so the roster keeps slot order without gaps.
        SaveData.MDress().MissionDressList.Clear();
        ArrayList temp_list = new ArrayList();
        for (int i = 0; i < 10; i++)
        {
            EquipData data = SaveData.Equip().GetIndex(i);
            if (data != null)
            {
                Debug.Log("DressList→MissionDressとして登録:" + data.DressId);
                MissionDressData temp = new MissionDressData();
                DRESS_MASTER mas = MASTER.GET_DRESS_M("dress" + data.DressId);
                temp.type = "dress";
                temp.id = data.DressId;
                temp.hp = mas.Hp;
                temp.atk = mas.Atk;
                temp_list.Add(temp);
            }
        }
        while (temp_list.Count > 0)
        {
            SaveData.MDress().MissionDressList.Add(temp_list[0]);
            temp_list.RemoveAt(0);
        }
        SaveData.Save();
    }

    public void connectResult(string _text)
    {

    }

    void createMissionIcon()
    {

        GameObject prefab = (GameObject)Resources.Load("prefab/dress");
        ArrayList dress = SaveData.MDress().MissionDressList;
        Debug.Log("DressNum:" + dress.Count);

        setCard(dress, prefab);
    }

    void Start()
    {
        createMissionIcon();
        NextCard();
    }
    public void setCard(ArrayList dress, GameObject prefab)
    {
        int i = 0;
        // A blank card is parented first, so child index 0 is a placeholder and dress[k] sits at
        // child index k + 1; NextCard relies on this offset.
        GameObject under = createDressIcon(prefab, new MissionDressData());
        under.transform.SetParent(transform, false);
        foreach (MissionDressData dr in dress)
        {
            GameObject dr_panel = createDressIcon(prefab, dr);
            RectTransform rect = dr_panel.GetComponent<RectTransform>();
            Vector3 pos = rect.localPosition;
            if (i == 0)
            {
                rect.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                rect.localScale = new Vector3(.6f, .6f, 1);
            }
            rect.localPosition = pos;
            dr_panel.transform.SetParent(transform, false);
            i++;
        }

    }
    public void setCardScale(int _offset = 1)
    {
        int i = 0;
        // With the default offset 1, child 1 grows to 1.2, other children before index 5 shrink to
        // 0.8 and the rest stay at 1. Positions are zeroed so that FixedUpdate can lay them out.
        foreach (Transform child in transform)
        {
            RectTransform rect = child.GetComponent<RectTransform>();
            Vector2 vec = rect.localScale;
            if (i == _offset)
            {
                vec.x = 1.2f;
                vec.y = 1.2f;
            }
            else if (i < 5)
            {
                vec.x = .8f;
                vec.y = .8f;
            }
            else
            {
                vec.x = 1f;
                vec.y = 1f;
            }
            rect.localScale = vec;
            Vector2 vec2 = rect.anchoredPosition;
            vec2.x = 0;
            vec2.y = 0;
            rect.anchoredPosition = vec2;
            i++;
        }
    }
    public void setCardPosition(float _offset = 0)
    {
        RectTransform rect = GetComponent<RectTransform>();
        Debug.Log("t:" + rect.localScale.x + ":" + rect.localScale.y);
    }
    public void NextCard()
    {

        // 削除
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
            break;
        }
        // 動かす
        this.setCardScale();
        ArrayList dress = SaveData.MDress().MissionDressList;
        Debug.Log("DressNum2:" + dress.Count);
        if (dress.Count > 0)
        {

            MissionDressData temp = (MissionDressData)dress[0];
            if (temp.type == "dress")
            {
                GameObject prefab = (GameObject)Resources.Load("prefab/player");

                GameObject player = Instantiate(prefab);
                player.SetActive(true);
                PlayerCharacter chara = player.GetComponent<PlayerCharacter>();

                chara.SetMainObject(main);
                chara.SetComboObject(m_combo);
                // Attack is the roster value plus the stored power bonus for the dress's weapon
                // type, truncated to int.
                if (chara)
                {
                    chara.HP = temp.hp;
                    chara.ID = temp.id;
                    chara.ATK = (int)(temp.atk + SaveData.TempItem().GetPower(MASTER.GET_WEAPON_TYPE(temp.id), "power"));
                    chara.CRIPER = 0;
                    // Crit chance is 5 for ids 1 to 3, 8 for id 4 and 0 otherwise. Evasion below
                    // is 10, 15 or 50 for ids 5, 6 and 7, and 0 otherwise.
                    switch (temp.id)
                    {
                        case 1:
                        case 2:
                        case 3:
                            chara.CRIPER = 5;
                            break;
                        case 4:
                            chara.CRIPER = 8;
                            break;
                    }
                    chara.AVOPER = 0;
                    switch (temp.id)
                    {
                        case 5:
                            chara.AVOPER = 10;
                            break;
                        case 6:
                            chara.AVOPER = 15;
                            break;
                        case 7:
                            chara.AVOPER = 50;
                            break;
                    }
                    // Ids 1-4, 5-7, 8/9/11 and 10 map to types 1 to 4 with their speeds. Any other
                    // id leaves SPD and TYPE as the instantiated component had them.
                    switch (temp.id)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            chara.SPD = 300000;
                            chara.TYPE = 1;
                            break;
                        case 5:
                        case 6:
                        case 7:
                            chara.SPD = 360000;
                            chara.TYPE = 2;
                            break;
                        case 8:
                        case 9:
                        case 11:
                            chara.TYPE = 3;
                            chara.SPD = 440000;
                            break;
                        case 10:
                            chara.TYPE = 4;
                            chara.SPD = 0;
                            break;
                    }
                    chara.setAppear();
                    Debug.Log("SET PLAY:" + temp.hp);
                }

                RectTransform rect = player.GetComponent<RectTransform>();
                Vector3 position = rect.localPosition;
                position.x = 360f;
                position.y = -200;
                rect.localPosition = position;
                rect.anchoredPosition = new Vector2(0, 0);
                // anchoredPosition is assigned after localPosition, so it decides the final x and
                // y. SetParent with false keeps these local values under the player canvas.
                player.transform.SetParent(m_player_canvas.transform, false);
            }
            else
            {
                // Non-dress entries only instantiate the summon prefab, without a parent or stats.
                GameObject summon = (GameObject)Resources.Load("prefab/summon");
                GameObject summon2 = Instantiate(summon);
                summon2.SetActive(true);
            }


            // The spawned entry is removed from the roster, so the next call takes the following
            // one, and the slide restarts from a 150 offset.
            dress.RemoveAt(0);
            anime_move_w = 150;
            anime = 0;
            anime_flg = true;
        }
        else
        {
            // An empty roster ends the mission with the game over dialog, and no card animation
            // starts.
            println("game over");
            GameObject prefabOver = (GameObject)Resources.Load("prefab/dialog_game_over");
            GameObject over = Instantiate(prefabOver);
            over.SetActive(true);

        }
    }
    void FixedUpdate()
    {
        if (anime_flg)
        {

            // Each child is placed right after the previous one, advancing by 150 times its scale.
            // For example, scales 0.8, 1.2 and 0.8 with offset 150 give x 150, 270 and 450. The
            // offset shrinks by 10% per step, so the row eases left toward x 0 and stops after 201
            // steps.
            float w = anime_move_w;
            int i = 0;
            foreach (Transform child in transform)
            {
                RectTransform rect = child.GetComponent<RectTransform>();
                Vector2 pos = rect.anchoredPosition;
                pos.x = w;
                rect.anchoredPosition = pos;
                w = w + 150 * rect.localScale.x;
                i++;
            }
            anime_move_w *= 0.9f;
            anime++;
            if (anime > 200)
            {
                anime_flg = false;
            }
        }
    }
}
