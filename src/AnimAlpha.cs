using UnityEngine;
using UnityEngine.UI;

public class AnimAlpha : MonoBehaviour{
	Image img;
	public int wait;

	public float spd = 1.2f;
	// Use this for initialization
	void Start () {
		img = gameObject.GetComponent<Image> ();
		Color _col = img.color;
		_col.a = 0.01f;
		img.color = _col;
	}
	
	// Update is called once per frame
	void Update () {
		if (wait > 0) {
			wait--;
			return;
		}
		Color _col = img.color;
		if(_col.a < 1.0f){
			_col.a *= spd;
		}
		img.color = _col;
	
	}
}
