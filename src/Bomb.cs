/*
 * Plays an explosion at (x, y) over 30 fixed steps, fading alpha from 1 and growing scale toward
 * m_radius / 60, then destroys itself. At step 28 it hits each child of the root "Enemies" object
 * that lies within m_radius plus that enemy's radius. A non-boss takes 50 at radius 180, 30 at 120
 * and 10 otherwise; bosses always take 10.
 */
using UnityEngine;

public class Bomb : MyBehaviour
{
	public Bomb ()
	{
	}

	public float x{ get;set; }
	public float y{ get;set; }

	protected  float m_count;

	public float m_radius = 60;
	// Use this for initialization
	void Start () {

		alpha (gameObject, 0);
		scale (gameObject, new Vector3 (0.1f, 0.1f, 0.1f));
		position (gameObject, 0, 0);

		m_count = 0;
	}	

	// Update is called once per frame
	void FixedUpdate ()
	{

		position (gameObject, x, y);

		// Alpha falls in a straight line, from 1 at step 0 to 0 at step 30.
		alpha (gameObject, (30 - m_count) / 30);

		float scale_1 = scale (gameObject).x;
		// Moves 8% of the way to the target scale each step; with radius 120 and scale 0.1, the
		// next scale is 0.1 + 1.9 * 0.08 = 0.252.
		scale (gameObject, scale_1 + (m_radius / 60 - scale_1) * 0.08f);


		m_count++;

		if (m_count >= 30) {

			Object.Destroy (gameObject);
		}

		if (m_count == 28) {
			//ダメEnemiesタグの全オブジェクト
			Vector2 pos = position (gameObject);
			RectTransform  rect = this.gameObject.GetComponent<RectTransform> ();
			println ("rect:"+rect.localPosition.x);
			foreach(GameObject obj in transform.FindRootObject())
			{
				if (obj.name == "Enemies") {
					foreach (Transform enemy in obj.transform) {
						EnemyBase _enemy = enemy.GetComponentInChildren<EnemyBase> ();
						RectTransform _rect = enemy.GetComponent<RectTransform>();
						Vector2 _pos = _rect.anchoredPosition;
						Vector2 _diff = (pos - _pos);
						// Distance uses anchoredPosition against this object's position, adding
						// the enemy's radius to the blast radius.
						if (_diff.magnitude < m_radius + _enemy.getRadius()) {
							if (!_enemy.Boss) {
								if (m_radius == 180) {
									_enemy.ApplyDamage (50, false);
								} else if (m_radius == 120) {
									_enemy.ApplyDamage (30, false);
								} else {
									_enemy.ApplyDamage (10, false);
								}
							} else {
								_enemy.ApplyDamage (10, false);
								//全体攻撃のダメージ処理
							}
						}
					}
				}
			}
		}

	}
}
