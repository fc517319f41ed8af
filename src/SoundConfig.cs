/*
 * Binds three scrollbars to the saved BGM, SE and voice volumes. Start copies the saved values
 * into the bars, and Update writes the bar values back every frame, so the saved volumes follow
 * the sliders while this object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundConfig : MonoBehaviour
{
    public GameObject BGM;
    public GameObject SE;
    public GameObject VOICE;
    // Use this for initialization
    void Start()
    {
        Scrollbar bar  = this.BGM.GetComponent<Scrollbar>();
        bar.value = SaveData.Player().BGM;
		bar = this.SE.GetComponent<Scrollbar>();
		bar.value = SaveData.Player().SE;
		bar = this.VOICE.GetComponent<Scrollbar>();
		bar.value = SaveData.Player().VOICE;
    }

    // Update is called once per frame
    void Update()
    {
        Scrollbar bar = this.BGM.GetComponent<Scrollbar>();
        SaveData.Player().BGM = bar.value;
		bar = this.SE.GetComponent<Scrollbar>();
		SaveData.Player().SE = bar.value;
		bar = this.VOICE.GetComponent<Scrollbar>();
		SaveData.Player().VOICE = bar.value;
    }
}
