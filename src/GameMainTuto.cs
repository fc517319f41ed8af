/*
 * Tutorial battle: Start fixes mission 1, records it in GLOBAL.SelectStage and loads stage1.
 * Update watches m_Enemies for children tagged Enemy. Once none remain, it sets tutorial progress
 * to 1, saves and fades to the tutorial scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMainTuto : GameMain
{
    public GameObject m_tuto;

    bool m_trans = false;

    // Use this for initialization
    void Start()
    {
        m_current_mission_id = 1;
        GLOBAL.SelectStage = m_current_mission_id;
        LoadStageData("stage" + m_current_mission_id);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_end)
        {
            return;
        }

        bool end = true;

        foreach (Transform t in m_Enemies.transform)
        {
            // 生きているやつがいたら終わらない
            if (t.tag == "Enemy")
            {
                end = false;
            }
        }

        // 全滅したチュートリアル終了
        if (end && !m_trans)
        {

            SaveData.Player().TutorialProgress = 1;
            SaveData.Save();

            LoadTransition.Load("tutorial", 0.5f, null, Color.white);

            // m_trans keeps the save and transition from repeating on later frames.
            m_trans = true;
        }
    }
}
