/*
 * HP bar for one enemy. setObject binds the target and sets both max and current to the given
 * value. Each frame Update copies the target's HP, keeps the bar's parent 100 units below the
 * target, and shows an eased display value as text, while the bar width follows the current value
 * directly. setDamage lowers the current value, clamps it at zero and pauses the easing for 10
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gauge : MonoBehaviour
{
    public GameObject m_obj;
    public GameObject m_text_obj;

    Text m_text;

    RectTransform m_rect;

    int m_apply_wait;

    int m_max_value;
    float m_view_value;
    int m_now_value;

    float MAX_WIDTH = 0;

    // Use this for initialization
    void Start()
    {
        m_rect = gameObject.GetComponent<RectTransform>();

        m_text = m_text_obj.GetComponent<Text>();

        // The starting width is taken as the full-HP width.
        MAX_WIDTH = m_rect.sizeDelta.x;
    }

    public void setDamage(int _dmg)
    {
        m_now_value -= _dmg;

        if (m_now_value < 0)
        {
            m_now_value = 0;
        }

        m_apply_wait = 10;
    }

    public void setObject(GameObject _obj, int _max)
    {
        m_obj = _obj;
        EnemyBase eb = _obj.GetComponent<EnemyBase>();

        if (eb)
        {
            m_max_value = _max;
            m_now_value = _max;
        }

        Debug.Log("MAX:" + m_max_value);
    }

    // Update is called once per frame
    void Update()
    {
        // オブジェクト追跡用
        if (m_obj)
        {
            EnemyBase eb = m_obj.GetComponent<EnemyBase>();

            if (eb)
            {
                // While the target has an EnemyBase, its HP overwrites whatever setDamage stored.
                m_now_value = eb.HP;
                RectTransform obj_rt = m_obj.GetComponent<RectTransform>();

                if (obj_rt != null)
                {
                    RectTransform r_t = m_rect.transform.parent.GetComponent<RectTransform>();
                    r_t.anchoredPosition = new Vector2(obj_rt.anchoredPosition.x, obj_rt.anchoredPosition.y - 100);
                }
            }
        }

        // テキストの更新
        m_text.text = "" + (int)m_view_value + "/" + m_max_value;

        if (m_apply_wait  > 0)
        {
            m_apply_wait--;
            // Returning here also skips the width update during the wait.
            return;
        }

        //skip遅延
        if (m_now_value != m_view_value)
        {
            float d = m_now_value - m_view_value;
            int now = (int)m_view_value;
            // Eases by a tenth of the gap and snaps once the integer part stops changing. With now
            // 500 and view 505, view becomes 504.5, then 504.05; the integer part no longer
            // changes, so it snaps to 500.
            m_view_value += d * 0.1f;

            if (now == (int)m_view_value)
            {
                m_view_value = m_now_value;
            }

        }

        Vector2 v = m_rect.sizeDelta;
        v.x = MAX_WIDTH * ((float)m_now_value / m_max_value);
        m_rect.sizeDelta = v;
    }
}
