/*
 * Drives a physics-moved player piece. tap_end launches it along m_dir with a force, and
 * FixedUpdate then damps its velocity each physics step until it stops. Two flags change the
 * per-step behaviour. While Appear is set, the piece shrinks toward unit scale and is pinned at
 * (0, -360). Once End is set, it grows, fades and finally destroys itself, skipping all movement.
 * Collisions with objects tagged Onigiri play a hit sound at the saved SE volume, except during
 * Appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCharacterOnigiri : PlayerCharacter {
    // Use this for initialization
    void Start() {
        Debug.Log ("PlayerCharacterOnigiri.START");
        m_direction = new Vector2( 0, 0 );
        m_cur_img = m_Cursor.GetComponent<Image>();
        m_img = transform.GetComponent<Image> ();
        m_img.sprite = Resources.Load<Sprite>( "dress/weapon_a00" );
        setAppear();
    }

    /// <summary>
    /// Stores the direction and speed, then applies (x, y) * speed as two AddForce calls in the
    /// default force mode.
    /// </summary>
    void setSpeed( float _speed, float _x, float _y ) {

        m_direction.x = _x;
        m_direction.y = _y;
        m_speed = _speed;
        Debug.Log ("m_seed:"+m_speed);
        GetComponent<Rigidbody2D>().AddForce( Vector2.right * m_direction.x * m_speed  );
        GetComponent<Rigidbody2D>().AddForce( Vector2.up  * m_direction.y* m_speed );
    }

    void FixedUpdate() {

        // Ending: each step shrinks the collider radius to 1, scales the object up by 1.2 and
        // multiplies alpha by 0.9. From alpha 1, alpha drops below 0.05 on the 29th step, and the
        // object is then destroyed. Velocity is zeroed, and the return skips the damping below.
        if (End) {
            CircleCollider2D circle =  gameObject.GetComponent<CircleCollider2D>();
            circle.radius = 1;
            Vector3 s = gameObject.transform.localScale;
            s *= 1.2f;
            gameObject.transform.localScale = s;

            Image _img = GetComponent<Image>();
            if( _img ){
                Color c = _img.color;
                c.a *= 0.9f;
                _img.color = c;
                if( c.a < 0.05f ){
                    Destroy(gameObject );
                }
            }
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            return;
        }

        // Appearing: scale shrinks by 0.9 per step. Once x falls below 1, scale snaps to one,
        // Appear clears and the collider radius becomes 75. Meanwhile the position is held at (0,
        // -360) on every step.
        if (Appear) {
            scale (gameObject, scale(gameObject) * 0.9f);
            Vector3 sca = scale (gameObject);
            if (sca.x < 1.0f) {
                scale (gameObject, Vector3.one);
                Appear = false;
                CircleCollider2D circle =  gameObject.GetComponent<CircleCollider2D>();
                circle.radius = 75;
            }
            RectTransform t = gameObject.GetComponent<RectTransform> ();
            if (t) {


                Vector2 _p = t.localPosition;
                _p.x = 0;
                _p.y = -360;

                t.localPosition = _p;
            }
            
        }

        // The speed thresholds below scale with screen width relative to SCREEN_W.
        float ratio = Screen.width / SCREEN_W;
        // m_speed decays by 2% per step and is zeroed below 0.01.
        m_speed *= 0.98f;
        if (m_speed < 0.01) {
            m_speed = 0;
        }
        float _limit_speed = 200.3f * ratio;
        // Above the limit, velocity drops 10% per step. Between 0.1 * ratio and the limit, it
        // drops 20%. Below that it is set to zero, so a launched piece always comes to rest.
        if (GetComponent<Rigidbody2D> ().velocity.magnitude > _limit_speed)
        {
            GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity * 0.9f;
        } 
        else if(GetComponent<Rigidbody2D> ().velocity.magnitude > 0.100f * ratio ){
            GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity * 0.8f;
        } else {
            GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
        }

    }

    public void tap_end(){
        if (End) {
            return;

        }
        // -1 marks that no tap position is active.
        m_tap_pos.x = -1;
        m_tap_pos.y = -1;
        GLOBAL.BattleCombo = 0;
        //スピード計算して、
        //速度アップします。
        float ratio = Screen.width / SCREEN_W;
        // An AVOPER above zero gives the stronger 360000 launch, otherwise 300000. Both are
        // multiplied by ratio and applied along the stored m_dir.
        if (AVOPER > 0) {
            setSpeed (360000*ratio, m_dir.x, m_dir.y);
        } else {
            setSpeed (300000*ratio, m_dir.x, m_dir.y);
        }
        m_Cursor.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
        m_Cursor.SetActive (false);
    }
    /// <summary>
    /// Loads the clip from Resources on each hit and reuses this object's AudioSource, so a new hit
    /// restarts the sound.
    /// </summary>
    void OnCollisionEnter2D( Collision2D coll ) {
        if (Appear) {
            return;
        }
        if (coll.gameObject.tag == "Onigiri") {
            AudioSource se = GetComponent<AudioSource>();
            se.clip = Resources.Load<AudioClip>("onigiri/se_hit02");
            se.volume = SaveData.Player().SE;
            se.Play();        
        }
    }
	
}
