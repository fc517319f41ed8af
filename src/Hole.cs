/*
 * Grows a hole from 0.02 up to Scale while spinning its child image; when an Enemy-tagged collider
 * touches it, it sends that object its size via callApplyDead and starts a pulse effect that
 * expands and fades out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hole : MyBehaviour
{
	public GameObject m_hole_effect;
	public float Scale { get; set;}

	public float getHoleSize(){
		return 100*Scale;
	}

	protected float rot;
	protected bool m_scale_flg;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3 (0.02f,0.02f,0.02f);

		RectTransform rect = GetComponent<RectTransform>();
		if (rect) {
			Vector3 pos = rect.localPosition;
			pos.x = Random.Range (-250,250);
			rect.localPosition = pos;
		}

		Scale = 1.2f;
	}
	
	// Update is called once per frame
	void Update () {
		Image image = transform.GetComponentInChildren<Image> ();
		rot += Random.Range (0f, 1f);
		Quaternion q = Quaternion.AngleAxis (rot, -Vector3.forward);
		image.rectTransform.rotation = q;
		if(m_scale_flg){
			m_hole_effect.SetActive(true);
			alpha (m_hole_effect, 1f);
			scale(m_hole_effect,new Vector3(1.6f,1.6f,1.6f));
			m_scale_flg = false;
		}
		if (m_hole_effect.activeSelf) {
			float a = alpha(m_hole_effect);
			// Alpha drops 10% and scale grows 2% each frame; starting from alpha 1, the effect is
			// hidden after about 38 frames.
			alpha(m_hole_effect,a*0.9f);
			scale(m_hole_effect,scale(m_hole_effect)*1.02f);
			if (a < 0.02f) {
				m_hole_effect.SetActive(false);
			}

		}
		Vector3 v = transform.localScale;
		if (v.x < Scale) {
			// All axes grow 14% per frame, and only x is checked: from 0.02 it passes 1.2 on frame
			// 32, then snaps to Scale.
			v += (v*0.14f);
			if(v.x>Scale){
				v.x = Scale;
				v.y = Scale;
				v.z = Scale;
			}
			transform.localScale = v;
		}
	}

	public void HoleEffect(){
		m_scale_flg = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Enemy") {
			other.gameObject.SendMessage("callApplyDead",(int)getHoleSize());
			HoleEffect();
		}
	}
}
