/*
 * Destroys its own GameObject when callDestroy is called.
 */
using UnityEngine;

public class AwardList : MonoBehaviour
{
	public AwardList ()
	{
	}

	public void callDestroy()
	{
		Object.Destroy (gameObject);

	}
}
