/*
 * Mission menu dialog. eventRetire sets the main state to MISSION and returns home.
 * eventDebugClear destroys the dialog and calls Result(true, 2) on the GameMain of the root named
 * Camera. TransformExtension adds FindRootObject, which lists root objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogMissionConfig : DialogBase
{

    public DialogMissionConfig()
    {

    }



    public void eventRetire()
    {
        GLOBAL.MainState = STATE.MISSION;
        LoadTransition.Load("home", 0.5f, null, Color.white, 0);
    }

    //debugclear用
    public void eventDebugClear()
    {
        // Destroy is deferred to the end of the frame, so the loop below still runs.
        Destroy(this.gameObject);

        foreach (GameObject items in this.transform.FindRootObject())
        {
            if (items.name == "Camera")
            {
                GameMain script = items.GetComponent<GameMain>();
                script.Result(true,2);
            }
        }
    }
}

public static class TransformExtension
{
    public static GameObject[] FindRootObject(this Transform transform)
    {
        return System.Array.FindAll(GameObject.FindObjectsOfType<GameObject>(),
        match: item => item.transform.parent == null
        );
    }
}
