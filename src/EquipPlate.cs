/*
 * Component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPlate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
