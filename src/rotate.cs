/*
 * Spins the object about Y by 0.2 degrees per frame, starting on the second frame because angle
 * begins at zero.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	private float angle;

	void Start () {
	
	}
	
	void Update () {

		this.gameObject.transform.Rotate(new Vector3(0,1,0), angle); // ここに回転スピードを指定
		angle = 0.2f;
	}
}
