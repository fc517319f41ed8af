/*
 * Tutorial version of the dress list: Start replaces the roster with one fixed dress, builds its
 * card and spawns it through the inherited NextCard. Its members share names with MissionDressList
 * but hide rather than override them, so base code such as NextCard still calls the base
 * setCardScale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionDressListTuto : MissionDressList
{
    void debugMissionDress()
    {
        // Adds dress items with ids 1 to 3 and value 1 to the item list and saves, without first
        // checking what is already there.
        Debug.Log("=========服がないのでDebugDress追加:");
        for (int i = 0; i < 3; i++)
        {
            ItemData itemData = new ItemData();
            itemData.id = i + 1;
            itemData.type = "dress";
            itemData.value = 1;
            SaveData.Item().ItemList.Add(itemData);
        }
        SaveData.Save();
    }
    void setMissionDress()
    {
        // The roster is cleared and given a single dress: id 1, hp 99, atk 20. The list is saved
        // afterwards.
        SaveData.MDress().MissionDressList.Clear();
        ArrayList temp_list = new ArrayList();
        {
            MissionDressData temp = new MissionDressData();
            temp.type = "dress";
            temp.hp = 99;
            temp.atk = 20;
            temp.id = 1;
            temp_list.Add(temp);
        }
        Debug.Log("temp_list:" + temp_list.Count);
        SaveData.MDress().MissionDressList.Add(temp_list[0]);
        SaveData.Save();
    }


    void createMissionIcon()
    {
        GameObject prefab = (GameObject)Resources.Load("prefab/dress");
        ArrayList dress = SaveData.MDress().MissionDressList;
        Debug.Log("Tuto DressNum:" + dress.Count);

        setCard(dress, prefab);
    }

    void Start()
    {
        // Order matters: the roster must be set before the cards are built. NextCard then consumes
        // its only entry, so the next NextCard call finds the roster empty and opens the game over
        // dialog.
        setMissionDress();
        createMissionIcon();
        NextCard();
    }
    public void setCard(ArrayList dress, GameObject prefab)
    {
        int i = 0;
        // As in the base class, a blank card sits at child index 0 ahead of the single dress card.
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
}
