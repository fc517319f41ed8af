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
	            ItemData id=SaveData.TempItem().check(arrayid,"power");
	            if(id!=null){	
		            t2.text="+"+id.value;
		            arrayid++;
	            }
				
            }
		}
	}
}
