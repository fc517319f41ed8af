/*
 * Applies a chosen country. eventBtn passes the Name to the root "Config" dialog's tempCountry and
 * refreshes it, then hides the root "country" object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class btnCountryList : MonoBehaviour {
    public string Name { get; set; }


    public void eventBtn(GameObject g)
    {
        // Reads Name from the passed object's component, not from this one.
        btnCountryList bt=g.GetComponent<btnCountryList>();
        Debug.Log("btn:" + bt.Name);
        foreach (GameObject g2 in TransformExtension.FindRootObject(transform))
        {
            if (g2.name == "Config")
            {
                DialogConfig config = g2.GetComponent<DialogConfig>();
                config.tempCountry=bt.Name;
                config.Refresh();
            }
        }

        foreach (GameObject g2 in TransformExtension.FindRootObject(transform))
        {
            if (g2.name == "country")
            {
                g2.gameObject.SetActive(false);
            }
        }
    }

}
