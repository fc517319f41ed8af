/*
 * Shows the details of a chosen stage and starts it. setActiveDialog opens the dialog for a stage
 * id, syncs the mission's clear state, and fills the progress bar, item icons and stage texts. OK
 * stores the id in GLOBAL.SelectStage, which the mission map and result screen read back, and
 * loads the game scene if any dress exists.
 */
using UnityEngine;
using UnityEngine.UI;
public class MissionSelectDialog : MyBehaviour
{
    public GameObject m_equiplist;
    public GameObject m_itemlist;
    public GameObject m_clear_gauge;
    public GameObject m_clear_image;
    public int SelectStageId{get;set;}
    public void setActiveDialog(int _stage_id){
        this.gameObject.SetActive(true);
        this.SelectStageId = _stage_id;
        m_clear_image.SetActive(false);
        RectTransform clear = m_clear_gauge.GetComponent<RectTransform>();
        Vector2 vec = clear.sizeDelta;
        vec.x = 0;
        STAGE_MASTER stage = MASTER.GET_STAGE_M("stage"+_stage_id);
        int count = stage.ClearNum;
        foreach (MissionData mission in SaveData.Mission().MissionList)
        {
            if ((_stage_id ) == mission.Id)
            {
                // A mission that reached the target is marked cleared and its Hole is capped at
                // ClearNum. This changes the save data in memory, but nothing is saved here.
                if(stage.ClearNum<=mission.Hole){
                    mission.ClearFlg = true;//スコアに更新
                    mission.Hole = stage.ClearNum;
                }
                m_clear_image.SetActive(mission.ClearFlg);
                // Bar width is progress times 240, so Hole 5 of ClearNum 10 gives 120. Only the
                // first matching mission counts.
                vec.x = (((float)mission.Hole) / ((float)stage.ClearNum)) * 240;
                count = stage.ClearNum - mission.Hole;
                break;
                
            }
        }
        clear.sizeDelta = vec;
        m_equiplist.SetActive(true);
        m_itemlist.SetActive(true);
        ItemMission item = m_itemlist.GetComponent<ItemMission>();
        // Item icons are filled only when the item list has an ItemMission component.
        if(item){
            item.setIcons(_stage_id);
        }
        
        Debug.Log("setActiveDialog"+_stage_id);
        // Texts are matched by child name under the Image child, and unknown names are ignored.
        foreach (Transform child in this.transform)
        {
            if (child.name == "Image")
            {
                foreach (Transform child2 in child)
                {
                    switch (child2.name)
                    {
                        case "Name":
                            Text name = child2.GetComponent<Text>();
                            name.text = stage.Name;
                            break;
                        case "Text":
                            Text text = child2.GetComponent<Text>();
                            text.text = stage.Info;
                            break;
                        case "clear_text":
                            {
                                Text clearText = child2.GetComponent<Text>();
                                if(stage.Clear!="clear1"){
                                    clearText.text = MASTER.GET_CLEAR_M(stage.Clear);
                                }else{
                                    clearText.text = MASTER.GET_CLEAR_M(stage.Clear)+"\n"+MASTER.GET_TEXT_M("at")+count;
                                }
                            }
                            break;
                        case "Yes":break;
                    }
                }
            }
        }
    }
	void Start () {
        
    }
    void Update () {
        
	}
    public void OK(){
        // Without any dress an alert is shown and the stage does not start; the equip list is
        // hidden in both cases.
        if (getDressCount() == 0)
        {
            setAlertDialog(MASTER.GET_TEXT_M("no_dress"));
        }
        else
        {
            GLOBAL.SelectStage = this.SelectStageId;
            LoadTransition.Load("scene", 0.5f, null, Color.white, 0);
        }        
        m_equiplist.SetActive(false);

    }
    public void NO()
    {
        this.gameObject.SetActive(false);
        m_equiplist.SetActive(false);
    }
    public void selectDialog(int _stage)
    {
        // Loads the spekio scene with the hole texture as the transition image.
        Texture animeload = Resources.Load<Texture>("game/hole");
        LoadTransition.Load("spekio", 0.5f, animeload, Color.white, 1);
    }
}
