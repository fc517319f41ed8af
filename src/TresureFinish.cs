/*
 * Treasure-finish panel. If m_finish is not showing, eventTresure opens m_dialog. Once it is
 * showing, eventTresure reports the end of the treasure run to the server and calls the local
 * alarm helper with the treasure key. connectResult then hides the finish, mini, button and guard
 * objects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TresureFinish : MyBehaviour
{

    public GameObject m_dialog;
    public GameObject m_finish;
    public GameObject m_mini;
    public GameObject m_btn;
    public GameObject m_guard;

    void Start()
    {
    }



    void Update()
    {
    }

    public void connectEndTresure()
    {

        Hashtable param = new Hashtable();
        param.Add("user_id", SaveData.Player().UserId);
        Connect("User/endTresure", param, false);
        NotifyLocal.alarm(string.Empty, 0, NotifyLocal.ALARM_KEY_TRESURE, true);

    }


    public void connectResult(string _text)
    {
        base.connectResult(_text);

        //解除
        m_finish.SetActive(false);

        m_mini.SetActive(false);
        m_btn.SetActive(false);

        //guard
        m_guard.SetActive(false);
    }

    public void eventTresure()
    {
        if (m_finish.activeSelf)
        {
            //終了報告


            connectEndTresure();

        }
        else {
            m_dialog.SetActive(true);
        }
    }
}
