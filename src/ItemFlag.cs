/*
 * Drops an item from 1000 units above a random goal and lets it be collected on landing. Start
 * picks the goal and disables the collider. Update moves the item down with growing speed and
 * enables the collider once it reaches the goal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemFlag : MyBehaviour
{
    float m_speed = 0;
    float m_time = 0;

    Vector2 m_goal = new Vector2(0, 0);

    // Use this for initialization
    void Start()
    {
        m_goal.x = UnityEngine.Random.Range(50, 650);
        m_goal.y = UnityEngine.Random.Range(-400, -920);

        position_rect(gameObject, m_goal.x, m_goal.y + 1000);

        CircleCollider2D _CirCol = GetComponent<CircleCollider2D>();
        _CirCol.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        Vector2 p = position(gameObject);

        p.y = (m_goal.y + 1000) - m_speed;

        // Speed grows by 4.6 plus time squared each frame, so the fall accelerates: 4.6 after
        // frame one, 9.21 after frame two.
        m_speed += 4.6f + m_time * m_time;

        if (m_goal.y > p.y)
        {
            CircleCollider2D _CirCol = GetComponent<CircleCollider2D>();
            // Once below the goal, the item is clamped there on every later frame.
            p.y = m_goal.y;
            _CirCol.enabled = true;
        }

        position_rect(gameObject, m_goal.x, p.y);

        m_time += 0.1f;
    }
}
