/*
 * At start, sets the "Point" and "Item" child texts to "0" and leaves "Timer" as it is. Update
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleHeader : MonoBehaviour
{
	static Dictionary<string,int> am;

	public BattleHeader ()
	{}

	void Start ()
	{
		foreach (Transform child in transform)
		{
			Text text = child.GetComponent<Text>();
			switch (child.name) {
			case "Timer":
				break;
			case "Point":
				text.text = "0";
				break;
			case "Item":
				text.text = "0";
				break;
			}
		}
	}

	void Update ()
	{
	}
}
