using UnityEngine;

public class NotifyTest : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Event(){
		NotifyLocal.alarm("アラームセット",10,1,false);
	}
	public void Event2(){
		NotifyLocal.alarm("アラームセット",10,1,true);
	}
}
