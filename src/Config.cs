/*
 * Opens the configuration dialog by instantiating the dialog_config prefab from Resources and
 * activating it. No reference to the instance is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class Config : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }

    public void openConfig()
    {
        GameObject dialog_config = (GameObject)Resources.Load("prefab/dialog_config");
        GameObject dialog_config_game = Instantiate(dialog_config);
        dialog_config_game.SetActive(true);

    }
}
