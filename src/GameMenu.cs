using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMenu : MyBehaviour
{
    public Texture2D m_tex;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }

    // 冒険に行く
    public void changeGame()
    {
        // ミッション中に変更
        GLOBAL.MainState = STATE.MISSION;

        LoadTransition.Load("home", 0.5f, m_tex, Color.white);
    }
}
