/*
 * Cycles a four-frame sprite strip on a RawImage by moving a quarter-wide UV window, and opens the
 * mission select dialog for the stage under the mission cursor.
 */
using UnityEngine;

public class MiniChara : MonoBehaviour
{
    private const float size = 1.0f / 4.0f;
    public GameObject m_dialog;
    public GameObject m_mission;
    private UnityEngine.UI.RawImage raw;
    private int anim = 60 * 2;
    private readonly int ANIM_SPACE = 30;
    private readonly int ANIM_COUNT = 4;
    public void setDialog()
    {
        MissionSelectDialog dialog = m_dialog.GetComponent<MissionSelectDialog>();
        MissionMain main = m_mission.GetComponent<MissionMain>();
        // Stage id is (mission - 1) * 100 + cursor + 1, so mission 2 with cursor 3 gives 104.
        dialog.setActiveDialog((SaveData.Player().CurrentMission - 1) * 100 + (main.m_cursor + 1));
    }
    void Start()
    {
        raw = GetComponent<UnityEngine.UI.RawImage>();
        anim = 0;
        Update();
    }
    void Update()
    {
        anim++;
        if (anim >= ANIM_COUNT * ANIM_SPACE)
        {
            anim = 0;
        }
        Rect rect = raw.uvRect;
        // anim 75 gives frame 2, so the window starts at x 0.5.
        int move = anim / ANIM_SPACE;
        rect.x = move * size;
        rect.width = size;
        raw.uvRect = rect;

    }
}
