/*
 * Bobs this UI element up and down by 10 units using y = cos(rad) * 10. rad advances by 0.01 each
 * frame and wraps after 2π, which is about 629 frames per cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoneMove : MonoBehaviour
{
    private RectTransform m_rect;
    private float rad;
    // Use this for initialization
    void Start()
    {
        m_rect = this.GetComponent<RectTransform>();

        rad = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_rect)
        {
            var pos = m_rect.localPosition;

            pos.y = Mathf.Cos(rad) * 10;

            m_rect.localPosition = pos;
            rad += 0.01f;

            if (rad > Mathf.PI * 2)
            {
                rad = 0;
            }

        }
    }
}
