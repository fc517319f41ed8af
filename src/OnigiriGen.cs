/*
 * Spawns rice balls as children of this object. Start places 9 of them in a diamond, with the
 * bottom one of type 1. FixedUpdate adds one random ball every 40 steps while there are fewer than
 * 10 children, and one on a circle every 8 steps while the hole's bonus count is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnigiriGen : MyBehaviour {

	private int gen_count;

	public GameObject hole;
	private HoleFix m_hole_scp;

	// Use this for initialization
	void Start () {

		m_hole_scp = hole.GetComponent<HoleFix> ();
		for (int i = 0; i < 9; i++) {
			// a gives the row and b the column: x = b*70 and y = a*80-200, so i=4 lands at
			// (0,-40).
			int[] a = new int[9] {0,1,1,2,2,2,3,3,4};
			int[] b = new int[9] {0,-1,1,-2,0,2,-1,1,0};
			int o = 70;
			int t = 0;
			if (i == 0) {
				t = 1;
			}
			this.Generate (false,t,b[i]*o,a[i]*(o+10)-200);
		}
	}


	Vector2 getXY(bool _sp = false){
		//引力発生する位置
		Vector2 ret = new Vector2 ();
		if(_sp){
			// Places it on a circle of radius 300 around (0,100), with the angle in radians taken
			// from gen_count.
			ret.x = Mathf.Sin (this.gen_count)*300;
			ret.y = Mathf.Cos (this.gen_count)*300+100;
			return ret;			
		}


		int col = Random.Range (-300, 300);
		int row = Random.Range (-300, 300);
		while (true) {
			col = Random.Range (-300, 300);
			row = Random.Range (-300, 300);
			//穴の位置のときは生成しない 
			if (((-70 < col && col < 70)) &&
			    (row > 100 && row < 330)) {
			} else {
				break;
			}
		}



		ret.x = col;
		ret.y = row;
		return ret;
	}

	void Generate(bool _sp = false,int _type = -1, float _x=0, float _y =0 ){

		GameObject onigiriObject = (GameObject)Resources.Load ("prefab/battle/prefab_onigiri");
		GameObject ins = GameObject.Instantiate (onigiriObject);
		ins.SetActive (true);
		ins.transform.SetParent (this.transform);
		Image img = ins.GetComponent<Image> ();

		//通常生成
		int t = 0;
		int dobon = Random.Range(0,100);
		// The roll gives type 2 with 10% chance, type 1 with 10% and type 0 otherwise; a
		// non-negative _type overrides it.
		if(dobon<10){
			t = 2;
		}else if (dobon<20){
			t = 1;
		}
		if(_type >=0){
			t = _type;
		}		
		img.sprite =(Resources.Load<Sprite>("onigiri/train_enemy"+t.ToString("00")));

		Vector2 xy = this.getXY (_sp);
		// (0,0) means no position was given, so the random or circle point is used instead.
		if(_x != 0 || _y !=0){
			xy.x = _x;
			xy.y = _y;
		}
		position_rect (ins, xy.x, xy.y);

		scale (ins, 1);

	}
	void FixedUpdate () {
		gen_count++;
		if (m_hole_scp.m_BonusCount > 0&&(gen_count%8)==0) {
			Generate(true,-1,0,0);
		}
		if ((gen_count % 40) == 0) {
			if (this.transform.childCount < 10) {
				Generate();
			}
		}


	}

}
