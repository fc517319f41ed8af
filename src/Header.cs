/*
 * Fills the header bar with the player's name, currencies, title, level and exp from SaveData.
 * Awake asks the server for fresh user data when a local save loads, and connectResult redraws
 * once it returns. Start finds the text fields by child name and draws from the local save
 * straight away. Refresh depends on Start having cached every field it writes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Header : MyBehaviour
{
    Text  Exp;
    Text Name;

	Text GameMoney;
	Text RealMoney;
    Text Lv;
    Text Title;
    ExpGaugeHeader Gauge;

    void Awake()
    {
        // User/get is requested only when SaveData.Load reports success.
        if (SaveData.Load())
        {
            Hashtable hash = new Hashtable();

            hash.Add("user_id", SaveData.Player().UserId);

            Connect("User/get", hash, false);
        }
    }

    public override void connectResult(String _text)
    {
        Debug.Log("connect=============");
        base.connectResult(_text);

        Refresh();
    }

    // Use this for initialization
    void Start()
    {
        foreach (Transform t in transform)
        {
            // フォント取得
            switch (t.name)
            {
                case "PlayerName":
                    Name = t.GetComponent<Text>();
                    break;

                case "GameMoney":
                    GameMoney = t.GetComponent<Text>();
                    break;

                case "RealMoney":
                    RealMoney = t.GetComponent<Text>();
                    break;

                case "Exp":
                    Exp = t.GetComponent<Text>();
                    break;

                case "RankBase":
                    // レベル取得
                    foreach (Transform m in t.transform)
                    {
                        // Every child of RankBase is visited, so the last child's Text is kept as
                        // the level label.
                        Lv = m.GetComponent<Text>();
                    }
                    break;

                case "St":
                    Title = t.GetComponent<Text>();
                    break;
                case "ExpGauge":
                    Gauge = t.GetComponent<ExpGaugeHeader>();
                    break;
                default:
                    Debug.Log("UnknownName:" + t.name);
                    break;
            }
        }
        SaveData.Load();
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Refresh ()
    {
        // The title comes from the award master, keyed as award plus the player's AWARD_ID, e.g.
        // award3.
        AWARD_MASTER_TEXT awardData = MASTER.AWARD_MASTER_NAME["award" + SaveData.Player().AWARD_ID];
        Debug.Log("[Refresh] Name:" + SaveData.Player().Name+":"+SaveData.Player().Money +":"+SaveData.Player().Exp);
        Name.text = SaveData.Player().Name;
		// GameMoney shows Point and RealMoney shows Money.
		GameMoney.text  = "" + SaveData.Player().Point;
		RealMoney.text = "" + SaveData.Player().Money;
        Title.text = awardData.AwardName();

        Exp.text = "" + SaveData.Player().ExpPer(-1) + "%";
        Lv.text = "" + SaveData.Player().Level();

        // ExpPer(-1) feeds both the percent text and the gauge's first two arguments.
        Gauge.setValue(SaveData.Player().ExpPer(-1), SaveData.Player().ExpPer(-1), 0);
    }
}
