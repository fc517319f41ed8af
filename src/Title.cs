/*
 * Title screen that loads save data, starts the login or new-player flow, and routes the player
 * from the login response. clickStart names unnamed players, then either creates a UUID and opens
 * the tutorial or sends a login request. connectResult picks treasure, home or the login bonus,
 * may unlock the gate event, and shows a transfer passcode when one is returned. clickReset wipes
 * local prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class Title : MyBehaviour
{
    public GameObject m_login;

	public Title()
	{
	}


    private void Awake()
    {
        SaveData.Load();

        Debug.Log("name:" + SaveData.Player().Name);
        Debug.Log("message:" + SaveData.Player().Message);
        Debug.Log("uuid:" + SaveData.Player().UUID);
        Debug.Log("level" + SaveData.Player().Level());
        Debug.Log("userid" + SaveData.Player().UserId);

    }

    public void tutorial() {

        LoadTransition.Load("tutorial");
    }
    public void onigiri()
    {
        LoadTransition.Load("onigiri");
  
    }
    public void atb()
    {
        LoadTransition.Load("atb");
    }

    private void setDialog(string text)
    {
        GameObject obj = Resources.Load("prefab/dialog1") as GameObject;
        GameObject dialog = Instantiate(obj);
        dialog.SetActive(true);
        dialog.SendMessage("setText", text);
    }

    public void connectResult(string _text)
    {
        base.connectResult(_text);

        // A user id of 0 or below counts as a failed login and shows an error text.
        if (SaveData.Player().UserId > 0)
        {
            JSONObject json = new JSONObject(_text);
            int last_login = -1;
            if (json.HasField("server_time"))
            {
                int unix = int.Parse(json["server_time"].str);

                    println("time:" + unix);
                    DateTime date = FromUnixTime(unix);


                Debug.Log("time" + date.Day+":"+unix);
                Debug.Log("time" + date.Month);

                // Encodes the server date as month*100+day (March 7 gives 307) to compare with
                // last_login_date. Without server_time it stays -1.
                last_login = date.Month * 100 + date.Day;
            }

            //GATEをランダムに召還
            if (UnityEngine.Random.Range(0, 10) >= 5)
            {
                if (!SaveData.Player().checkEvent("mission_gate"))
                {
                    SaveData.Player().EventFlg.Add("mission_gate");
                    println("ゲートが召還されました");
                    SaveData.Save();
                }
            }




            if (json.HasField("User"))
            {
                Debug.Log("last time" + last_login +
                    " last_login:" + int.Parse(json["User"]["last_login_date"].str)
                    );

                // On the same day as the last login, the player goes straight on: to the treasure
                // scene while TresureTime is above zero, otherwise home. Any other day shows the
                // login bonus object.
                if (last_login == int.Parse(json["User"]["last_login_date"].str))
                {
                    println("ホームへ");
                    if (SaveData.Player().TresureTime > 0)
                    {
                        LoadTransition.Load("tresure");
                    }
                    else {
                        LoadTransition.Load("home");
                    }
                }
                else {
                    println("ログインボーナス");
                    m_login.SetActive(true);
                }
            }

			if(json.HasField("UserTransferList")){

				string trainslate = string.Empty;

				// LangType 0 selects the Japanese note and any other value the English one; the
				// code comes from the first UserTransferList entry.
				if (SaveData.Player ().LangType != 0) {
					trainslate = "\n\n<size=30>By enterning ther Transfer Passcode on your new device.you will be able to carry over the latest game date from your old device.\nThe passcode is valid for one month.</size>";
				} else {
					trainslate = "\n\n<size=30>引継ぎコードを新しい端末でログインした時に入力してください。引継ぎコードの有効期限は一ヶ月です</size>";
				}

				setDialog ("<color=red>Transfer Passcode:" + json["UserTransferList"][0]["transfer_code"].str+"</color>"+trainslate);

			}
        }
        else {
            setDialog(MASTER.GET_TEXT_M("error_text1"));
        }
    }

    private void Start()
    {
        SaveData.Load();

        // Shows the UUID in the first child of DebugButton1.
        foreach (Transform tf in transform)
        {
            if (tf.name == "DebugButton1")
            {
                Transform child = tf.GetChild(0);
                Text text = child.GetComponent<Text>();
                text.text = "UUID:" + SaveData.Player().UUID;

            }

        }
    }



    void Update()
    {
    }


    public void clickStart()
    {
        playSe();

        // Empty or null names get a default name before saving.
        if (SaveData.Player().Name == string.Empty ||
            SaveData.Player().Name == null
            )
        {
            SaveData.Player().Name = "名前なし";
        }


        // An empty UUID marks a new player: a fresh GUID is stored, the tutorial scene is
        // requested, and the data is then saved.
        if (
            SaveData.Player().UUID == string.Empty
            )
        {
            //新規

            Guid guid = System.Guid.NewGuid();

            SaveData.Player().UUID = guid.ToString();
            Debug.Log("NEW UUID:" + guid.ToString());
            SceneManager.LoadScene("tutorial");

            SaveData.Save();
        }
        else
        {
            SaveData.Save();

            // Saves, then reloads, and logs in only when the load reports success.
            if (SaveData.Load())
            {
                Hashtable param = new Hashtable();
                AWARD_MASTER_TEXT text = null;
                // If the award lookup is missing or fails, text stays null and the award field is
                // left out of the request.
                try
                {
                    text = MASTER.AWARD_MASTER_NAME["award" + SaveData.Player().AWARD_ID];
                }
                catch (Exception e2) {
                    Debug.Log("E:" +e2);
                    text = null;
                }
                param.Add("uuid",SaveData.Player().UUID);
                param.Add("name",SaveData.Player().UTFName);
                param.Add("country",SaveData.Player().Country);
                if(text != null){
                    param.Add("award",text.UTFName() );
                }
                param.Add("version",GetAppVersionName() );


                Connect("Login/login", param, false);
            }

        }

    }



    public void clickReset()
    {
        // Clears all PlayerPrefs and saves an emptied UUID, so the next clickStart takes the
        // new-player path.
        PlayerPrefs.DeleteAll();
        SaveData.Load();
        SaveData.Player().UUID = string.Empty;
        SaveData.Save();

        LoadTransition.Load("title");
    }

	public void clickTransfer(){
		// Only players with a UUID can request a transfer passcode, which is sent by user id.
		if (SaveData.Player().UUID != string.Empty) {
			Hashtable param = new Hashtable ();

			param.Add ("user_id", SaveData.Player ().UserId);

			Connect ("UserTransfer/get", param,false);
		}
	}
}
