/*
 * Animates an experience bar toward a target after an optional frame delay. Each hundred is one
 * rank: the bar width shows the remainder, and the optional texts show its percent and the rank.
 * setValue sets the start, target and delay, and Update eases upward, snapping when close.
 */
using UnityEngine;

public class ExpGauge : MonoBehaviour
{
	public GameObject 	m_exp_per;
	public int			WIDTH = 320;
	public GameObject   m_rank;

	protected RectTransform m_rect;
	public	int m_apply_wait;
	protected int			m_max_value;
	protected float			m_view_value;
	protected int			m_now_value;
	public bool				m_home_flg = false;

	public void setValue(int _view,int _value,int _wait = 0)
	{
		m_apply_wait = _wait;
		m_view_value = _view;
		m_now_value = _value;
		m_refresh_flg = true;
		Debug.Log("view:" + _view + ":" + _value);
	}

	void Awake()
	{
		m_rect = this.GetComponent<RectTransform>();
		m_view_value = 0;
		m_now_value = 0;
	}

	private bool m_refresh_flg = false;

	void Start()
	{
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
			// Closes 7% of the gap per frame while more than 2 remains; smaller or downward gaps
			// snap to the target at once.
			if(m_now_value - m_view_value > 2)
			{
				m_view_value += (m_now_value - m_view_value) *0.07f;
			}
			else
			{
				m_view_value = m_now_value;
			}

			if (m_view_value > m_now_value)
			{
				m_view_value = m_now_value;
			}

		}
		else
		{
			// When the values are equal, each setValue still gets one more draw, and then Update
			// stays idle.
			if(m_refresh_flg == false)
			{
				return;
			}
			m_refresh_flg = false;
		}
		
		Vector2 _rect = m_rect.sizeDelta;
		// For example, 150 gives width 160, 50% and rank 1 when WIDTH is 320.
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
					_rank.text = string.Empty + (int)(m_view_value / 100);
				}
			}
		}
	}
	private void refresh()
	{
	}
}
