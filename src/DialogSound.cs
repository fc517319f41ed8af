/*
 * Closing the sound dialog saves SaveData and then destroys the dialog object.
 */
using UnityEngine;

public class DialogSound : MonoBehaviour
{

    public void close()
    {
        SaveData.Save();
        Destroy(this.gameObject);
    }
}
