/*
 * Spins the object about its z axis by 2.1 degrees each physics step.
 */
using UnityEngine;

public class AnimRotate : MonoBehaviour {
	void FixedUpdate ()  
	{  

		gameObject.transform.Rotate (new Vector3 (0.0f, 0.0f, 1.0f), 2.1f);
		
	} 
}
