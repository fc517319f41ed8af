/*
 * Tracks a single pointer: touch 0 on Android and the left mouse button elsewhere. Positions are
 * converted to a top-left origin scaled to SCREEN_W by SCREEN_H. TapOn updates the press state,
 * the one-call flags for press and release, and the movement delta between calls. It also records
 * whether a fresh press landed within 80 units of this object. checkFlick turns that delta into a
 * direction code. The fields are protected so derived scenes read them after TapOn runs.
 */
using UnityEngine;

public class Scene : MyBehaviour {
	
	// Use this for initialization
	void Start () {
        m_ui_once_flg = false;
	}
    //UIの操作中かチェック


    protected bool m_tap_on_frame      = false;
    protected bool m_tap_off_frame     = false;
    protected bool m_ui_once_flg = false;
	protected bool m_tap_on = true;
    protected Vector2 m_tap_pos   = new Vector2();
    protected Vector2 m_tap_prev   = new Vector2();
    protected Vector2 m_tap_speed  = new Vector2();


    /// <summary>
    /// Each threshold is 4 units per call, and later checks override earlier ones. Codes are 0 for
    /// positive y, 1 for positive x, 2 for negative y, 3 for negative x and -1 for none. Precedence
    /// runs negative x, negative y, positive x, positive y, so (5, -6) gives 2. Because y grows
    /// downward here, code 0 is a downward move.
    /// </summary>
    public int checkFlick(){
        int ret = -1;
        if( m_tap_speed.y > 4 ){
            ret = 0;
        }
        if( m_tap_speed.x > 4 ){
            ret = 1;
        }
        if( m_tap_speed.y < -4 ){
            ret = 2;
        }
        if( m_tap_speed.x < -4 ){
            ret = 3;
        }
        return ret;
    }

    //tap on
    public void TapOn(){
        // Clearing the release flag at the start of each call makes it last exactly one call.
        if( m_tap_off_frame ){
            m_tap_off_frame = false;
        }

		//前回のポジション記録
		if (m_tap_on) {
			m_tap_prev.x = m_tap_pos.x;
			m_tap_prev.y = m_tap_pos.y;
		}
        if (Application.platform == RuntimePlatform.Android) {
            m_tap_on_frame = false;
            if ( Input.touchCount > 0 )
            {
                
                    //最初
                if( Input.GetTouch(0).phase == TouchPhase.Began )//下げた時
                {
                    // The Began phase raises the press flag. The y flip gives a top-left origin,
                    // and both axes are then rescaled from screen pixels to SCREEN_W by SCREEN_H.
                    m_tap_on_frame = true;
                    m_tap_pos.x = Input.GetTouch(0).position.x;
                    m_tap_pos.y = Screen.height - Input.GetTouch(0).position.y;
                    m_tap_pos.x = m_tap_pos.x * ( SCREEN_W / Screen.width  );
                    m_tap_pos.y = m_tap_pos.y * ( SCREEN_H / Screen.height );
                    m_tap_on = true;
                
                }
                
                if( Input.GetTouch(0).phase == TouchPhase.Ended )
                {
                    // On release, the current and previous positions go to -1 and the release flag
                    // is raised for this call.
                    m_tap_pos.x = -1;
                    m_tap_pos.y = -1;
                    m_tap_prev.x = -1;
                    m_tap_prev.y = -1;                    
                    m_tap_on = false;
                    m_tap_off_frame = true;
                }
                //移動
                //途中
                if( Input.GetTouch( 0).phase == TouchPhase.Moved)
                {
                    m_tap_pos.x = Input.GetTouch(0).position.x;
                    m_tap_pos.y = Screen.height - Input.GetTouch(0).position.y;
                    m_tap_pos.x = m_tap_pos.x * ( SCREEN_W / Screen.width  );
                    m_tap_pos.y = m_tap_pos.y * ( SCREEN_H / Screen.height );
                }
             }
        }
        else if (Input.GetMouseButton (0)) {

            // While the button is held, the press flag is true only on the call where
            // GetMouseButtonDown reports the initial click.
            if( Input.GetMouseButtonDown(0 ))
            {
                m_tap_on_frame = true;
            } else {
                m_tap_on_frame = false;
            }
            m_tap_on = true;
            m_tap_pos.x = Input.mousePosition.x;
            m_tap_pos.y = Screen.height-Input.mousePosition.y;
            m_tap_pos.x = m_tap_pos.x * ( SCREEN_W / Screen.width  );
            m_tap_pos.y = m_tap_pos.y * ( SCREEN_H / Screen.height );
        }




		else {
			//タッチ下した直後
			//最初の一回画面
			if(m_tap_on ){
				// Runs only on the first idle call after a press, so the release flag and position
				// reset happen once.
				m_tap_off_frame = true;
				m_tap_prev.x = -1;
				m_tap_prev.y = -1;
				m_tap_pos.x = -1;
				m_tap_pos.y = -1;
			}
            m_tap_on_frame = false;
			m_tap_on = false;
		}
        //タップオフしたら、一度もGUIを触ってない状態になります。
        if (m_tap_off_frame) {
            m_ui_once_flg = false;
        }
        //二点間の距離を求める
        if( m_tap_on && !m_tap_on_frame ){
            //tap on中は毎回計算します
            m_tap_speed = m_tap_pos - m_tap_prev;
        }
        //初タッチの時にGUIの範囲内か判定しますー
        if( m_tap_on_frame && m_ui_once_flg == false ){
            // Square hit test, 80 units each side of this object's position as converted by P2TX
            // and P2TY. Once set, m_ui_once_flg stays true until the next release clears it.
            Vector3 _pos = transform.position;
            if (m_tap_pos.x < P2TX(_pos.x)+80 && m_tap_pos.x > P2TX(_pos.x)-80 && m_tap_pos.y < P2TY(_pos.y)+80 && m_tap_pos.y > P2TY(_pos.y)-80) {
                m_ui_once_flg = true;
            }
        }
	}
}
