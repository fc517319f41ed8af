/*
 * Abstract base offering empty overridable hooks for a tap going down and going up on a raycast
 * hit.
 */
using UnityEngine;

public abstract class TapBehaviour : MonoBehaviour {

	public virtual void TapDown(ref RaycastHit hit){


	}
	public virtual void TapUp(ref RaycastHit hit){

	}

}
