/*
 * Draws a life number by picking digits from a strip through RawImage UV rects: two images for 10
 * and above, one image otherwise. setViewValue can start a 20-frame scale pop that Update plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipLife : MonoBehaviour {

	public GameObject ten;
	public GameObject one;
	public GameObject only;
	private int sc_count = 0;
	public int temp = 0;

	public UnityEngine.UI.RawImage m_ten;
	public UnityEngine.UI.RawImage m_one;
	public UnityEngine.UI.RawImage m_only;

	void Start () {
		this.m_ten = this.ten.GetComponent<UnityEngine.UI.RawImage>();
		this.m_one = this.one.GetComponent<UnityEngine.UI.RawImage>();
		this.m_only = this.only.GetComponent<UnityEngine.UI.RawImage>();
	}

	private void setViewValueUV(RawImage img,int num)
	{
		// Each digit cell has its own width, and x is the sum of the widths before it, so 3 gives
		// x 0.27 and width 0.093.
		float[] _rate = new float[12] { 0.09f, 0.085f, 0.095f, 0.093f, 0.09f, 0.092f, 0.09f, 0.09f, 0.092f, 0.09f, 0.09f, 0.09f };
		Rect _r = img.uvRect;
		float _pos = 0.0f;
		for(int q=0;q<num;q++)
		{
			_pos += _rate[q];
		}
		_r.x = _pos;
		_r.width = _rate[num];
		img.uvRect = _r;
	}

	public void setViewValue(int _num,bool _scale = false)
	{

		// Negative values show as 0.
		if(_num < 0)
		{
			_num = 0;
		}
		if (_num >= 10)
		{
			this.one.SetActive(true);
			this.ten.SetActive(true);
			this.only.SetActive(false);

			this.setViewValueUV(m_ten,_num / 10);
			this.setViewValueUV(m_one,_num % 10);
		}
		else
		{
			this.one.SetActive(false);
			this.ten.SetActive(false);
			this.only.SetActive(true);

			this.setViewValueUV(m_only,_num % 10);
		}
		if (_scale)
		{
			this.sc_count = 20;
		}
	}

	void Update () {
		if (sc_count>0)
		{
			int _count = 20 - this.sc_count;
			Vector3 _scale = this.ten.transform.localScale;
			float _t = _count * 0.6f;
			// The curve factor is 0 on the first frame and turns negative from count 18 on, where
			// the clamp keeps the scale at exactly one.
			float _s = 10 * _t - 0.98f * _t * _t;
			_s = _s * 0.02f;
			_scale = _scale * _s;
			if (_scale.x < 0)
			{
				_scale.x = 0;
				_scale.y = 0;
				_scale.z = 0;
			}

			this.ten.transform.localScale = Vector3.one + _scale;
			this.one.transform.localScale = Vector3.one + _scale;
			this.only.transform.localScale = Vector3.one + _scale;

			this.sc_count--;
		}
	}
}
