using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	public GameObject m1;
	public GameObject m2;
	public GameObject m3;

	// Use this for initialization
	void Start () {
		int t = 80;
		int ty = 100;
		setPos (m1, t, ty, 0);
		setPos (m2, t * 2, ty, 0);
		setPos (m3, t * 3, ty, 0);


	}

	void setPos(GameObject m,float x, float y,float z){
		Vector3 temp = m.transform.position;
		temp.x = x;
		temp.y = y;
		temp.z = z;
		m.transform.position = temp;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
