/*
 * Runs a hole that swallows objects tagged "Onigiri". On trigger contact it tells the object to
 * die, adds points by sprite name, grows the target Scale and spawns a score popup. Each frame it
 * spins the child image, fades and grows the hit effect, eases the real scale toward Scale, counts
 * the shown score up toward m_Score, and lets Scale decay back toward 0.8. When the collider
 * radius (50 times Scale) passes 100, a bonus of 100 frames starts: the radius is fixed at 100,
 * the image turns red and every child of m_Enemy is pulled toward the hole.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoleFix : Hole {

	public GameObject m_WallObject;
	public GameObject m_ScoreObject;
	public GameObject m_Enemy;
	public int m_Score;
	public int m_ScoreView;
	public int m_ScaleCount;
	public float m_MoveScale;
	public int m_BonusCount;


	private Image m_img;

	// Use this for initialization
	void Start () {
		m_img =  this.GetComponent<Image>();
		// Starts tiny, and Update then grows it toward Scale.
		transform.localScale = new Vector3 (0.02f, 0.02f, 0.02f);
		this.Scale = 0.8f;
		m_MoveScale = this.Scale;

		m_Score = 0;
	}

	// Update is called once per frame
	void Update () {

		Image childImg = gameObject.transform.GetComponentInChildren<Image> ();
		rot +=  UnityEngine.Random.Range(0.0f,1.0f);
		Quaternion myQuaternion = Quaternion.AngleAxis (rot,Vector3.back);
		childImg.rectTransform.rotation = myQuaternion;
		
		if(m_scale_flg){
			m_hole_effect.SetActive(true);
			alpha(m_hole_effect,1f);
			scale(m_hole_effect,new Vector3(1.6f,1.6f,1.6f));
			m_scale_flg = false;
		}
		
		if(m_hole_effect.activeSelf){
			float f = alpha(m_hole_effect);
			alpha(m_hole_effect,f*0.9f);
			scale(m_hole_effect,scale(m_hole_effect)*1.02f);
			
			if(f<0.02f){
				m_hole_effect.SetActive(false);
			}
		}
		
		Vector3 s = transform.localScale;
		if(s.x != Scale){
			// Below 0.1 it first snaps to 0.1, then closes 3% of the remaining gap each frame,
			// e.g. 0.1 toward 0.8 becomes 0.121.
			if(s.x < 0.1f){
				s.x = 0.1f;
				s.y = 0.1f;
				s.z = 0.1f;
			}
			float a =Scale - s.x;
			s.x +=a*0.03f;
			s.y +=a*0.03f;
			s.z +=a*0.03f;
			transform.localScale = s;
		}

		if( m_ScoreObject){
			Text t = m_ScoreObject.GetComponent<Text> ();
			t.text= ""+m_ScoreView;
			// Counts up one per frame, or two while it is more than 100 behind.
			if(m_ScoreView<m_Score){
				m_ScoreView++;
				if(m_ScoreView<m_Score-100){
					m_ScoreView++;
				}
			}
		}

		if(m_BonusCount==0){
			if(Scale >0.8f){
				Scale -=Scale*0.001f;
			}
		}else{
			foreach (Transform t in m_Enemy.transform){

				Rigidbody2D r = t.GetComponent<Rigidbody2D>();
				Vector2 v2 = r.velocity;
				// Only enemies slower than 200 get the pull, a unit-length force pointing from the
				// enemy toward the hole.
				if( v2.magnitude<200f){
					Vector3 v = this.gameObject.transform.localPosition - t.localPosition;
					v.Normalize();
					r.AddForce(v);
				}
			}
		}

		CircleCollider2D col = this.GetComponent<CircleCollider2D>();
		if(col){
			if(m_BonusCount>0){
				col.radius = 100f;
				m_BonusCount--;

				Color c = m_img.color;
				if(m_BonusCount==0){
					c.r = 1f;
					c.g = 1f;
					c.b = 1f;
					col.radius = 50f;
					this.Scale = 0.8f;
				}else{
					c.r = 1f;
					c.g = 0f;
					c.b = 0f;
				}
				m_img.color = c;
			}else{
				// Each 2 or 5 point hit multiplies Scale by 1.5, e.g. 0.8, 1.2, 1.8, 2.7, and 2.7
				// gives radius 135, so the bonus starts on the next frame; when it ends, Scale
				// resets to 0.8.
				col.radius = 50f*this.Scale;

				if(col.radius>100){
					m_BonusCount = 100;
				}
			}
		}

		

	}
	// 何かに接触
	private void OnTriggerEnter2D (Collider2D other){

		println ("tag" + other.gameObject.tag);
		if (other.gameObject.tag == "Onigiri") {
			other.gameObject.SendMessage ("callDead");
			this.HoleEffect ();
			Debug.Log ("other:" + other.gameObject.GetComponent<Image> ().sprite.name);

			GameObject scoreObject = (GameObject)Resources.Load ("prefab/battle/onigiri_score");
			GameObject ins = GameObject.Instantiate (scoreObject);
			Image scoreimg = ins.GetComponent<Image> ();

			float s=this.Scale;
			// An unmatched sprite name adds nothing, and train_enemy00 keeps the prefab's own
			// popup sprite.
			switch (other.gameObject.GetComponent<Image> ().sprite.name) {
			case "train_enemy00":
				m_Score += 1;
				break;
			case "train_enemy01":
				m_Score += 2;
				scoreimg.sprite = Resources.Load<Sprite> ("onigiri/2point");
				this.Scale += this.Scale * 0.5f;
				break;
			case "train_enemy02":
				m_Score += 5;
				scoreimg.sprite = Resources.Load<Sprite> ("onigiri/5point");
				this.Scale += this.Scale * 0.5f;
				break;
			}

			// During a bonus the points still count, but Scale goes back to its value before the
			// hit, so the hole only grows outside bonus time.
			if(m_BonusCount>0){
				Scale = s;
			}

			ins.SetActive (true);
			ins.transform.SetParent (m_WallObject.transform);
			position_rect (ins, 40, 250);
			scale (ins, 2);

			GameObject.Destroy (ins, 0.9f);

		}
	}
}
