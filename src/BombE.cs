/*
 * Repeats Bomb's 30-step fade and growth. At step 28 it instead targets children of the root
 * "Icons" object within m_radius, with no target radius added.
 */
using UnityEngine;

public class BombE : Bomb
{
	public BombE()
	{
	}
	// Update is called once per frame
	void FixedUpdate ()
	{

		position (gameObject, x, y);

		alpha (gameObject, (30 - m_count) / 30);

		float scale_1 = scale (gameObject).x;
		scale (gameObject, scale_1 + (m_radius / 60 - scale_1) * 0.08f);


		m_count++;

		if (m_count >= 30) {

			Object.Destroy (gameObject);
		}

		if (m_count == 28) {
			//ダメPlayerタグの全オブジェクト
			Vector2 pos = position (gameObject);

			RectTransform  rect = this.gameObject.GetComponent<RectTransform> ();
			println ("rect:"+rect.localPosition.x);
			foreach(GameObject obj in transform.FindRootObject())
			{
				if (obj.name == "Icons") {
					foreach (Transform icon in obj.transform) {
						PlayerCharacter _player = icon.GetComponentInChildren<PlayerCharacter> ();
						Vector2 _pos = position (icon.gameObject);
						Vector2 _diff = (pos - _pos);
						// Each icon in range gets Damage called with its HP minus 1 as the amount.
						if (_diff.magnitude < m_radius ) {
							//全員にHP-1
							_player.Damage(_player.HP - 1);
						}
					}
				}
			}
		}
	}
}
