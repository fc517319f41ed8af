/*
 * Shows one of two tutorial parts based on saved progress, then waits until both have deactivated.
 * It then logs in once with the player's uuid, name, country and app version. If the reply's
 * server date matches the stored last-login date, the home scene loads; otherwise the login bonus
 * object is shown. A non-positive UserId shows an error dialog instead.
 */
using UnityEngine;
using System;
using System.Collections;


using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class TutorialMain : MyBehaviour {


    public GameObject m_tutorial1;
    public GameObject m_tutorial2;


    public GameObject m_login;
    private bool m_connect = false;


    // Use this for initialization
    void Start () {
        // Progress values other than 0 and 1 leave both objects as they are in the scene.
        switch(SaveData.Player().TutorialProgress){
            case 0:
                m_tutorial1.SetActive(true);
                m_tutorial2.SetActive(false);
            break;

            case 1:
                m_tutorial2.SetActive(true);
                m_tutorial1.SetActive(false);
            break;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (!m_tutorial1.activeSelf && !m_tutorial2.activeSelf)
        {
            if (!m_connect)
            {
                Login();
            }
        }
    }

    void Login()
    {

        // Set before Connect so later Update frames do not start a second request; it is never
        // cleared here.
        m_connect = true;
        Hashtable hash = new Hashtable();
        hash.Add("uuid", SaveData.Player().UUID);
        hash.Add("name", SaveData.Player().UTFName);
        hash.Add("country", SaveData.Player().Country);
        hash.Add("version", GetAppVersionName());
        Connect("Login/login", hash,false);

    }

    void setDialog(string text)
    {
        GameObject prefab = (GameObject)Resources.Load("prefab/dialog1");
        GameObject dialog = GameObject.Instantiate(prefab);
        dialog.SetActive(true);

        dialog.SendMessage("setText", text);
    }

    public override void connectResult(string _text)
    {
        base.connectResult(_text);
        if (SaveData.Player().UserId > 0)
        {

            JSONObject jsObject = new JSONObject(_text, false);
            // Stays -1 when server_time is absent, so the comparison then leads to the login bonus
            // unless last_login_date also parses as -1.
            int timecheck = -1;
            if (jsObject.HasField("server_time"))
            {
                int date_ = int.Parse(jsObject["server_time"].str);

                println("time:" + date_);

                DateTime date = FromUnixTime(date_);
                Debug.Log("time" + date.Day + ":" + date_);
                Debug.Log("time" + date.Month);
                // Packs the date as month*100+day, so 7 March becomes 307.
                timecheck = date.Month * 100 + date.Day;
            }

            Debug.Log("time" + timecheck + ":" + int.Parse(jsObject["User"]["last_login_date"].str));

            if (timecheck == int.Parse(jsObject["User"]["last_login_date"].str))
            {
                println("ホームへ");
                LoadTransition.Load("home", 0.5f);
            }
            else
            {
                println("ログインボーナス");
                m_login.SetActive(true);
            }

        }
        else
        {
            setDialog(MASTER.GET_TEXT_M("error_text1"));
        }
    }

}
