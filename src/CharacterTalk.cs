/*
 * Shows a character portrait for the equipped dress with a greeting bubble. Start sets the sprite
 * and the fixed greeting. setMessage sets a frame countdown for the bubble and a wobble amount.
 * Each Update then damps the wobble, counts the bubble down and advances the text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 会話キャラクター
/// </summary>
public class CharacterTalk : Scene
{
    /// <summary>
    /// Frames the bubble stays visible on top of the text's MaxCount.
    /// </summary>
    const int MESSAGE_VIEW_TIME = 400;
    public GameObject m_message;
    int m_count;

    /// <summary>
    /// キャラクター更新用イメージ
    /// </summary>
    Image m_character;
    MessageText m_text;
    float m_fcount;
    void Start()
    {
        m_text = new MessageText(m_message.gameObject.GetComponentInChildren<Text>());
        m_character = this.GetComponent<Image>();
        EquipData temp = SaveData.GetEquipDress();
        int id = 0;
        // With no dress equipped, the id stays 0.
        if (temp != null)
        {
            id = temp.DressId;
        }
        m_character.sprite = GetCharacterTexture(id);
        setString();
    }

    public void setString()
    {
        string t = "おはよー！今日はどこいこっか？";
        Debug.Log("string:");
        setMessage(t);
    }
    /// <summary>
    /// 文章表示開始
    /// </summary>
    /// <param name="mes"></param>
    void setMessage(string mes)
    {
        m_text.setText(mes,true);
        if (m_text.MaxCount > 0)
        {
            // For example, a MaxCount of 15 gives m_count 415, so the bubble hides 415 frames
            // later.
            m_count = m_text.MaxCount + MESSAGE_VIEW_TIME;
        }
        else
        {
            m_count = MESSAGE_VIEW_TIME;
        }
        m_fcount = 20.0f;
    }
    void updateWindow()
    {
        if (m_count > 0)
        {
            m_message.gameObject.SetActive(true);
            m_count--;
        }else{
            m_message.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        // Scale wobble: with m_fcount 20, Sin(20)*20*0.002 is about 0.037, so the sprite swells
        // about 3.7%. Multiplying by 0.95 each frame damps it back toward scale 1.
        Vector3 s = Vector3.one + Vector3.one * Mathf.Sin(m_fcount) * m_fcount * 0.002f;
        m_fcount *= 0.95f;
        m_character.transform.localScale = s;
        updateWindow();
        m_text.Update();
    }
}
