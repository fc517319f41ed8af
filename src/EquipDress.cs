/*
 * Fills a panel with one outfit's data and lets a button remove that outfit from the equipped
 * list. Start finds the child Text and Image components by their object names. setValue then fills
 * those components from master data for a given id, and stores the slot index. btn later passes
 * that index to the equipped list's delete and refreshes every EquipList's ItemList. Start must
 * run before setValue, because setValue writes to the fields Start fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipDress : MyBehaviour
{
	
    Text m_name;
    Text atk,hp,speed,love,skill;
    Image wep_icon;
    /// <summary>
    /// Equipped-list slot of the shown outfit; setValue stores it only when the index given is not
    /// negative, and btn deletes this slot.
    /// </summary>
    int index=-1;
    public EquipDress()
    {
    }


    // Use this for initialization
    public void Start()
    {
 		
        // Each direct child is matched by its exact name; children with unmatched names are only
        // logged.
        foreach (Transform children in transform) {
            switch(children.name){
                case "Name":
                    m_name = children.GetComponent<Text>();
                break;
                case "Atk":
                    atk = children.GetComponent<Text>();
                    break;
                case "Hp":
                    hp = children.GetComponent<Text>();
                 break;
                case "Speed":
                    speed = children.GetComponent<Text>();
                 break;
                case "Skill":
                    skill = children.GetComponent<Text>();
                 break;
                case "per":
                    love = children.GetComponent<Text>();
                    // This label always shows the power bonus for weapon type 0, read once here,
                    // while setValue adds the bonus for the outfit's own type to attack.
                    ItemData item=SaveData.TempItem().check(0,"power");
                    love.text = "+"+item.value;
                    wep_icon=children.GetComponentInChildren<Image>();
                    break;
            default:
                Debug.Log("TT:"+children.name);
                break;
            }
        }
    }

    public void setValue(int _id,int _index = 0){
        // A negative index only calls position with 0,1000 and leaves the texts and the stored
        // index unchanged.
        if(_index < 0){
            //hidden
            position(gameObject,0,1000);
            return;
        }
        position(gameObject,170,0);

        DRESS_MASTER chara = MASTER.GET_DRESS_M("dress"+_id);
        if(m_name) m_name.text = chara.Name;

        // Types 0, 1 and 2 choose the icon, speed word and skill text; any other type keeps the
        // previous icon, shows the fast speed word and "---".
        int weapon_type = MASTER.GET_WEAPON_TYPE(_id);

        if(wep_icon){
            switch(weapon_type){
                case 0:
                    wep_icon.sprite = Resources.Load<Sprite>("item/LV_AX");
                    break;
                case 1:
                    wep_icon.sprite = Resources.Load<Sprite>("item/LV_SWARD");
                    break;
                case 2:
                    wep_icon.sprite = Resources.Load<Sprite>("item/LV_RANCE");
                    break;
            }
        }

        ItemData item=SaveData.TempItem().check(weapon_type,"power");
        Debug.Log("ITEM:"+item);
        // Example: Atk 30 with a bonus value of 5 shows "35".
        atk.text =""+(chara.Atk+ item.value);
        hp.text =""+chara.Hp;

        // LangType 0 uses the Japanese words; any other value uses the English ones.
        if(SaveData.Player().LangType == 0){
            switch (weapon_type)
            {
                case 0:
                    speed.text = "遅い";
                    break;
                case 1:
                    speed.text = "普通";
                    break;
                default:
                    speed.text = "速い";
                    break;
            }
        }else{
            switch (weapon_type)
            {
                case 0:
                    speed.text = "SLOW";
                    break;
                case 1:
                    speed.text = "NORMAL";
                    break;
                default:
                    speed.text = "FAST";
                    break;
            }

        }
        Debug.Log("id:"+ _id +":"+_index + " type:"+ weapon_type);

        switch(weapon_type){
            case 0:
                skill.text = MASTER.GET_TEXT_M("aux_skill");
                break;
            case 1:
                int _per = 0;
                // Only ids 5, 6 and 7 set a percentage (10, 15 and 50); any other sword id shows
                // 0%.
                switch(_id){
                    case 5:
                        _per = 10;
                        break;
                    case 6:
                        _per = 15; 
                        break;
                    case 7:
                        _per = 50;
                        break;
                }

                skill.text = MASTER.GET_TEXT_M("sword_skill")+" "+_per+"%";
                break;
            case 2:
                skill.text = MASTER.GET_TEXT_M("lance_skill");

                break;
            default:
                skill.text = "---";
                break;
        }

        index = _index;
    }

    public void btn(){

        SaveData.Equip().deleteIndex(index);
         //objectの検索（非アクティブでも）
        foreach(GameObject item in transform.FindRootObject()){
            if(item.name == "EquipList"){
            //refresh
                ItemList l = item.GetComponentInChildren<ItemList>();
                l.refreshBtn();
            }
        }
        position(gameObject,0,1000);
    }
}
