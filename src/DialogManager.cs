/*
 * Dialog helpers. CreateDialog hides the root object named Main and activates the root named
 * Dialog. createMissionDialog instantiates the dialog prefab with a fixed prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    //Mission確認Dialog
    public GameObject m_mission_dialog;

    public enum DialogType
    {
        COMMON,     //シンプルな確認ダイアログ
        COMMON_YESNO,
    };

    static public void CreateDialog(DialogType _type){
        //全て
        GameObject [] items = System.Array.FindAll(GameObject.FindObjectsOfType<GameObject>(),
        match: item => item.transform.parent == null
        );
        foreach (GameObject it in items)
        {
            Debug.Log(string.Empty + it.name);
            if (it.name == "Main")
            {
                it.SetActive(false);
            }else if(it.name == "Dialog"){
                it.SetActive(true);
                Debug.Log("ほし");
            }
        }
        // Neither dialog type takes any further action here.
        switch (_type)
        {
            case DialogType.COMMON_YESNO:
                break;
            case DialogType.COMMON:
                break;

           
            default:
                break;
        }
    }
    /// <summary>
    /// ミッションダイアログ作成
    /// </summary>
    public void createMissionDialog()
    {

        GameObject dialog = (GameObject)Resources.Load("prefab/dialog");

        GameObject dialog_game = Instantiate(dialog);
        dialog_game.SetActive(true);

        DialogBase script = dialog_game.GetComponent<DialogBase>();
        // The text is set only when the prefab carries a DialogBase.
        if (script)
        {
            script.setText("いきますか？");
        }
    }
}
