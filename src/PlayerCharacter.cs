/*
 * Runs the player piece, aimed like a slingshot. tap_start stores the press point and shows the
 * cursor, tap_move aims and stretches the cursor, and tap_end launches the piece with a force set
 * by SPD and the cursor stretch. FixedUpdate plays the entry shrink, keeps the piece in bounds and
 * damps its velocity; after End it grows and fades out instead. Hitting an Enemy deals random
 * damage and costs 1 HP unless avoided, and an Item restores 1. SetComboObject must be called
 * before tap_end, and SetMainObject before a death, because both stored objects are used there
 * without a null check.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCharacter : Scene {
	protected Vector2 m_direction;
	protected float m_speed;

	public GameObject m_Cursor;
	public GameObject m_text;
	protected Image m_cur_img;
	protected Image m_img;

	bool check;

	protected Vector2 m_tap_pos_temp = new Vector2();
	protected Vector2 m_dir = new Vector2 ();

	private GameObject m_main_game;
	private GameObject m_combo_object;
	public EquipLife m_life;


	public void SetMainObject(GameObject game){
		m_main_game = game;
	}
	public void SetComboObject(GameObject game){
		m_combo_object = game;
	}
	public int ID{ set; get; }
	public int HP{ set; get; }
	public int MAX_HP{ set; get; }
	public int ATK{ set; get; }
	public int CRIPER{ set; get; }
	public int SPD{ set; get; }
	public int TYPE{ set; get; }
	public int AVOPER{ set; get; }
	protected int WaitTurn{ set; get; }
	public bool End{ set; get; }
	public bool Appear{ set; get; }
	/// <summary>
	/// Starts at 15 times size with a zero-radius collider; FixedUpdate shrinks it 10% per step,
	/// which takes 26 steps to go below 1, and then sets the radius to 75.
	/// </summary>
	public void setAppear(){
		Appear = true;
		scale(this.gameObject,new Vector3(15,15,15));

		CircleCollider2D col = gameObject.GetComponent<CircleCollider2D>();
		col.radius = 0;

	}
	protected string Name{ set; get; }

	RectTransform m_rect;
	// Use this for initialization
	void Start () {
		Debug.Log ("PlayerCharacter.START");

		m_rect = this.gameObject.GetComponent<RectTransform>();
		m_direction = new Vector2(0,0);
		m_cur_img = m_Cursor.GetComponent<Image>();
		m_img = transform.GetComponent<Image>();
		if (m_cur_img) {
			Debug.Log ("cursor:"+m_cur_img
		           +" ]img:"+m_img
		           +" cur:"+m_Cursor);
		} else {
			Debug.Log ("NULL"+m_Cursor);
		}
		Debug.Log ("NULL"+HP+":"+ID);
		m_img.sprite = Resources.Load<Sprite>("dress/weapon_a" + ID.ToString("00"));


		foreach (GameObject obj in transform.FindRootObject()) {
			if (obj.name == "UI") {
				m_life = obj.GetComponentInChildren<EquipLife>();
				if(m_life){
					m_life.setViewValue (HP,true);
				}

			}
		}

		setAppear ();

		if (TYPE == 3) {
			// TYPE 3 is heavier; all others get mass 1.6.
			GetComponent<Rigidbody2D> ().mass = 4;
		} else {
			GetComponent<Rigidbody2D> ().mass = 2f - 0.4f;
		}
	}

	void setSpeed(float _speed,float _x,float _y){

		m_direction.x = _x;
		m_direction.y = _y;
		m_speed = _speed;

		Rigidbody2D rig = GetComponent<Rigidbody2D> ();
		// Dividing by 1.6 cancels the default mass, so a 1.6-mass piece gets a force of exactly
		// speed times direction.
		rig.AddForce(Vector2.right * m_direction.x * m_speed * rig.mass/1.6f);
		rig.AddForce(Vector2.up * m_direction.y * m_speed * rig.mass/1.6f);


	}

	public void tap_start ()
	{
		if (End) {
			return;
		}

		TapOn ();
		// The press point is the anchor from which tap_move measures the drag.
		m_tap_pos_temp.x = m_tap_pos.x;
		m_tap_pos_temp.y = m_tap_pos.y;

		GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
		m_Cursor.SetActive (true);
	}

	public void tap_end ()
	{
		if (End) {
			return;
		}

		m_tap_pos.x = -1;
		m_tap_pos.y = -1;
	
		GLOBAL.BattleCombo = 0;
		Vector3 cursor_scale = m_Cursor.transform.localScale;
		// check is set only by a tap_move below y 1080, so a tap without such a drag launches
		// nothing.
		if (check) {
			//シーンの表示領域とスクリーンの解像度が違うから
			float r = Screen.width / SCREEN_W;

			// The cursor scale ranges from 1 to TYPE+3; for TYPE 2 at full stretch, rate is 5/3,
			// about 1.67.
			float rate = cursor_scale.x / 3f;

			//スピードにゴリ押しをかける
			setSpeed (SPD * r * rate, m_dir.x, m_dir.y);

		}
		m_Cursor.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
		check = false;
		m_Cursor.SetActive (false);

		BattleCombo combo = m_combo_object.GetComponent<BattleCombo>();
		combo.num = 0;


		//炎を追加
		if(TYPE ==4 && m_dir.magnitude>0 ){
			GameObject fireObject = (GameObject)Resources.Load ("prefab/battle/fire");
			GameObject fire = GameObject.Instantiate (fireObject);
			if(fire){			
				fire.SetActive (true);
				fire.transform.SetParent (this.transform.parent);
				Vector3 s = fire.transform.localScale;
				s.x = 1;
				s.y = 1;
				s.z = 1;
				fire.transform.localScale = s;

				Fire f = fire.GetComponent<Fire> ();
				Vector2 pos = position(this.gameObject);

				float speed = 20;
				Vector2 vv = m_dir.normalized*speed;
				f.setPosition (pos.x+vv.x*10,pos.y+vv.y*10);
				f.setDir (vv.x,vv.y);
				f.AddForce (vv);

				f.Attack = ATK;
				Rigidbody2D rig = GetComponent<Rigidbody2D> ();
				rig.AddForce(vv*-7000);
			}


		}
	}

	public void tap_move ()
	{
		if (End) {
			return;
		}

		TapOn ();

		// This points from the current touch back to the anchor; m_dir stores it with x flipped,
		// and rad uses the same flipped components so the cursor turns to match.
		Vector2 dir = m_tap_pos_temp - m_tap_pos;
		dir.Normalize ();

		float dist = Vector2.Distance (m_tap_pos, m_tap_pos_temp);
		// For example, a 100-unit drag gives 4+1 = 5, which is then capped at TYPE+3.
		dist *= 0.04f; //カーソルの画像の半径が20
		dist += 1;
		float rad = Mathf.Atan2 (dir.y, -dir.x);
		m_dir.y = dir.y;
		m_dir.x = -dir.x;

		m_Cursor.transform.rotation = Quaternion.Euler (0, 0, rad * 180/3.14159263f);

		float n = TYPE*1f+3f;
		if (dist > n) {
			dist = n;
		}
		m_Cursor.transform.localScale = new Vector3 (dist, dist, dist);

		//下のツールバー分の領域は使わない(下のツールバーは上に+で引っ張って出す)
		if(m_tap_pos.y<1080){
			check = true;

		}

	}
	//現実世界でいう1/60秒間隔で更新
	void FixedUpdate () {
		// While ending, the sprite grows 20% and loses 10% of its alpha per step, so starting from
		// full alpha it is destroyed after 29 steps.
		if (End) {
			CircleCollider2D col = gameObject.GetComponent<CircleCollider2D>();
			col.radius = 1;
			Vector3 scale = gameObject.transform.localScale;
			scale *= 1.2f;
			gameObject.transform.localScale = scale;

			Image img = GetComponent<Image>();
			if(img){
				Color c = img.color;
				c.a *= 0.9f;
				img.color = c;
				if(c.a<0.05f){
					Destroy (this.gameObject);
				}
			}



			GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			return;
		}
		if (Appear) {
			scale (this.gameObject,scale(this.gameObject)*0.9f);
			Vector3 sca = scale (this.gameObject);
			if(sca.x<1){
				scale (this.gameObject,Vector3.one);
				Appear = false;
				CircleCollider2D col = gameObject.GetComponent<CircleCollider2D>();
				col.radius = 75;
			}
			RectTransform rect = this.gameObject.GetComponent<RectTransform>();
			if(rect){
				Vector2 p = rect.localPosition;
				p.x = 0;
				p.y = -300;
				rect.localPosition = p;
			}
		}
		//画面外に行かないようにする
		Vector2 fp = m_rect.localPosition;
		// x is clamped to ±380, but a y past ±600 is pulled to 20 inside the edge (±580).
		if(fp.x < -760/2.0f){
			fp.x = -760/2.0f;
		}
		if(fp.x >760/2.0f){
			fp.x =760/2.0f;
		}
		if(fp.y < -1200/2.0f){
			fp.y = -1200/2.0f+20;
		}
		if(fp.y >1200/2.0f){
			fp.y = 1200/2.0f-20;
		}

		m_rect.localPosition = fp;

		//シーンの表示領域とスクリーンの解像度が違うから
		float r = Screen.width / SCREEN_W;

		m_speed *=0.98f;	//少しずつ減速させていく
		if (m_speed<0.01){
			m_speed = 0;		//ほぼ同じ値なので、0にする
		}
		Rigidbody2D rig = GetComponent<Rigidbody2D> ();
		// Fast pieces lose 6%, 8% or 10% per step by TYPE, slower ones 20%, and near-stopped ones
		// are zeroed.
		if (rig.velocity.magnitude > 200.3f*r) {
			if (TYPE == 3) {
				rig.velocity *= 0.94f;
			} else if (TYPE == 2) {
				rig.velocity *= 0.92f;
			} else {
				rig.velocity *= 0.9f;
			}
		}else if(rig.velocity.magnitude > 0.1f*r) {
			rig.velocity *= 0.8f;
		} else {
			rig.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// At HP 0 or below it sets End, plays the break effect, moves the dress list to its next card
	/// and reports ID to GameMain.
	/// </summary>
	public void Damage(int dmg){

		HP -= dmg;

		if(m_life){
			m_life.setViewValue (HP,true);
		}
		//HPがなくなったら
		if (HP <= 0) {
			Debug.Log ("爆弾大破！！");
			End = true;

			GameObject prefabDead = (GameObject)Resources.Load ("prefab/taiha");
			GameObject obj = Instantiate(prefabDead); 
			ArmerBreak ab = obj.GetComponent<ArmerBreak>();
			ab.insStart ();
			ab.m_dress_list.GetComponent<MissionDressList> ().NextCard ();

			obj.SetActive (true);
			GameObject.Destroy (obj,2.0f);

			GameMain m = m_main_game.GetComponent<GameMain>();
			m.dressBreak (ID);


		}
	}
	// 何かに接触
	private void OnTriggerEnter2D (Collider2D coll){
		if (coll.gameObject.tag == "Item") {
			HP += 1;
			if(m_life){
				m_life.setViewValue (HP,true);
			}
			Destroy(coll.gameObject);

		}
	}

	// 何かに接触
	private void OnCollisionEnter2D (Collision2D coll){
		// Collisions are ignored while the entry animation plays.
		if (Appear) {
			return;
		}
		if (coll.gameObject.tag == "Enemy") {

			AudioSource aSource = GetComponent<AudioSource> ();
			aSource.volume = SaveData.Player ().SE;
			aSource.Play();

			//敵から間合い
			//攻撃

			float max = (ATK*0.3f) + ATK;//誤差込みで3割増しにする
			// The integer Random.Range excludes its upper bound, so ATK 10 gives 10, 11 or 12, and
			// a critical hit doubles that.
			int dmg = Random.Range (ATK, (int)(max));

			// CRIPER and AVOPER work as percentages: 0 never triggers and 100 always does.
			bool critier = (Random.Range (0, 100) < CRIPER);
			if (critier) {
				dmg *= 2;	//キュウショ
			}

			EnemyBase e = coll.gameObject.GetComponent<EnemyBase>();

			GLOBAL.BattleCombo++;
			// The combo counts every enemy hit, but damage is applied only to an enemy that is
			// still alive.
			if (e.HP > 0) {

				e.ApplyDamage (dmg, critier);

			}



			//自分もダメージ
			if(!End){

				// The player only takes recoil damage when the enemy survives the hit.
				if(e.HP >0){
					//バリア回避
					bool avoider = (Random.Range (0, 100) < AVOPER);
					if (!avoider) {
						HP -= 1;
					}else{
						GameObject avoid = (GameObject)Resources.Load ("prefab/battle/battle_avoid");
						GameObject avoidins = GameObject.Instantiate (avoid);
						avoidins.transform.SetParent (this.transform);
						

						Vector3 p = avoidins.transform.localPosition;
						Vector3 s = avoidins.transform.localScale;
						p.x = 0;
						p.y = 0;
						p.z = 0;

						s.x = 1;
						s.y = 1;
						s.z = 1;
						avoidins.transform.localScale = s;
						avoidins.transform.localPosition = p;
						
						GameObject.Destroy (avoidins, 1);
					}
					if(m_life){
						m_life.setViewValue (HP,true);
					}
				}
				
				if (HP <= 0) {
					End = true;
					
					
					GameObject prefabDead = (GameObject)Resources.Load ("prefab/taiha");
					GameObject obj = Instantiate (prefabDead); 
					foreach (GameObject o in transform.FindRootObject()) {
						if(o.name == "DressList"){
							// Only the first child of DressList is checked, because the loop
							// breaks after one pass.
							foreach (Transform tr in o.transform) {
								MissionDressList comp = tr.gameObject.GetComponent<MissionDressList>();
								if(comp){
									comp.NextCard ();
								}
								break;
							}
						}
					}
					
					obj.SetActive (true);

					GameObject.Destroy (obj,2.0f);
					GameMain m = m_main_game.GetComponent<GameMain>();
					
					Debug.Log ("大破！！");
					m.dressBreak (ID);
				}
			}
		}
	}

}
