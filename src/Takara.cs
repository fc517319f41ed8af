/*
 * Tappable treasure that holds one ItemData. eventTap removes it and shows the gacha_result dialog
 * for one unit. Only when the item's type is item does it also store that unit in the temporary
 * items and save right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class Takara : MyBehaviour
{

    public ItemData m_item
    {
        get;
        set;
    }

    void Start()
    {
    }

    public void setValue(ItemData v)
    {
        m_item = v;
    }

    void Update()
    {
    }

    public void eventTap()
    {
        //ひろう
        Destroy(gameObject);

        GameObject obj = Resources.Load("prefab/gacha_result") as GameObject;
        GameObject instance = Instantiate(obj);
        instance.SetActive(true);

        createItemDialog(instance, m_item.type, m_item.id, 1);

        if (m_item.type == "item")
        {
            SaveData.TempItem().Add(m_item.id, m_item.type, 1);
			SaveData.Save();
        }

    }
}
