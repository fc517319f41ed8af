/*
 * Holds an edited name; saveConfig copies it into player save data without calling Save.
 */
using UnityEngine;

public class SengConfig : MyBehaviour
{

    public string Name
    {
        get;
        set;
    }


    void Start()
    {

    }

    public void saveConfig()
    {
        SaveData.Player().Name = Name;
    }

    void Update()
    {
    }
}
