/*
 * Current-stage marker that labels itself from the player's current mission and moves down a fixed
 * step per mission. Update repositions it every frame and reruns Start whenever the current
 * mission differs from the value last seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageIcon2 : MyBehaviour
{
    private Text m_name;
    private Text m_stage_num;

    /// <summary>
    /// Starts at -1, so the first Update always reruns Start.
    /// </summary>
    private int m_temp = -1;

    void Start()
    {
        //エラー
        if (SaveData.CurrentMission() == "mission100")
        {
            SaveData.Player().CurrentMission = 1;
        }

        int num = MASTER.STAGE_NUM[SaveData.CurrentMission()].END;

        foreach (Transform tf in transform)
        {
            switch (tf.name)
            {
                case "stage_name":
                    m_name = tf.GetComponent<Text>();
                    m_name.text = "STAGE"+SaveData.Player().CurrentMission;
                    break;
                case "stage_progress":
                    m_stage_num = tf.GetComponent<Text>();
                    m_stage_num.text = SaveData.ClearMissionNum(SaveData.Player().CurrentMission) + "/" + num;

                    break;
            }


        }

    }



    void Update()
    {
        // Each mission sits 84 units lower, starting at -210; mission 3 gives y = -378.
        position_rect(gameObject, 0, ((SaveData.Player().CurrentMission - 1) * -84)+(-210));

        if (SaveData.Player().CurrentMission != m_temp)
        {
            Start();
            m_temp = SaveData.Player().CurrentMission;
        }
    }
}
