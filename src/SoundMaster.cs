using UnityEngine;
using UnityEngine.UI;

public class SoundMaster : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SaveData.Load();
        var bgm = GetComponent<AudioSource>();
        if (bgm)
        {
            bgm.volume = SaveData.Player().BGM;
            bgm.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        var bgm = gameObject.GetComponent<AudioSource>();
        if (bgm)
        {
            bgm.volume = SaveData.Player().BGM;
        }
    }
}
