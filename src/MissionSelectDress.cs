/*
 * Shows one dress in detail once SelectDress is set. Call fills every Text under Message with the
 * master info and finds the Dress image. It also initialises the EquipDress plate and loads the
 * dress sprite. Update then fades the Dress image in, and activeStart re-shows the panel and
 * restarts the fade.
 */
using System.Collections;

using UnityEngine.UI;
using UnityEngine;

public class MissionSelectDress : MyBehaviour{
	RectTransform	m_rect;
	Image			m_img;
	Text			m_text;
	float			m_anim = 100.0f;
	string			m_string = string.Empty;

	public ItemData SelectDress { get; set; }

	// Use this for initialization
	void Start () {
		Debug.Log ("start");
	}

	public void Call(bool _equip = false){
		m_string = MASTER.GET_DRESS_M ("dress" + SelectDress.id).Info;
		
		Debug.Log ("CALL:" + m_string);

		foreach( Transform _t in this.transform){
			switch (_t.name) {
				// 中央表示のドレス
			case "Dress":
				m_rect = _t.GetComponent<RectTransform>();
				m_img = _t.GetComponent<Image>();
				break;
				// ドレスを紹介するメッセージ
			case "Message":
				{
					foreach( Transform _t2 in _t.gameObject.transform){
						m_text = _t2.GetComponent<Text>();
						m_text.text = m_string;
					}
					
					break;
				}
			case "plate":
				{
					EquipDress plate = _t.GetComponent<EquipDress>();

					plate.Start();

					plate.setValue(SelectDress.id);
					break;
					
				}

			}
		}
		setDressImage ();

		
	}

	// Update is called once per frame
	void Update () {
		if (m_anim >= 0.0f) {
			if( m_rect){

				// m_anim falls 10% a frame, so alpha is 0.1 after one frame. After 44 frames
				// m_anim is below 1, and it is set to 0 for full opacity.
				m_anim *= 0.9f;
				Color _col = m_img.color;
				_col.a = (100 - m_anim)/100.0f;
				m_img.color = _col;
			}
		}
		if( m_anim < 1.0f) {
			m_anim = 0.0f;
		}
		
	}

	public void activeStart(){
		this.gameObject.SetActive (true);
		m_anim = 100.0f;
	}

	public void Destroy(){
		Destroy (this.gameObject);
	}

	public void setDressImage(){
		// Ids are padded to two digits, so id 7 loads chara/a_07.
		string path = "chara/a_" + SelectDress.id.ToString("00");
		
		Debug.Log ("path:" + path);
		
		if(m_img){
			m_img.sprite = (Sprite)Resources.Load (path, typeof(Sprite));
		}
		
	}
	public void cureDress(){
		Hashtable _hash = new Hashtable();
		SaveData.Load ();

		_hash.Add ("user_id", SaveData.Player ().UserId);
		_hash.Add ("dress_id", SelectDress.id);
		
		Connect ("Userdress/cure", _hash, false);
		
	}

}
