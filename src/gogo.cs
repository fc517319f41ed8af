using UnityEngine;

public class gogo : MyBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

		int rx = Random.Range(-14,14);
		int ry = Random.Range(-14,14);

		this.position_rect(gameObject,-200+rx,ry);

	}
}
