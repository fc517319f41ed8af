/*
 * Shows a character sprite that slides in from the left and fades in. setId picks the sprite, sets
 * a -200 offset and hides the image. Update then shrinks the offset by 12% and closes 20% of the
 * remaining alpha gap each frame.
 */
using UnityEngine;
using UnityEngine.UI;

#region 装備画面
/*-----------------------------------------------------------------------------

　	装備脚シェンジェスクリプト
  
-----------------------------------------------------------------------------*/
public class EquipCharacter : MyBehaviour
{
	private Image		m_character;

	/*
	*	スタート関数
	*/
	void Start()
	{
		this.m_character = this.GetComponent<Image>();

		this.setId();
	}
	public float off_x { get; set; }
	public Color Col { get; set; }

	/*
	*	値セット
	*/
	void setId(int _id = -1)
	{
		// Negative ids, including the default -1 from Start, fall back to 0.
		int id = _id;
		if (id < 0)
		{
			id = 0;
		}

		this.m_character.sprite = this.GetCharacterTexture(id);
		Vector3 _p = this.m_character.rectTransform.position;
		_p.x -= 200;
		off_x = -200;
		this.m_character.rectTransform.position = _p;

		this.alpha(this.gameObject,0);
	}

	// セット（コネクト関係）
	public void setValue(int _id)
	{
		this.setId(_id);
	}

	// 更新
	void Update()
	{
			Vector2 _p = this.m_character.rectTransform.anchoredPosition;
			_p.x = off_x;
			this.m_character.rectTransform.anchoredPosition = _p;

			// After 10 frames the offset is about -55.7 and alpha about 0.89.
			off_x = off_x * 0.88f;

			// 透過して表示する
			float _alpha = this.alpha(this.gameObject);
			this.alpha(this.gameObject,_alpha + (1-_alpha) * 0.2f);
	}
}
#endregion
