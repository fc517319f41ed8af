/*
 * Battle item button that gathers usable items from saved data, shows one at a time and uses it on
 * tap. Start fills list with UseItem entries, refresh draws the entry at item_index, and TapOn
 * cycles the index. execItem applies the selected item, lowers its count and records the use in
 * GLOBAL.BattleUseItem. exe_item_count is a cooldown that FixedUpdate counts down; while it is
 * above zero, execItem does nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One usable stack: id is the MASTER.ITEM key such as item0, num is the remaining count and iid is
/// the stored item id.
/// </summary>
public class UseItem
{
    public int num;
    public string id;
    public int iid;//item strage


    public UseItem(string _id, int _num = 0, int iid = 0)
    {
        id = _id;
        num = _num;
        this.iid = iid;
    }

}


public class SelectBattleItem : MonoBehaviour
{
    public ArrayList list = new ArrayList();
    public GameObject m_button;
    public int item_index = 0;
    public int exe_item_count = 0;

    private void Awake()
    {
        

    }

    private void Start()
    {
        foreach (ItemData data in SaveData.TempItem().ItemList)
        {
            if (data.value > 0 && data.type == "item")
            {
                // Temp items of type item become keys built from their id; for data.id 2 the key
                // is item2.
                list.Add(new UseItem("item" + data.id, data.value, data.id));
            }
        }

        foreach (ItemData data in SaveData.Item().ItemList)
        {
            if (data.type == "summon" && data.value > 0)
            {
                Debug.Log("summon d:" + data.id);
                // Every summon entry maps to key item3, which execItem routes to Summon, and keeps
                // iid 0.
                list.Add(new UseItem("item3", data.value));
            }
        }

        refresh();

    }

    private void refresh()
    {
        
        // With an empty list, item_index points at no entry, so nothing is drawn.
        if (list.Count == 0)
        {
            return;
        }
        Image image = m_button.GetComponent<Image>();
        UseItem item = (UseItem)list[item_index];
        image.sprite = Resources.Load<Sprite>("item/"+MASTER.ITEM[item.id]);
        
        Text text = m_button.GetComponentInChildren<Text>();
        if (text)
        {
            text.text = "" + item.num;
        }
    }

    void FixedUpdate()
    {
        if (exe_item_count > 0)
        {
            exe_item_count--;
        }
    }

    public void TapOn()
    {
        item_index++;
        // Wraps to the first entry after the last; with three entries, index 2 goes to 0.
        if (list.Count <= item_index)
        {
            item_index = 0;
        }
        refresh();
    }


    public void execItem()
    {
        if (exe_item_count > 0 || list.Count == 0)
        {
            return;
        }

        UseItem item = (UseItem)list[item_index];
        Debug.Log("execItem:" + item.id+":"+item.num);

        // A stack at zero stays selectable but does nothing.
        if (item.num <= 0)
        {
            return;
        }



        // The three bomb items differ only in blast radius: 60, 120 and 180.
        switch (item.id)
        {
            case "item0":
            
                Bomb(60);

                break;
            case "item1":
                Bomb(120);
                break;
            case "item2":
                Bomb(180);
                break;
            case "item3":
                //サモン
                Summon();
                break;

        }

        item.num--;

        refresh();

        // Each use is recorded as its own entry with count 1.
        GLOBAL.BattleUseItem.Add(new UseItem(item.id,1,item.iid));
    }


    public void Bomb(float _radius = 40) {
        UseItem item = (UseItem)list[item_index];

        //ボム生成
        GameObject obj = Resources.Load("prefab/battle/item_use") as GameObject;
        GameObject instance = Instantiate(obj);

        foreach (GameObject root in this.transform.FindRootObject())
        {
            if (root.name == "UI")
            {
                instance.transform.SetParent(root.transform);

            }
        }


        Image image = instance.GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>("item/" + MASTER.ITEM[item.id]);
        instance.SetActive(true);


        var bomb = instance.GetComponent<battleItem>();
        bomb.radius = _radius;//爆発半径




    }
    public void Summon() {
        GameObject obj = Resources.Load("prefab/summon") as GameObject;
        GameObject instance = Instantiate(obj);
        instance.SetActive(true);
        // Blocks execItem for 30 fixed-update steps.
        exe_item_count = 30;

        foreach (GameObject root in this.transform.FindRootObject())
        {
            if (root.name == "Enemies")
            {
                foreach (Transform tf in root.transform) {

                    var enemy = tf.GetComponentInChildren<EnemyBase>();
                    // Bosses lose half their HP by integer division, so 75 gives 37. Others lose
                    // 10% truncated, so HP 25 takes 2 and HP 9 takes 0.
                    if (enemy.Boss)
                    {
                        enemy.ApplyDamage(enemy.HP / 2);

                    }
                    else {
                        enemy.ApplyDamage((int)(enemy.HP * 0.1f));
                        
                    }

                }
                break;
            }
        }
    }


}
