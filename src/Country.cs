/*
 * Button handler that reads the btnCountryList on the pressed object and logs its Name.
 */
using UnityEngine;

public class Country : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void eventBtn(GameObject g)
    {
        btnCountryList btn = g.GetComponent<btnCountryList>();
        Debug.Log("btn:" + btn.Name);
    }
}
