/*
 * Fills the result dialog after a mission or training with the rank letter, score, money, clear
 * progress, experience gauge and level-up panel. initTrainingResult and initResult play the sound,
 * call SetTrainingResult or SetResult to locate and fill the texts under the Dialog child, then
 * set the rank. SetResult also reads GLOBAL.SelectStage to show clear progress, may raise one
 * weapon power bonus from the broken list, and saves. Both treat the saved Exp as already
 * containing the gained amount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionResult : MyBehaviour
{
    private ExpGauge m_gauge;
    private Text m_score;
    private Text m_money;
    public GameObject m_items;
    public GameObject m_rank;
    public GameObject m_timer;
    public GameObject m_levelup;

    void Start()
    {

    }
    /// <summary>
    /// Rank is decided from the exp amount alone, unlike initResult, which uses the timer.
    /// </summary>
    public void initTrainingResult(int _add_exp)
    {
        playSe();
        this.SetTrainingResult(_add_exp);
        Text rank = m_rank.GetComponent<Text>();

        int rank_num = 0;
        // Thresholds: under 50 is C, under 80 is B, under 120 is A, otherwise S. For example, 100
        // gives A.
        if (_add_exp < 50)
        {
            rank_num = 0;
        }
        else if (_add_exp < 80)
        {
            rank_num = 1;
        }
        else if (_add_exp < 120)
        {
            rank_num = 2;
        }
        else
        {
            rank_num = 3;
        }

        switch (rank_num)
        {
            case 0:
                rank.text = "C";
                break;
            case 1:
                rank.text = "B";
                break;
            case 2:
                rank.text = "A";
                break;
            case 3:
                rank.text = "S";
                break;
        }
    }
    public void SetTrainingResult(int add_exp)
    {

        m_gauge = GetComponentInChildren<ExpGauge>();

        // Texts are found by child name. Money and Score must exist because they are written below
        // without a null check.
        foreach (Transform child in transform)
        {
            if (child.name == "Dialog")
            {
                foreach (Transform child2 in child)
                {
                    switch (child2.name)
                    {
                        case "Money": m_money = child2.GetComponent<Text>(); break;
                        case "Score": m_score = child2.GetComponent<Text>(); break;
                        case "ClearText":
                            {
                                Text text = child2.GetComponent<Text>();
                                // Training has no clear condition, so the clear text shows dashes
                                // and the progress bar is emptied.
                                text.text = "---";
                            }
                            break;
                        case "gauge":
                            {
                                RectTransform gauge = child2.GetComponent<RectTransform>();
                                Vector2 clear = gauge.sizeDelta;
                                clear.x = 0;
                                gauge.sizeDelta = clear;
                    
                            }
                            break;
                    }
                }
            }
            Debug.Log("t:" + child.name);
        }

        m_score.text = "" + add_exp;
        // Training always reports zero money.
        m_money.text = "" + 0;

        int exp = SaveData.Player().Exp;

        Debug.Log("Exp:前" + exp + "←足す数" + add_exp);
        Debug.Log("PERPER:" + SaveData.Player().ExpPerResult(exp + add_exp) + ":" + SaveData.Player().ExpPerResult(exp));
        if (m_gauge)
        {
            m_gauge.setValue((SaveData.Player().ExpPerResult(exp - add_exp)), SaveData.Player().ExpPerResult(exp), 0);
        }
        int startLv = SaveData.Player().ExpPerResult(exp - add_exp);
        int endLv = SaveData.Player().ExpPerResult(exp);
        // Integer division by 100 gives the compared values. For example, 295 and 310 give 2 and
        // 3, which differ, so the level-up panel shows 2 to 3.
        if (startLv / 100 != endLv / 100)
        {
            m_levelup.SetActive(true);
            LevelUp levelup = m_levelup.GetComponent<LevelUp>();
            levelup.setLv(startLv / 100, endLv / 100);
        }
    }
    public void initResult(int _add_exp, int _add_money, ArrayList _get_items, ArrayList _break)
    {
        playSe();
        this.SetResult(_add_exp, _add_money, _get_items, _break);
        // The timer is optional, and a missing m_rank skips the rank entirely.
        BattleTimer timer = null;
        if (m_timer)
        {
            timer = m_timer.GetComponent<BattleTimer>();

        }
        if (m_rank)
        {
            Text rank = m_rank.GetComponent<Text>();
            if (timer)
            {
                // timer / 60 / 15 buckets the timer: 2000 gives 33 and then 2, which is rank A.
                // Values of 3600 or more give 4 or higher, which match no case and leave the text
                // as it was.
                int rank_num = timer.timer / 60 / 15;
                switch (rank_num)
                {
                    case 0:
                        rank.text = "C";
                        break;
                    case 1:
                        rank.text = "B";
                        break;
                    case 2:
                        rank.text = "A";
                        break;
                    case 3:
                        rank.text = "S";
                        break;
                }
            }
            else
            {
                // Without a timer the rank is always A.
                rank.text = "A";
            }

        }
    }
    public void SetResult(int add_exp, int add_money, ArrayList items = null, ArrayList breaks = null)
    {
        // The stage master is looked up before the loop because the ClearText and gauge cases need
        // it.
        STAGE_MASTER stage = MASTER.GET_STAGE_M("stage" + GLOBAL.SelectStage);

        m_gauge = GetComponentInChildren<ExpGauge>();
        Debug.Log("=======MissionResultStart:"+this.transform.childCount+" item:"+(items != null ? items.Count : 0));
        foreach (Transform child in transform)
        {
            if (child.name == "Dialog")
            {
                foreach (Transform child2 in child)
                {
                    switch (child2.name)
                    {
                        case "Money": m_money = child2.GetComponent<Text>(); break;
                        case "Score": m_score = child2.GetComponent<Text>(); break;
                        case "ClearText":
                            {
                                Text text = child2.GetComponent<Text>();
                                // count is the remaining amount: ClearNum minus the matching
                                // mission's Hole, or the full ClearNum if the mission has no
                                // record yet.
                                int count = stage.ClearNum;
                                foreach (MissionData mission in SaveData.Mission().MissionList)
                                {
                                    if (GLOBAL.SelectStage == mission.Id)
                                    {
                                        count = stage.ClearNum - mission.Hole;
                                    }
                                }
                                // Only the clear1 condition appends the "at" text and the
                                // remaining count.
                                if (stage.Clear == "clear1")
                                {
                                    text.text = MASTER.GET_CLEAR_M(stage.Clear) + "\n" + MASTER.GET_TEXT_M("at") + count;
                                }
                                else
                                {
                                    text.text = MASTER.GET_CLEAR_M(stage.Clear);
                                }
                            }
                            break;
                        case "gauge":
                            {
                                RectTransform gauge = child2.GetComponent<RectTransform>();
                                Vector2 clear = gauge.sizeDelta;
                                clear.x = 0;
                                foreach (MissionData mission in SaveData.Mission().MissionList)
                                {
                                    if (GLOBAL.SelectStage == mission.Id)
                                    {
                                        // Width scales progress to 240 units, so Hole 3 of
                                        // ClearNum 12 gives 60. Without a record the width stays
                                        // 0.
                                        clear.x = (((float)mission.Hole) / ((float)stage.ClearNum)) * 240;
                                    }
                                }
                                gauge.sizeDelta = clear;


                            }
                            break;
                    }
                }
            }
        }
        //ドロップ武器
        bool breakFlg = false;
        int weaponNo = 0;
        // A null breaks list is treated as empty. The loop awards at most one power point:
        // breakFlg is set on the first success, and the next iteration exits.
        foreach (int _break in breaks ?? new ArrayList())
        {
            if (breakFlg)
            {
                break;
            }
            weaponNo = MASTER.GET_WEAPON_TYPE(_break);
            // Ids 4 and 7 guarantee the drop while the current power is under 10.
            bool first = false;
            if (_break == 4 || _break == 7)
            {
                first = true;
            }
            // The bonus is keyed by weapon type, so different broken ids of the same type share
            // one counter.
            ItemData data = SaveData.TempItem().check(weaponNo, "power");
            // Tiers are separate ifs, not else-ifs, so a low value gets every roll it qualifies
            // for: at value 3, a failed 40% roll still tries 15%, 5% and 3%. At 20 or more no drop
            // is possible.
            if (data.value < 5)
            {
                if (UnityEngine.Random.Range(0, 100) < 40 || first)
                {
                    SaveData.TempItem().Add(weaponNo, "power", 1);
                    breakFlg = true;
                    continue;
                }
            }
            if (data.value < 10)
            {
                if (UnityEngine.Random.Range(0, 100) < 15 || first)
                {
                    SaveData.TempItem().Add(weaponNo, "power", 1);
                    breakFlg = true;
                    continue;
                }
            }
            if (data.value < 15)
            {
                if (UnityEngine.Random.Range(0, 100) < 5)
                {
                    SaveData.TempItem().Add(weaponNo, "power", 1);
                    breakFlg = true;
                    continue;
                }
            }
            if (data.value < 20)
            {
                if (UnityEngine.Random.Range(0, 100) < 3)
                {
                    SaveData.TempItem().Add(weaponNo, "power", 1);
                    breakFlg = true;
                    continue;
                }
            }
        }
        if (m_score)
        {
            m_score.text = "" + add_exp;
        }
        if (m_money)
        {
            m_money.text = "" + add_money;
        }
        int exp = SaveData.Player().Exp;

        Debug.Log("Exp:前" + exp + "←足す数" + add_exp);
        Debug.Log("PERPER:" + SaveData.Player().ExpPerResult(exp + add_exp) + ":" + SaveData.Player().ExpPerResult(exp));
        if (m_gauge)
        {
            m_gauge.setValue((SaveData.Player().ExpPerResult(exp - add_exp)), SaveData.Player().ExpPerResult(exp), 0);
        }
        int startLv = SaveData.Player().ExpPerResult(exp - add_exp);
        int endLv = SaveData.Player().ExpPerResult(exp);
        if (startLv / 100 != endLv / 100)
        {
            m_levelup.SetActive(true);
            LevelUp levelup = m_levelup.GetComponent<LevelUp>();
            levelup.setLv(startLv / 100, endLv / 100);
        }
        // Saves so the power bonus persists.
        SaveData.Save();
    }
    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Sets the main state to MISSION before loading the home scene with the title texture.
    /// </summary>
    public void backHome()
    {
        GLOBAL.MainState = STATE.MISSION;
        Texture tex = (Texture)Resources.Load("title/title_00");
        LoadTransition.Load("home", 0.5f, tex, Color.white, 0);
    }
}
