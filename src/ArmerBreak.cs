/*
 * Plays an armour-break cut-in: the logo, character and effect objects start at 1% scale and then
 * grow. Each fixed step the logo fades in. During the first 40 steps the logo spins, the character
 * shakes and the effects swell. Steps 71 to 109 enlarge the logo and character once more.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ArmerBreak : MyBehaviour
{
    Image m_logo;
    Image m_girl;

    public GameObject m_logo_obj;
    public GameObject m_girl_obj;
    public GameObject m_dress_list;
    public GameObject[] m_effect;
    int count;
    Vector3 vec;
    float m_rot;
    // Use this for initialization
    void Start ()
    {
        foreach (Transform t in transform) { 
            switch (t.name) {
            case "Logo":
                m_logo = t.GetComponent<Image> ();
                break;
            case "Character":
                m_girl = t.GetComponent<Image> ();
                break;
            }
        }
        // Only the type is taken from the character's position; the shake base is fixed at (0,
        // -90).
        vec = m_girl.rectTransform.anchoredPosition;
        vec.x = 0.0f;
        vec.y = -90.0f;
        scale (m_logo_obj, scale (m_logo_obj) * 0.01f);
        scale (m_girl_obj, scale (m_girl_obj) * 0.01f);
        foreach (GameObject go in m_effect) {
            scale (go, scale (go) * 0.01f);
        }
    }

    public void insStart ()
    {
        // Keeps only the first child of a root object named DressList; with several such roots,
        // the last one scanned wins.
        foreach (var item in transform.FindRootObject()) {
            if (item.name == "DressList") {
                foreach (Transform t in item.transform) {
                    m_dress_list = t.gameObject;
                    break;
                }
            }
        }
    }

    void FixedUpdate ()
    {
        Color c = m_logo.color;
        // Alpha rises 0.02 per step and is capped at 1, so the logo is fully opaque after 50
        // steps.
        c.a += 0.02f;
        if (c.a > 1.0f) {
            c.a = 1.0f;
        }
        m_logo.color = c;
        if (count < 40) {



            // From 1% scale, 40 steps of ×1.12 bring the logo to about 0.93 of its starting scale.
            scale (m_logo_obj, scale (m_logo_obj) * 1.12f);
            Vector2 v2 = m_girl.rectTransform.anchoredPosition;
            // The integer Random.Range excludes 10, so the offset is -10..9 around (0, -90).
            v2.x = vec.x + UnityEngine.Random.Range (-10, 10);
            v2.y = vec.y + UnityEngine.Random.Range (-10, 10);
            m_girl.rectTransform.anchoredPosition = v2;
            m_logo_obj.transform.Rotate (new Vector3 (0, 0, 1), m_rot);
            // The spin speeds up each step; over the 40 steps the logo turns about 702 degrees in
            // total.
            m_rot += 0.9f;
            int i = 0;
            foreach (GameObject go in m_effect) {
                scale (go, scale (go) * 1.2f);
                i++;
            }
            scale (m_girl_obj, scale (m_girl_obj) * 1.24f);
            // At ×1.24 per step from 0.01, the character passes full size after about 22 steps and
            // is held at one from then on.
            if (scale(m_girl_obj).x > 1.0f) {
                scale (m_girl_obj, Vector3.one);
            }
        }
        if (count > 70 && count < 110) {
            scale (m_logo_obj, scale (m_logo_obj) * 1.15f);
            scale (m_girl_obj, scale (m_girl_obj) * 1.14f);
        }
        count++;
    }
}
