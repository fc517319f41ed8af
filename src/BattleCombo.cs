/*
 * Shows GLOBAL.BattleCombo by moving the child RawImage's uvRect to cell num * 0.1 of a ten-cell
 * strip. It stays visible for 120 frames after each rise. A drop to zero hides it on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCombo : MyBehaviour
{
	private const float size = 0.1f;
	public GameObject m_number;

	/// <summary>
	/// 出現の際に演出するオブジェクト
	/// </summary>
	public GameObject m_enemies;

	RawImage raw;
	int anim;
	public int num = 0;
	Image img;

	public BattleCombo ()
	{}
	// Use this for initialization
	void Start ()
	{
		// raw ends up as the RawImage of the last child.
		foreach (Transform child in transform)
		{
			raw =  child.GetComponent<RawImage>();
		}
		img = GetComponent<Image>();
		Color col = img.color;
		raw.color = new Color(1, 1, 1, 0);
		col.a = 0;
		img.color = col;
		num = 0;
	}

	//コンボ処理追加
	public void Add ()
	{
		num ++;

		anim = 120;
	}

	//コンボがリセットした

	public void Reset()
	{

		num = 0;
		anim = 0;
	}

	void Update ()
	{
		if (num != GLOBAL.BattleCombo) {
			num = GLOBAL.BattleCombo;
			if (num > 0) {
				anim = 120;
			} else {
				// anim = 1 makes the next decrement reach 0, which hides the images right away.
				anim = 1;
			}
		}
		if (anim > 0) {
			anim--;

			Color col = img.color;
			if (anim == 0) {
				raw.color = new Color (1, 1, 1, 0);
				col.a = 0;

			} else {
				raw.color = new Color (1, 1, 1, 1);
				col.a = 1;
			}
			img.color = col;
		}

		var _rect = raw.uvRect;
		// num 3 gives x = 0.3, the fourth tenth of the strip.
		_rect.x = num * size;
		_rect.width = size;
		raw.uvRect = _rect;

	}
}
