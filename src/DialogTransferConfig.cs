/*
 * Data-transfer dialog. Start binds the InputField under Panel, and InputFieldName copies its text
 * into tempCode. eventOk posts the saved UUID, user id and code to UserTransfer/trans through
 * Connect. connectResult then stores any new_user_id from the JSON reply and saves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogTransferConfig : MyBehaviour
{

    public string tempCode { get; set; }

    InputField m_input;
    public GameObject m_sounds;
    // Use this for initialization
    void Start()
    {
        Transform tempTf = null;
        //外周から
        Transform tran = GetTransformFromName(transform, "Panel");
        if (tran)
        {
            //名前
            tempTf = GetTransformFromName(tran, "InputField");
            if (tempTf)
            {
                m_input = tempTf.GetComponent<InputField>();
            }
        }


    }

    public void InputFieldName()
    {
        tempCode = m_input.text;

    }
    // Update is called once per frame
    void Update()
    {
    }

    public void eventOk()
    {
        Hashtable pram = new Hashtable();
        // Without a stored UUID nothing is sent; an alert with the no_uuid text is shown instead.
        if (SaveData.Player().UUID != string.Empty)
        {
            pram.Add("uuid", SaveData.Player().UUID);
            pram.Add("user_id", SaveData.Player().UserId);
            pram.Add("transfer_code", tempCode);
            Connect("UserTransfer/trans", pram, false);
        }
        else
        {
            setAlertDialog(MASTER.GET_TEXT_M("no_uuid")); //データがありません
        }
    }
    public override void connectResult(string _text)
    {
        // Base handling runs first, then the reply is parsed.
        base.connectResult(_text);
        //戻りはJSONの配列ですよ
        JSONObject json = new JSONObject(_text, false);
        Debug.Log("NEW OLDID:" + SaveData.Player().UserId);
        if (json.HasField("new_user_id"))
        {
            // new_user_id arrives as a string and is parsed to int; a reply without it leaves the
            // user id unchanged.
            SaveData.Player().UserId = int.Parse(json["new_user_id"].str);
            Debug.Log("NEW USERID:" + SaveData.Player().UserId);
            SaveData.Save();
        }

    }

}
