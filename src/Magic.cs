/*
 * Moves an enemy projectile by hand each frame toward the player found through getPlayerObject,
 * and straight down when none is found. Touching a Player trigger destroys it and pushes the
 * player. It deals 1 damage unless the player is appearing or ended, and it expires after 200
 * frames.
 */
using UnityEngine.UI;
using UnityEngine;


//--------------------------Magic---------------------------
//　Command:魔法
//----------------------------------------------------------------
public class Magic : MyBehaviour{
	// 存在してる時間
	int		m_life;
	// あたり判定
	Rigidbody2D			m_rigid;
	Image				m_img;
	Vector2				m_dir = new Vector2();

	public GameObject Target{ get; set; }
	public int Attack { get; set; }
	
	// Use this for initialization
	void Start () {
		m_life = 200;
		m_rigid = GetComponent<Rigidbody2D>();
		

		if( m_rigid ){
			m_rigid.AddForce( m_dir );
		}

		m_img = GetComponentInChildren<Image>();

	}
	public void setPosition(float _x, float _y){
		position_rect (this.gameObject, _x, _y);
	}
	void OnTriggerEnter2D (Collider2D coll){
		if( coll.gameObject.tag == "Player"){
			Destroy (this.gameObject);
			
			Rigidbody2D _rigid = coll.GetComponent<Rigidbody2D>();
			if( _rigid ){
				_rigid.AddForce( m_dir * 6000 );
			}

			PlayerCharacter pc = coll.GetComponent<PlayerCharacter>();
			if( pc && !pc.Appear && !pc.End){

				pc.Damage( 1 );//ダメージ計算がおかしいので固定で1

			}
		}
	}

	public void AddForce( Vector2 _dir ){
		if( m_rigid ){
			m_rigid.AddForce( _dir * 10000 );		
		}
	}
	

	
	// Update is called once per frame
	void Update () {
		if (Target == null) {
			Target = getPlayerObject (transform);
		}

		//　落ちる方向
		if( Target != null){
			
			Vector2 p_pos = position_rect (Target);//アレ
			Vector2 e_pos = position_rect (gameObject);//自分
			
			Vector2 t_pos = p_pos - e_pos;
			// Steering runs at life 199, 195 and so on, 50 times in all. Starting from zero, an
			// aligned direction only reaches 1 - 0.99^50, about 0.39, so the speed ramps up
			// slowly.
			if(m_life % 4 == 3){

				m_dir = m_dir * 0.99f + t_pos.normalized * 0.01f;
			}else{

			}
		}else{
			m_dir.x = 0;
			m_dir.y = -1;
		}
		// Position advances 40 units per unit length of m_dir each frame; with no target that is
		// 40 straight down.
		Vector2 w = position_rect (gameObject) + m_dir * 40;
		position_rect (gameObject, w.x, w.y);

		if( m_life > 0){
			m_life--;
			if( m_life == 0){
				Destroy (this.gameObject);
			}
		}
		m_img.transform.Rotate (Vector3.forward, 4);
		
	}
}
