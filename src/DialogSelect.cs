/*
 * Selection dialog that reuses DialogBase fields but binds to the child named box. Start hides the
 * base Start and places box with no offset. setText and setTitle write into box/message and
 * box/title/title_text. changeGame loads the atb scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSelect : DialogBase
{


    // Use this for initialization
    new void Start()
    {
        foreach (Transform tf in this.transform)
        {
            if (tf.name == "box")
            {
                m_rect = tf.GetComponent<RectTransform>();
                m_first_pos = m_rect.anchoredPosition;    //RectTransform のキャッシュは必須で。
            }
            else
            {
            }
        }
        m_move_pos.x = 0.0f;
        // With a zero offset, the FixedUpdate slide has nothing to shrink and the box stays where
        // it is.
        m_move_pos.y = 0.0f;
        // ウィンドウポジション反映
        m_rect.anchoredPosition = m_first_pos + m_move_pos;
    }

    /// <summary>
    /// Hides DialogBase.setText, so this version runs only when called through a DialogSelect
    /// reference.
    /// </summary>
    public void setText(string _text)
    {
        foreach (Transform tf in this.transform)
        {
            if (tf.name == "box")
            {
                GameObject window = tf.FindChild("message").gameObject;
                if (window)
                {
                    Text tx = window.GetComponent<Text>();
                    if (tx)
                    {
                        tx.text = _text;
                    }
                }

            }
        }
    }

    public void setTitle(string _text)
    {
        foreach (Transform tf in this.transform)
        {
            if (tf.name == "box")
            {
                Transform parentTf = tf.FindChild("title");
                // title_text is looked up under the title child of box.
                GameObject window = parentTf.FindChild("title_text").gameObject;
                if (window)
                {
                    Text tx = window.GetComponent<Text>();
                    if (tx)
                    {
                        tx.text = _text;
                    }
                }

            }
        }
    }

    void FixedUpdate()
    {
        if (m_rect == true)
        {
            m_move_pos *= 0.7f;
            m_rect.anchoredPosition = m_first_pos + m_move_pos;
        }
    }


    public void changeGame()
    {
        LoadTransition.Load("atb", 0.5f, this.m_tex, Color.white, 0);
    }
}
