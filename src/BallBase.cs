/*
 * Holds stats for an enemy. setStatus sets HP and MAX_HP to the same value and also sets attack,
 * boss flag and name, then logs them.
 */
using UnityEngine;

public class BallBase : MonoBehaviour {
	public enum ANIM_TYPE{
		NONE = -1,
		IN,
		NORMAL,
		DAMAGE,
		OUT
	}

	public int HP{ get;set; }
	public int MAX_HP{ get;set; }
	public int ATK{ get;set; }

	public bool Boss { get; set; }
	protected string Name{ get;set; }

	public void setStatus(int hp,int atk,bool boss = false,string name = "")
	{
		HP = hp;
		MAX_HP = hp;
		ATK = atk;
		Boss = boss;
		Name = name;
		Debug.Log ("敵のステータス:atk:"+atk+" hp:"+hp);
	}
}
