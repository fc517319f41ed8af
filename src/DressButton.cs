/*
 * Dress list button. Update mirrors HP into the child Text each frame. event_push removes any open
 * MissionSelectDress dialog, then creates a new dialog_select_dress for this button's ID and equip
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressButton : MonoBehaviour
{

    public int HP { get; set; }
    public int Reinforce { get; set; }
    public int ATK { get; set; }
    public int ID { get; set; }
    


    public bool IsEquip { get; set; }

    Text m_text;

    // Use this for initialization
    void Start()
    {
        foreach (Transform trans in this.transform)
        {
            // The loop keeps the last child's Text component.
            m_text = trans.GetComponent<Text>();

        }
    }

    // Update is called once per frame
    void Update()
    {
        m_text.text = string.Empty + HP;
    }
    //ボタンを押したらダイアログ表示
    public void event_push()
    {
        //MissionSelectDressがあれば消す。
        foreach (GameObject items in this.transform.FindRootObject())
        {
           
            MissionSelectDress script = items.GetComponent<MissionSelectDress>();
            if(script){
                Destroy(items);
            }
        }

        GameObject dialog_m = (GameObject)Resources.Load("prefab/dialog_select_dress");
        GameObject dialog_m_game = Instantiate(dialog_m);
        MissionSelectDress m = dialog_m_game.GetComponent<MissionSelectDress>();
        // The dress and the equip flag are passed in before the dialog is activated.
        m.SelectDress = SaveData.GetDressId(this.ID);
        m.Call(this.IsEquip);
        dialog_m_game.SetActive(true);
    }
}
