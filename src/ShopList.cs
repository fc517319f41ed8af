/*
 * Shop list that creates one purchase button per entry at start and shows m_last when the list is
 * nearly empty. Start builds three ShopData entries. For each one it instantiates the btn_shop
 * prefab as a child and hands the button its type, id and price.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopList : MyBehaviour
{
    public GameObject m_last;
    public AudioClip[] m_voices;

    void Start()
    {
        ArrayList list = new ArrayList();
        for (int i = 0; i < 3; i++)
        {
            ShopData data = new ShopData();
            data.id = i;


            if (i < 5)
            {
                data.icon_name = "bottun_map_a_0" + i;
            }
            else
            {
                data.icon_name = "bottun_map_b_0" + i;
            }
            data.icon_name = "ui/map/" + data.icon_name;

            // Prices by index: 0 costs 300, 1 costs 1000 and 2 costs 3000.
            data.price = 300;
            if (i == 1)
            {
                data.price = 1000;
            }
            else if (i == 2)
            {
                data.price = 3000;
            }

            list.Add(data);

        }
        Debug.Log("array:" + list.Count);

        GameObject obj = Resources.Load("prefab/btn_shop") as GameObject;

        foreach (ShopData data in list)
        {
            GameObject instance = Instantiate(obj);
            instance.transform.SetParent(this.gameObject.transform);
            instance.SetActive(true);
            scale(instance, 1);
            var btn = instance.GetComponent<btnShop>();

            btn.TYPE = "item";
            btn.ID = data.id;
            btn.MONEY = data.price;

        }

    }

    void Update()
    {
        // This runs every frame, so m_last appears as soon as one child or none remains under this
        // object.
        if (this.transform.childCount <= 1)
        {
            m_last.SetActive(true);
        }
        else
        {
            m_last.SetActive(false);
        }
    }

    public void setVoice() {
        var source = GetComponent<AudioSource>();
        // Integer Random.Range excludes its upper bound, so only clips 0 and 1 are ever picked.
        source.clip = m_voices[UnityEngine.Random.Range(0,2)];
        source.volume = SaveData.Player().VOICE;
        source.Play();
    }
}
