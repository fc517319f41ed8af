using UnityEngine;

public class MissionShopIcon : TapBehaviour{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void TapDown( ref RaycastHit hit )
	{
			Debug.Log( "AAAA" );

	}


}
