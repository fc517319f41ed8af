/*
 * Close hides the dialog and then calls SaveData.Save.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundDialog : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);

        SaveData.Save();


    }

}
