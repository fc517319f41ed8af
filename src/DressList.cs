/*
 * Lets the player drag m_Dresses as one horizontal row. Update turns the drag distance since
 * touch-down into m_offset and damps it past either end. Refresh then places every item from that
 * view position and stores it as the start for the next drag.
 */
using UnityEngine.UI;
using UnityEngine;

//--------------------------DressList---------------------------
//　シーン:ドレス一覧
//----------------------------------------------------------------
public class DressList : Scene {

	public GameObject[] m_Dresses;

	float 	OFFSET = 180.0f;	
	float	m_view_start;
	float	m_offset;
	float	m_temp_view_start;
	float	m_speed;
	Vector2	m_temp_tap_pos_frame = new Vector2();
	float	m_all_scroll;
	float	m_w;
	
	public DressList() {
	}
	
	
	void Refresh(float _view){

		int _count = 0;
		foreach (GameObject _obj in m_Dresses) {
			
			Vector2	p = _obj.transform.position;
			// Items are 180 apart and centred in their slots, so view 0 puts item 2 at
			// -SCREEN_W_HALF + 450.
			p.x = -SCREEN_W_HALF + _count * OFFSET + _view + OFFSET/2;
			p.y = -720 + 160;
			_obj.transform.position = p;
			_count++;
		}
		m_view_start = _view;
	}
	
	void Awake() {
		m_all_scroll = m_Dresses.Length * OFFSET;
		m_w = SCREEN_W;
	}
	
	void Start () {
		Refresh (0);
	}
	
	
	void Update () {

		TapOn();
		if( m_tap_on_frame ){
			m_temp_tap_pos_frame = m_tap_pos;
			m_temp_view_start = m_view_start;
		}
		if( m_tap_on ){
			m_offset = m_tap_pos.x - m_temp_tap_pos_frame.x;
		}else {

		}

		if (m_tap_off_frame) {
			if( m_speed > 20){
				m_speed = 20;
			}
		}
		if (m_speed != 0) {
			m_view_start +=	m_speed;
			m_speed *= 0.7f;
			if(Mathf.Abs(m_speed) < 0.05f){
				m_speed = 0;
			}
		}
		
		// This is how far left the row may scroll: 10 dresses give 1800 minus the screen width,
		// floored at 0.
		float _pos = m_all_scroll - m_w;
		if (_pos < 0) {
			_pos = 0;
		}
		
		float _view = m_temp_view_start + m_offset;
		
		// Past an edge the overshoot shrinks by 20% per frame and snaps to the edge once it would
		// cross back.
		if (_view < -_pos) {
			m_offset *= 0.8f;
			if(m_temp_view_start + m_offset > -_pos){
				m_offset = -m_temp_view_start -_pos;
			}
		}else if(_view > 0){
			m_offset *= 0.8f;
			if(m_temp_view_start + m_offset < 0){
				m_offset = -m_temp_view_start;
			}
		}
		Refresh ( _view );
	}
}
