/*
 * When the left button is pressed over any 2D collider, stops both the play and mon rigidbodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel : MonoBehaviour {


	public GameObject play;
	public GameObject mon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D collition2d = Physics2D.OverlapPoint(tapPoint);
			
			if (collition2d)
			{
				play.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0);
				mon.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0);
			}
		}

	}
}
