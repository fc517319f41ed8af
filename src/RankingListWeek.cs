/*
 * Same as RankingList but asks ranking/get for ranking type 1.
 */
using UnityEngine;
using System.Collections;

public class RankingListWeek : RankingList{


	// Use this for initialization
	void Start () {

		Hashtable _hash = new Hashtable();
		
		_hash.Add ("type", 1);
		Connect ("ranking/get", _hash, false);
	}
}
