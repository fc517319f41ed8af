/*
 * Loads save data and starts Unity Ads with test mode off when the object wakes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

// ガチャ(unityads)
public class Gacha : MyBehaviour
{
	void Awake()
	{
		SaveData.Load();
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
	}

	void Start ()
	{
	}

	void Update ()
	{
	
	}
}
