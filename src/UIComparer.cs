/*
 * Orders Transforms by anchored y, highest first.
 */
using System.Collections;
using UnityEngine;

public class UIComparer : IComparer
{
	public int Compare(object x, object y)
	{
		Transform tx = (Transform)x;
		Transform ty = (Transform)y;
		RectTransform rtx = tx.GetComponent<RectTransform>();
		RectTransform rty = ty.GetComponent<RectTransform>();

		// Truncating to int treats differences under one unit as equal.
		return (int)(rty.anchoredPosition.y - rtx.anchoredPosition.y);
	}
}
