/*
 * Shows "+value" for successive "power" temp items in each child's Text, at Start after loading
 * saves and on every FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WeaponBonus : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		SaveData.Load();
		FixedUpdate();
	}
	
	void FixedUpdate()
	{
		int arrayid=0;
		foreach (Transform t in this.transform)
		{
			Text t2 = t.GetComponentInChildren<Text>();
			
			if(t2)
			{
	            ItemData data=SaveData.TempItem().check(arrayid,"power");
	            if(data!=null){	
		            t2.text="+"+data.value;
		            // arrayid advances only on a hit, so later children retry the same id.
		            arrayid++;
	            }
				
            }
		}
	}
}
