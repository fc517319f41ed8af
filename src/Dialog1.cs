/*
 * Dialog whose EndDialog sends the player to the home or title scene, depending on two flags set
 * beforehand, and then destroys itself. linkWeb opens a fixed store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog1 : DialogBase
{
    bool m_backHome;
    bool m_backTitle;

    public bool IsBackHome()
    {
        return m_backHome;
    }
    public void IsBackHome(bool _v)
    {
        m_backHome = _v;
    }
    public bool IsBackTitle()
    {
        return m_backTitle;
    }
    public void SetBackTitle(bool _v)
    {
        m_backTitle = _v;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void EndDialog()
    {
        // If both flags are set, both transitions are requested, home first.
        if (IsBackHome())
        {
            changeHome();
        }
        if (IsBackTitle())
        {
            changeTitle();
        }
        Destroy(this.gameObject);
    }

    public void changeHome()
    {
        // Passes m_tex and white to LoadTransition with a 0.5 duration for the home scene.
        LoadTransition.Load("home", 0.5f, this.m_tex, Color.white, 0);
    }

    public void changeTitle()
    {
        LoadTransition.Load("title", 0.5f, this.m_tex, Color.white, 0);
    }

    /// <summary>
    /// Writes text into each child's Image/Text node; children without an Image child are only
    /// logged.
    /// </summary>
    void setText(string _text)
    {
        foreach (Transform tf in this.transform)
        {
            Transform image = tf.FindChild("Image");
            if (image)
            {
                Transform textTf = image.FindChild("Text");
                Text tx = textTf.GetComponent<Text>();
                if (tx)
                {
                    tx.text = _text;
                }
            }
            else
            {
                Debug.Log("aa2");
            }
        }
    }

    public void linkWeb()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.holemon");
    }
}
