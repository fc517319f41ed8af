/*
 * Base for sliding dialogs. Start finds the child named Window, remembers its anchored position
 * and offsets it 300 up. FixedUpdate then shrinks the offset by 30% each step, so the window
 * slides into place. ok loads the game scene, and cancel destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBase : MyBehaviour
{
    protected RectTransform m_rect;
    public Texture2D m_tex;
    protected Vector2 m_first_pos = new Vector2();
    protected Vector2 m_move_pos = new Vector2();

    void Start()
    {
        foreach (Transform tf in this.transform)
        {
            if (tf.name == "Window")
            {
                m_rect = tf.GetComponent<RectTransform>();
                m_first_pos = m_rect.anchoredPosition;
            }
            else
            {
            }
        }
        m_move_pos.x = 0.0f;
        m_move_pos.y = 300.0f;
        // Without a Window child, m_rect stays null and the dialog neither moves nor slides.
        if (m_rect)
        {
            m_rect.anchoredPosition = m_first_pos + m_move_pos;
        }
    }

    public void setText(string _text)
    {
        foreach (Transform tf in this.transform)
        {
            if (tf.name == "Window")
            {
                // Text is looked up as a direct child of Window.
                GameObject window = tf.FindChild("Text").gameObject;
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
        if (m_rect)
        {
            // The offset falls 300, 210, 147 and so on, dropping below 1 after 16 steps.
            m_move_pos *= 0.7f;
            m_rect.anchoredPosition = m_first_pos + m_move_pos;
        }
    }

    public void ok()
    {
        changeGame();
    }

    public void changeGame()
    {
        LoadTransition.Load("scene", 0.5f, this.m_tex, Color.white, 0);
    }

    public void cancel()
    {
        Destroy();
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
