/*
 * drawCatalog creates and activates a new copy of the gacha catalog prefab on each call.
 */
using UnityEngine;

public class Catalog : MonoBehaviour
{
	public Catalog ()
	{
	}

	public void drawCatalog()
	{
		GameObject prefab = (GameObject)Resources.Load ("prefab/gacha/catalog");

		GameObject pref = GameObject.Instantiate (prefab);
		pref.SetActive (true);
	}
}
