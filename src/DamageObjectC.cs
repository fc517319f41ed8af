/*
 * Frame-counted damage popup. Start writes Value into the child Text. Update destroys the object
 * once m_count passes 30, so it lives 31 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageObjectC : MonoBehaviour
{
    int m_count;

    public int Value { get; set; }

    void text(Transform _transform, string value)
    {
        Text label = _transform.gameObject.GetComponentInChildren<Text>();
        if (label)
        {
            label.text = value;
        }
    }

    void Start()
    {
        m_count = 0;
        this.gameObject.SetActive(true);
        text(this.transform, string.Empty + Value);
    }

    void Update()
    {
        m_count++;
        if (m_count > 30)
        {
            Destroy(this.gameObject);
        }
    }
}
