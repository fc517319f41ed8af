/*
 * Drives the home-screen character. Start sets the sprite from the equipped dress and marks the
 * first greeting. updateWindow opens a message window on a frame timer, picks a first, regular or
 * no-dress message, and keeps the EventCommandMessage running. updateDressBomb fills a gauge from
 * the sprite's wobble; above 100 it spawns a temporary bomb_character overlay and switches the
 * portrait to sprite 0. Update runs the wobble, window and gauge each frame, and refreshDress
 * cycles through owned dresses.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 会話キャラクター
/// </summary>
public class CharacterTalkHome : Scene
{
    /// <summary>
    /// Base number of frames setMessage hides the window; up to 99 random frames are added.
    /// </summary>
    protected const int MESSAGE_VIEW_TIME = 400;
    public GameObject m_message_window;
    protected int m_dress_index;

    /// <summary>
    /// キャラクター更新用イメージ
    /// </summary>
    protected Image m_character;
    protected MessageText m_text;
    public AudioClip[] m_voices;
    /// <summary>
    /// Filled from positive wobble samples in updateDressBomb. It is reset to 0 after a bomb or
    /// while sprite a_00 is shown, and setMessage reads it for the popup chance.
    /// </summary>
    protected float m_bomb_gauge;

    protected EventCommandMessage command = new EventCommandMessage();

    void Start()
    {
        m_character = this.GetComponent<Image>();
        refreshInit();
        // Set after refreshInit so the first window shown uses the first-time message.
        m_first = true;
    }

    public void refreshInit()
    {
        if (m_character == null)
        {
            m_character = this.GetComponent<Image>();
        }
        EquipData temp = SaveData.GetEquipDress();
        int id = 0;
        if (temp != null)
        {
            id = temp.DressId;
        }
        m_character.sprite = GetCharacterTexture(id);
        // A wait of 1 makes the next updateWindow call count down to 0 and open the window.
        window_wait = 1;

    }
    public void refreshDress(bool _inc = false)
    {
        if (_inc)
        {
            m_dress_index++;
        }
        int dress_num = 0;
        foreach (ItemData item in SaveData.Item().ItemList)
        {
            if ((item.type == "dress") && (item.value > 0))
            {
                dress_num++;
            }
        }
        Debug.Log(string.Empty + dress_num + "個持ってます");
        if (dress_num > 0)
        {
            // Wraps the index into the owned count. For example, index 5 with 3 owned dresses
            // becomes 2, the third owned dress.
            m_dress_index = m_dress_index % dress_num;
            int index = 0;
            // The second pass uses the same filter, so index counts only owned dresses and matches
            // dress_num.
            foreach (ItemData item2 in SaveData.Item().ItemList)
            {
                if ((item2.type == "dress") && (item2.value > 0))
                {
                    if (m_dress_index == index)
                    {
                        m_character.sprite = GetCharacterTexture(item2.id);
                    }
                    index++;
                }
            }
        }
        else
        {
            m_character.sprite = GetCharacterTexture(0); //裸
        }
    }
	    
    public void setString()
    {
        string t = "おはよー！今日はどこいこっか？";
        setMessage(t);
    }

    /// <summary>
    /// 文章表示開始
    /// </summary>
    /// <param name="mes"></param>
    private void setMessage(string mes)
    {
        m_message_window.SetActive(false);
        // Keeps the window hidden for 400 to 499 frames before updateWindow reopens it.
        window_wait = MESSAGE_VIEW_TIME + UnityEngine.Random.Range(0,100);
        AudioSource myAudio = GetComponent<AudioSource>();
        // Random.Range(int,int) excludes 10, so m_voices needs at least ten clips.
        myAudio.clip = m_voices[UnityEngine.Random.Range(0, 10)];
        myAudio.volume = SaveData.Player().VOICE;
        myAudio.Play();

        m_fcount = 20.0f;

        //システムウィンドウ
        int chance = (int)(m_bomb_gauge/200);
        if (chance < 3)
        {
            chance = 3;
        }
        if (UnityEngine.Random.Range(0,10) < chance)
        {
            GameObject message_window = (GameObject)Resources.Load("prefab/message_window");
            GameObject dialog = Instantiate(message_window);
            dialog.SetActive(true);
            dialog.transform.SetParent(this.gameObject.transform);
            // The popup removes itself after 10 seconds.
            Destroy(dialog, 10f);
        }

    }

    /// <summary>
    /// Frames until the window opens, counted down in updateWindow.
    /// </summary>
    protected int window_wait;

    /// <summary>
    /// Frames the window stays open; at 0 it closes and window_wait restarts.
    /// </summary>
    protected int window_count;

    protected float m_fcount;
    void updateWindow()
    {
        // Counting stops at 0, so the open branch below runs once before window_wait is raised
        // again.
        if (window_wait > 0) { window_wait--; }
        if (window_wait == 0)
        {
            m_message_window.SetActive(true);
            // messageの設定後
            EquipData temp = SaveData.GetEquipDress();
            if (temp != null)
            {
                // The first message after Start uses the first-time text; later ones use the
                // regular message.
                if (this.m_first == true)
                {
                    this.m_first = false;
                    command.init(m_message_window, MASTER.GET_FIRST_MESSAGE_M(0));
                }
                else
                {
                    command.init(m_message_window, MASTER.GET_MESSAGE_M(0));
                }
            }
            else
            {
                //Home でドレスを装備してない場合は全裸
                command.init(m_message_window, "<color=#ffc0cbff>" + MASTER.GET_HMESSAGE_M(0) + "</color>");
            }

            // This large wait blocks reopening while the 250-frame window_count runs. When the
            // window closes, the wait restarts at 1000 to 1099.
            window_wait = 1000;
            window_count = 250;
        }
        if (window_count > 0)
        {
            window_count--;
            //loop when the count 0
            if (window_count == 0)
            {
                m_message_window.SetActive(false);
                window_wait = 1000 + UnityEngine.Random.Range(0, 100);
            }
        }
        // Keeps the message command animating until it reports End.
        if (command.End == false)
        {
            command.Update();
        }
    }
    void updateDressBomb(float sc)
    {
        // While the sprite named a_00 is shown, the gauge stays at 0 and no bomb can trigger.
        if (m_character.sprite.name == "a_00")
        {
            m_bomb_gauge = 0.0f;
            return;
        }
        // A negative sample adds nothing; only the decay below applies.
        if (sc < 0.0d)
        {
        }
        else
        {
            m_bomb_gauge += sc;
            if (m_bomb_gauge > 100)
            {
                // Above 100 the gauge gains another 3% before the next check, so that check always
                // fires.
                m_bomb_gauge += m_bomb_gauge * 0.03f;
            }
            if (m_bomb_gauge > 100)
            {
                //爆弾作る
                GameObject bomb_character = (GameObject)Resources.Load("prefab/bomb_character");
                GameObject bomb_character_gameobject = Instantiate(bomb_character);
                Image img_new = bomb_character_gameobject.GetComponent<Image>();
                img_new.sprite = GetCharacterTexture(0);
                //メインキャラクター消す。
                m_character.sprite = GetCharacterTexture(0);
                bomb_character_gameobject.SetActive(true);
                bomb_character_gameobject.transform.SetParent(this.gameObject.transform);
                position_rect(bomb_character_gameobject,0,0);
                scale_rect(bomb_character_gameobject, 1.0f);
                Destroy(bomb_character_gameobject, 4.0f);
                m_bomb_gauge = 0.0f;
            }
            if (m_bomb_gauge > 2000.0f)
            {
                m_bomb_gauge = 2000.0f;
            }
        }
        // The gauge decays by 0.1 per frame, plus 0.1% of its value when above 100, and never
        // drops below 0.
        if (m_bomb_gauge > 0.0f)
        {
            m_bomb_gauge -= 0.1f;
            if (m_bomb_gauge > 100)
            {
                m_bomb_gauge -= m_bomb_gauge * 0.001f;
            }
            if (m_bomb_gauge < 0.0f)
            {
                m_bomb_gauge = 0.0f;
            }

        }
        // Shows the raw gauge value on the assigned text object.
        Text text_value = text.GetComponent<Text>();
        text_value.text = string.Empty + m_bomb_gauge;
    }
    void Update()
    {
        // The wobble damps by 5% a frame. Its sine also feeds the gauge, so the gauge grows only
        // while a wobble is running.
        Vector3 s = Vector3.one + Vector3.one * Mathf.Sin(m_fcount) * m_fcount * 0.002f;
        m_fcount *= 0.95f;
        m_character.transform.localScale = s;
        updateWindow();
        updateDressBomb(Mathf.Sin(m_fcount));        

    }

    public GameObject text;

    private bool m_first;
}
