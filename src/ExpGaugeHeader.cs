/*
 * Header version of the experience bar: after the delay it jumps straight to the target with no
 * easing and shows a rank one higher than ExpGauge.
 */
using UnityEngine;

public class ExpGaugeHeader : ExpGauge
{
	public new void setValue(int _view, int _value, int _wait = 0)
	{
		m_apply_wait = _wait;
		m_view_value = _view;
		m_now_value  = _value;
		// Equal values set the width here, because Update skips drawing when nothing has changed.
		if (_view == _value)
		{
			Vector2 _rect = m_rect.sizeDelta;
			_rect.x = (m_view_value % 100) * this.WIDTH / 100;
			m_rect.sizeDelta = _rect;
		}
	}

	void Start()
	{
		// Values set before Start are reset to zero here.
		m_view_value = 0;
		m_now_value = 0;
	}

	void Update()
	{
		if(m_apply_wait>0)
		{
			m_apply_wait--;
			return;
		}
		if(m_view_value != m_now_value)
		{
			m_view_value = m_now_value;
		}
		else
		{
			return;
		}

		Vector2 _rect = m_rect.sizeDelta;
		_rect.x = (m_view_value % 100) * this.WIDTH / 100;
		m_rect.sizeDelta = _rect;

		if(m_exp_per)
		{
			UnityEngine.UI.Text _txt = m_exp_per.GetComponent<UnityEngine.UI.Text>();
			_txt.text = string.Empty + (int)(_rect.x/this.WIDTH*100) + "%";

			if(m_rank)
			{
				UnityEngine.UI.Text _rank = m_rank.GetComponent<UnityEngine.UI.Text>();
				if(_rank)
				{
					_rank.text = string.Empty + ((int)(m_view_value / 100)+1);
				}
			}
		}
	}
	private void refresh()
	{
	}
}
