/*
 * Moves the attack button in while any active dress button is in state 2 and back out otherwise.
 * Attack adds up the power of those state-2 dresses and picks a special result from how their
 * weapon types are spread. Then each state-2 dress attacks with scaled, randomized damage, or
 * every active dress runs a skill. Messages go through the AtbPlayerMessage on m_text.
 */
using UnityEngine;

public class AtbAttackBtn : MyBehaviour
{
	public GameObject m_dressList;

	private RectTransform m_rect;

	public GameObject m_text;
	private AtbPlayerMessage m_mes;
    // Use this for initialization
    void Start()
	{
		m_rect = GetComponent<RectTransform>();
		m_mes = m_text.GetComponent<AtbPlayerMessage>();
	}

	// Update is called once per frame
	void Update()
	{
		bool _isShow = false;
		foreach (Transform child in m_dressList.transform)
		{
			if (child.gameObject.activeSelf)
			{
				int state = child.gameObject.GetComponent<btnAtbDress>().State;

				if (state == 2)
				{
					_isShow = true;
				}
			}
		}

		Vector2 pos = m_rect.anchoredPosition;
		if (_isShow)
		{
			// Moves 60% of the remaining distance toward x = 200 each frame, so from 340 it goes
			// to 256, then about 222.
			if (pos.x > 200)
			{
				pos.x -= (m_rect.anchoredPosition.x - 200) * 0.6f;
			}
		}
		else
		{
			// Moves back toward x = 340 at the same 60% rate per frame.
			if (pos.x < 340)
			{
				pos.x += (340 - pos.x) * 0.6f;
			}
		}

		m_rect.anchoredPosition = pos;
	}

	/// <summary>
	/// sp攻撃かチェック
	/// </summary>
	/// <param name="count"></param>
	/// <param name="typelist"></param>
	/// <returns></returns>
    int getSpSkill(int count,int[] typelist)
	{
		// Returns the last type index whose count equals the total, so that all attackers share
		// one type; index 4 becomes 14. Otherwise, with exactly two attackers, one of type 4 plus
		// one of type 1 to 3 gives 11 to 13. Example: typelist {0,0,2,0,0} with count 2 returns 2;
		// a lone attacker returns 0.
		int ret = 0;
		if(count > 1)
		{
			//同じ武器での数
			int index = 0;
			foreach(int _cnt in typelist)
			{
				if(_cnt == count)
				{
					ret = index;
					if(ret == 4)
					{
						ret = 14;
					}
				}
				index++;
			}
			if(ret == 0)
			{
				//2種類での2のみ
				if(count == 2)
				{
					if(typelist[4]>0)
					{
						if(typelist[1]>0){ ret = 11;}
						if(typelist[2]>0) {ret = 12;}
						if(typelist[3]>0) {ret = 13;}
					}
				}
			}
		}

		return ret;
	}

	public void Attack()
	{
		int count = 0;
		int power = 0;

		//攻撃を行う味方の数
		int[] typelist = new int[5];

		foreach (Transform child in m_dressList.transform)
		{
			if (!child.gameObject.activeSelf) {
				continue;
			}

			btnAtbDress dress = child.gameObject.GetComponent<btnAtbDress>();
			if(dress.State == 2)
			{
				int type = GetDressType(dress.id);

				power += dress.power;
				typelist[type]++;
				count++;
			}
		}
		int spSkill = getSpSkill(count, typelist);
		// Results below 10 (0 to 3) mean a normal attack, doubled when above 0; 11 to 14 switch to
		// the skill branch.
		if(spSkill < 10)
		{
			int apperIndex = 0;
			foreach (Transform child in m_dressList.transform)
			{
				if (!child.gameObject.activeSelf)
				{
					continue;
				}

				btnAtbDress dress = child.gameObject.GetComponent<btnAtbDress>();
				float[] syuryuu_hennsassti = { 1f, 1f, 1.2f, 1.5f, 2f };
				if (dress.State == 2)
				{
					// With power 30 and count 3, damage is 30 * 1.5 = 45, then 90 once doubled,
					// plus a random 0 to 8 from Random.Range(0, 9).
					int dmg = (int)(power * syuryuu_hennsassti[count]);
					if(spSkill > 0)
					{
						m_mes.setMessage(MASTER.TEXT["skill"+spSkill]);
						dmg *= 2;
					}

					if(dmg > 20)
					{
						dmg += Random.Range(0,dmg / 10);
					}else{
						dmg += Random.Range(0,4);
					}


					dress.Attack(count,apperIndex, dmg);
					apperIndex ++;
				}
			}
		}else{

			// Unlike the attack branch, this runs for every active dress, whatever its state.
			foreach (Transform child in m_dressList.transform)
			{
				if (!child.gameObject.activeSelf)
				{
					continue;
				}

				btnAtbDress dress = child.gameObject.GetComponent<btnAtbDress>();
				m_mes.setMessage(MASTER.TEXT["skill"+spSkill]);
				dress.Skill(spSkill);
			}
		}
	}
}
