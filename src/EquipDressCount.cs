/*
 * Counts the active panels under m_obj and the active children named icon inside them, then shows
 * count/(total-1). FixedUpdate repeats this, so the text follows panel changes.
 */
using UnityEngine;

public class EquipDressCount : MonoBehaviour {
	public GameObject	m_obj;

	void Start () {
		int _count = 0;
		int _total = 0;
		// Dressの総数を計算
		foreach (Transform _pnl in m_obj.transform)
		{
			if(_pnl.gameObject.activeSelf)
			{
				foreach (Transform _child in _pnl)
				{
					if (_child.gameObject.activeSelf && _child.name == "icon")
					{
						_count++;
					}
				}
				// Every active panel counts toward total, even one without an icon.
				_total++;
			}
		}

		UnityEngine.UI.Text _text = this.gameObject.GetComponent<UnityEngine.UI.Text>();
		_text.text = string.Empty + _count + "/" + (_total-1);
	}

	public void refresh()
	{
		this.Start();
	}


	void FixedUpdate () {
		this.Start();
	}
}
