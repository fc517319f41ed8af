/*
 * Inherits RankingList and only changes the request, asking ranking/get for type 2.
 */
using UnityEngine;
using System.Collections;

public class RankingListOnigiri : RankingList{


	// Use this for initialization
	void Start () {
		Debug.Log ("ranking_onigiri");
		Hashtable _hash = new Hashtable();
		
		_hash.Add ("type", 2);
		Connect ("ranking/get", _hash, false);
	}
}
