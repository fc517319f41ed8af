/*
 * Drives a projectile. setDir stores a direction that Start applies once as a force, and the
 * object removes itself after 200 frames or on touching an Enemy or Player. An Enemy hit pushes
 * the enemy along the direction times 6000 and passes Attack to ApplyDamage, which leaves the
 * damage calculation to the enemy. Wall triggers flip one component of the direction.
 */
using UnityEngine;


//--------------------------Fire---------------------------
//　Command:魔法
//----------------------------------------------------------------
public class Fire : MyBehaviour{
	// 存在してる時間
	int		m_life;
	// あたり判定
	Rigidbody2D			m_rigid;
	Vector2				m_dir = new Vector2();
	
	public int Attack { get; set; }

	// Use this for initialization
	void Start () {
		// This counts Update calls, so at 60 frames per second 200 frames last about 3.3 seconds.
		m_life = 200;
		m_rigid = GetComponent<Rigidbody2D>();

		
		if( m_rigid ){
			m_rigid.AddForce( m_dir );
		}
		
		
	}
	public void setDir(float _x, float _y){
		m_dir.x = _x;
		m_dir.y = _y;
	}
	public void setPosition(float _x, float _y){
		position_rect (this.gameObject, _x, _y);
	}

	void OnCollisionEnter2D (Collision2D coll){
		if( coll.gameObject.tag == "Enemy"){
			// Destroy takes effect at the end of the frame, so the knockback and damage below
			// still run.
			Destroy (this.gameObject);
			
			Rigidbody2D _rigid = coll.gameObject.GetComponent<Rigidbody2D>();
			if( _rigid ){
				_rigid.AddForce( m_dir * 6000 );
			}

			EnemyBase Enmy = coll.gameObject.GetComponent<EnemyBase>();
			
			if( Enmy ){
				Enmy.ApplyDamage( Attack, false );
			}
		}else if( coll.gameObject.tag == "Player"){
			Destroy (this.gameObject);
		}
	}
	void OnTriggerEnter2D (Collider2D coll){
		if( coll.gameObject.tag == "Enemy"){
			Destroy (this.gameObject);
			
			Rigidbody2D _rigid = coll.GetComponent<Rigidbody2D>();
			if( _rigid ){
				_rigid.AddForce( m_dir * 6000 );
			}
			
			EnemyBase Enmy = coll.GetComponent<EnemyBase>();

			if( Enmy ){

				//攻撃力計算はダメージを与える相手がやる
				Enmy.ApplyDamage( Attack, false );
			}
		}else if (coll.gameObject.tag == "Wall") {
			Debug.Log ("★wall" +  coll.name);
			// Side walls flip x and top or bottom walls flip y of m_dir, which later knockback
			// uses; other wall names change nothing.
			switch(coll.name){
				case "line_right":
					m_dir.x *= -1;
					break;
				case "line_left":
					m_dir.x *= -1;
					break;
				case "line_up":
					m_dir.y *= -1;
					break;
				case "line_down":
					m_dir.y *= -1;
					break;
			}
		}else{
			Debug.Log ("★player");
		}

	}

	public void AddForce( Vector2 _dir ){
		if( m_rigid ){
			m_rigid.AddForce( _dir * 10000 );		
		}
	}



	// Update is called once per frame
	void Update () {
		if( m_life > 0){
			m_life--;
			if( m_life == 0){
				Destroy (this.gameObject);
			}
		}
		
	}
}
