/*
 * Error dialog that slides a child window down from 300 units above into place, and on ok loads
 * the title scene.
 */
using UnityEngine;

public class DialogError : DialogBase
{
    void Start()
    {
        foreach (Transform tf in this.transform)
        {
            m_rect = tf.GetComponent<RectTransform>();
            // The loop keeps the last child's RectTransform. This dialog uses world position,
            // unlike DialogBase.
            m_first_pos = m_rect.position;
        }
        m_move_pos.y = 300.0f;
        m_rect.position = m_first_pos + m_move_pos;
    }

    void Update()
    {
        if (m_rect)
        {
            // The offset shrinks by 20% per frame.
            m_move_pos *= 0.8f;
            m_rect.position = m_first_pos + m_move_pos;
        }
    }

    public void ok()
    {
        changeGame();
    }

    public void changeGame()
    {
        LoadTransition.Load("title", 0.5f, this.m_tex, Color.white, 0);
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
