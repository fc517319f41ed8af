/*
 * Config dialog that edits the player's name, country and language. Start copies these from
 * SaveData into temp properties, binds the flag image, language toggles and name field under
 * Panel, and calls Refresh to show them. InputFieldName copies typed text into tempName. eventOk
 * reads the active language toggle, writes all three values to SaveData, saves, and hides the
 * dialog. Until eventOk runs, edits live only in the temp properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogConfig : MyBehaviour {

    /// <summary>
    /// Working copies; SaveData is written only in eventOk.
    /// </summary>
    public string tempName{get;set;}
    public string tempCountry { get; set; }
    public int tempLanguage { get; set; }
	// Use this for initialization
    Image m_country;
    InputField m_input;
    public GameObject m_sounds;
	void Start () {
        tempName = SaveData.Player().Name;
        tempCountry = SaveData.Player().Country;
        tempLanguage = SaveData.Player().LangType;
        Debug.Log("name:" + tempName + ":" + tempCountry + " 言語:" + tempLanguage);
        //外周から
        Transform tran = GetTransformFromName(transform, "Panel");
        if (tran)
        {
            //国
            Transform tran1 = GetTransformFromName(tran, "Country");
            Transform flagTf = GetTransformFromName(tran1, "Image");
            if (flagTf)
            {
                m_country = flagTf.GetComponent<Image>();
            }
            //言語
            Transform languageTf = GetTransformFromName(tran, "Language");
            if (languageTf)
            {
                // Both toggles start off. Only the one matching the saved language (0 japanase, 1
                // english) is turned on, so any other value leaves both off.
                foreach (Transform trans in languageTf)
                {
                    if (trans.name == "english")
                    {
                        Toggle t = trans.GetComponent<Toggle>();
                        t.isOn = false;
                        if (tempLanguage == 1)
                        {
                            t.isOn = true;
                        }
                    }
                    if (trans.name == "japanase")
                    {
                        Toggle t = trans.GetComponent<Toggle>();
                        t.isOn = false;
                        if (tempLanguage == 0)
                        {
                            t.isOn = true;
                        }
                    }
                }
            }
            //名前
            tran1 = GetTransformFromName(tran, "InputField");
            if (tran1)
            {
                m_input = tran1.GetComponent<InputField>();
            }

        }
        else
        {
            // Without a Panel no controls are bound, and Refresh then changes nothing.
            Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa");
            Debug.Log("星:" + m_country);
        }

        Refresh();
	}
    public void InputFieldName()
    {
        // Called from the input field; needs m_input bound in Start.
        tempName = m_input.text;
    }
    public void Refresh()
    {
        Debug.Log("[refresh!!] "+tempCountry + " name:" + tempName);
        if (m_country)
        {
            Debug.Log("refresh ,image");
            // A null country shows the unknown flag; otherwise the sprite is loaded by the country
            // name.
            if (tempCountry == null)
            {
                m_country.sprite = Resources.Load<Sprite>("ranking/64/unknown");
            }
            else
            {
                m_country.sprite = Resources.Load<Sprite>("ranking/64/" + tempCountry);
            }
        }
        if (m_input)
        {
            m_input.text = tempName;
        }
    }
	// Update is called once per frame
	void Update () {
	}

    public void eventOk()
    {
        Debug.Log("temp:" + tempName);
        Transform tran = GetTransformFromName(transform, "Panel");
        //言語
        Transform languageTf = GetTransformFromName(tran, "Language");
        // If several toggles are active, the last one wins; if none are, tempLanguage keeps its
        // value.
        if (languageTf)
        {
            ToggleGroup group = languageTf.GetComponent<ToggleGroup>();
            foreach (Toggle toggle in group.ActiveToggles())
            {
                Debug.Log("toggle name" + toggle.gameObject.name);
                switch (toggle.gameObject.name)
                {
                    case "english":
                        tempLanguage = 1;
                        break;
                    case "japanase":
                        tempLanguage = 0;
                        break;
                }
            }
        }
        //セーブ
        Debug.Log("SAVE language:" + tempLanguage);
        SaveData.Player().Name = tempName;
        SaveData.Player().Country = tempCountry;
        SaveData.Player().LangType = tempLanguage;
        SaveData.Save();

        // The dialog is deactivated, not destroyed.
        this.gameObject.SetActive(false);
    }
}
