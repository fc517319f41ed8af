/*
 * Stage icon that shows cleared missions out of the stage's total. StageNo must be set before
 * Start runs, because Start uses it to look up the total and fill the stage_progress text, such as
 * 3/10. test makes this stage the current mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageIcon : MonoBehaviour
{
    private Text m_name;
    private Text m_stage_num;

    void Start()
    {

        int num = MASTER.STAGE_NUM["mission"+StageNo].END;

        foreach (Transform tf in transform)
        {
            switch (tf.name)
            {
                case "stage_name":
                    m_name = tf.GetComponent<Text>();
                    break;
                case "stage_progress":
                    m_stage_num = tf.GetComponent<Text>();
                    m_stage_num.text = SaveData.ClearMissionNum(StageNo) +"/"+num;

                    break;
            }


        }

        Debug.Log("name:" + m_name);

    }

    public int StageNo
    {
        get;set;
    }


    public void test() {
        SaveData.Player().CurrentMission = StageNo;
    }

    void Update()
    {
    }
}
