/*
 * Moves a spinning rice ball whose speed is capped at twice the screen width and damped every
 * physics step, much harder when it is slow. callDead, sent by the hole, plays a sound, disables
 * the collider and sets End. After that the ball stops and shrinks by 8% per step until it is
 * destroyed. Hitting another Onigiri plays a hit sound.
 */
using UnityEngine;

public class Onigiri : MyBehaviour {
	private bool End{ set; get; }
	private float Scale{ set; get; }
	private Vector2 Dir{ set; get; }

	// Use this for initialization
	void Start () {
		Scale = 2;
		scale_rect(this.gameObject,Scale);
		Dir = new Vector2 (10, 10);
	}
	
	void FixedUpdate () {
		//ローカル回転
		RectTransform rect = this.GetComponent<RectTransform>();
		rect.Rotate (new Vector3 (0, 0, 1), GetComponent<Rigidbody2D> ().velocity.magnitude*0.02f);

		//最大値
		float max = Screen.width*2;
		if (GetComponent<Rigidbody2D> ().velocity.magnitude > max) {
			GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity.normalized*max;
		}
		else if (GetComponent<Rigidbody2D> ().velocity.magnitude <max/7) {
			// Below a seventh of the cap it loses 8% per step; above that, only 0.1%.
			GetComponent<Rigidbody2D> ().velocity *= 0.92f;
		}else{
			GetComponent<Rigidbody2D> ().velocity *= 0.999f;
		}

		//穴に吸い込まれる処理
		if (End) {
			GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			scale_rect(this.gameObject,Scale);
			Scale *= 0.92f;//だんだん小さくする
		}
		//消えそうになったら消す
		if (Scale < 0.1f) {
			Destroy (this.gameObject, 3.0f);
		}

	}
	void callDead(){

		// Keeps a second callDead from replaying the sound.
		if (End) {
			return;
		}

		AudioSource aSource = GetComponent<AudioSource> ();
		aSource.clip = Resources.Load ("onigiri/se_cupin") as AudioClip;
		aSource.volume = SaveData.Player ().SE;
		aSource.Play();
		End = true;
		CircleCollider2D col = GetComponent<CircleCollider2D>();
		col.enabled = false;
	}

	// 何かに接触
	private void OnCollisionEnter2D (Collision2D coll){
		if (End) {
			return;
		}
		if (coll.gameObject.tag == "Onigiri") {
			AudioSource aSource = GetComponent<AudioSource> ();
			aSource.clip = Resources.Load ("onigiri/se_hit02") as AudioClip;
			aSource.volume = SaveData.Player ().SE;
			aSource.Play();
		
		}
	}

}
