/*
 * Runs one entry of the award list. Start fills the icon, the name with rarity stars, the
 * condition text and the button from MASTER.AWARD["award"+Id], making the button interactable only
 * when checkActive passes. If the award is not yet owned, btn requests it from the server once; if
 * it is owned, btn just selects it. Both paths set AWARD_ID, refresh the root Header and destroy
 * the outermost ancestor of this button. connectResult shows a gacha result dialog when the reply
 * has one, then records and saves the award.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class btnAward : MyBehaviour {

    private bool m_connect = false;
    public GameObject m_layout;
    public GameObject m_dialog;

    public int Id { get; set; }

    void Awake()
    {
        // Id 0 is the default; Start skips all setup for a negative Id.
        Id = 0;
    }

    public void setGachaDialog(GameObject dialog, string _result)
    {
        Debug.Log("GachaDialog::" + _result);
        {
            // _result is only logged; the prize comes from the master entry for this Id, not from
            // the server text.
            AWARD_MASTER am = MASTER.AWARD["award" + Id];
            Debug.Log("dd:"+am.Id);
            string type_text = string.Empty;
            int id = 0;
            // prize_path decides the item kind and id: tickets map to 1 or 2, and weapons to 0, 1
            // or 2. An unknown path is logged and passes an empty type with id 0 to
            // createItemDialog.
            switch (am.prize_path)
            {
                case "item/scratch_on_stone_half":
                    type_text = "ticket";
                    id = 2;
                break;
                case "login/scratch_on_stone":
                    type_text = "ticket";
                    id = 1;
                break;
                case "item/LV_SWARD":
                    type_text = "power";
                    id = 1;
                break;
                case "item/LV_AX":
                    type_text = "power";
                    id = 0;
                break;
                case "item/LV_RANCE":
                    type_text = "power";
                    id = 2;
                break;
                default:
                    Debug.Log("dd:" + am.prize_path);
                break;
            }

            // Only weapon prizes are added to the temporary item store here; tickets only appear
            // in the dialog.
            if(type_text=="power")
            {
                SaveData.TempItem().Add(id, "power", 1);
            }
            createItemDialog(dialog, type_text, id, 1);
        }

    }
	public override void connectResult(string _text)
	{
        base.connectResult(_text);

        JSONObject jsObject = new JSONObject(_text, false);

        if (jsObject.HasField("GachaResult"))
        {
            GameObject dialog_prefab = (GameObject)Resources.Load("prefab/gacha_result");


            //ダイアログ作成	
            GameObject dialog = GameObject.Instantiate(dialog_prefab);
            dialog.SetActive(true);
            setGachaDialog(dialog, _text);
        }

        // Runs whether or not the reply had GachaResult, so the award is recorded and saved either
        // way.
        SaveData.Player().AWARD_ID = Id;
        SaveData.Award().Add(Id);
        SaveData.Save();
        foreach (GameObject g in TransformExtension.FindRootObject(this.transform))
        {
            if (g.name == "Header")
            {
                Header sc=g.GetComponentInChildren<Header>();
                sc.Refresh();
            }
        }
        // Destroys the whole hierarchy that holds this entry, including this object.
        Destroy(top().gameObject);
	}

    /// <summary>
    /// Climbs parents recursively and returns the outermost ancestor, so for Canvas/List/Item it
    /// returns Canvas. If this object has no parent, it returns null.
    /// </summary>
    public Transform top(Transform ct=null)
    {
        Transform target;
        if (ct == null)
        {
            target = this.transform.parent;
        }
        else
        {
            target = ct.parent;
        }
        if(target==null){
            return ct;
        }
        return top(target);
    }

	public void btn()
	{
        


        // check(Id) returning null means the award is not yet owned; only then is a request sent.
        if(SaveData.Award().check(Id)==null)
        {
            if (!m_connect)
            {

                Hashtable hash = new Hashtable();
                hash.Add("user_id", SaveData.Player().UserId);
                hash.Add("award_id", Id);
                Connect("gacha/award", hash, false);
                // Never cleared here, so each entry sends at most one request.
                m_connect = true;


            }
        }
        else
        {
            SaveData.Player().AWARD_ID = Id;

            foreach (GameObject g in TransformExtension.FindRootObject(this.transform))
            {
                if (g.name == "Header")
                {
                    Header sc = g.GetComponentInChildren<Header>();
                    sc.Refresh();
                }
            }

            Destroy(top().gameObject);
        }
	}

    bool checkActive(AWARD_MASTER d)
    {
        // Only Type 1, the tweet count, can make an award available, so Value 5 with 7 tweets
        // passes; every other type returns false.
        if (d.Type == 1)
        {
            int tweetcount = SaveData.Player().TWEET_NUM;
            if (d.Value <= tweetcount)
            {
                return true;
            }
        }
        else
        {
            Debug.Log("SDFASDAF");
        }
        return false;
    }

	// Use this for initialization
	void Start () {
		
        if (Id < 0) { return; }
        AWARD_MASTER d = MASTER.AWARD["award" + Id];
        bool active=checkActive(d);
        foreach (Transform t in this.transform)
        {
            switch (t.name)
            {
                case "icon":
                    Image image = t.GetComponent<Image>();

                    if (image)
                    {
                        image.sprite = Resources.Load<Sprite>(d.prize_path);
                        image.SetNativeSize();
                    }

                    Text num_text=t.GetComponentInChildren<Text>();
                    if(num_text)
                    {
                        num_text.text="×"+d.prize_num;
                    }

                break;
                case "Name":
                    Text name_text = t.GetComponent<Text>();

                    if (name_text)
                    {
                        name_text.text = d.Name;
                        // Appends one star per rarity level, so Rare 3 adds three.
                        for (int a = 0; a < d.Rare;a++ )
                        {
                            name_text.text += "★";
                        }

                    }
                break;
                
                case "Info":
                    Text info_text = t.GetComponent<Text>();
                    if(info_text)
                    {
                        // These arrays are indexed by d.Type, so a Type outside 0 to 3 throws
                        // IndexOutOfRangeException.
                        string[] type_text = { string.Empty, "ツイート回数", "クリア回数" ,"おにぎり"};

                        string[] type_text2 = { string.Empty, "回", "回" ,"回" };

                        string[] type_text3 = { string.Empty, "tweet", "stage clear" ,"onigiri play" };

                        string[] type_text4 = { string.Empty, "times", "times" ,"times" };


                        if (SaveData.Player().LangType == 0)
                        {
                            info_text.text = type_text[d.Type] + "<color=yellow>" + d.Value + "</color>" + type_text2[d.Type];
                        }
                        else
                        {
                            info_text.text = type_text3[d.Type] + "<color=yellow>" + d.Value + "</color>" + type_text4[d.Type];
                        }
                    }
                break;

                case "Button":
                    Button button = t.GetComponent<Button>();

                    if (button)
                    {
                        button.interactable=active;
                    }

                    Text button_text = t.GetComponentInChildren<Text>();
                    if (button_text)
                    {
                        println("button ID:" + SaveData.Award().check(Id) + ":" + Id);
                        
                        // Unowned awards show the "gettable" text, owned ones the "change" text.
                        if(SaveData.Award().check(Id) == null)
                        {
                            button_text.text = MASTER.GET_TEXT_M("gettable");
                        }
                        else
                        {
                            button_text.text = MASTER.GET_TEXT_M("change");
                        }


                    }
                break;
            }
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
