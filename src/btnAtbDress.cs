/*
 * Drives one battle unit card: it shows hp, drains a wait gauge, cycles buff icons and animates a
 * vertical offset through a state machine. Skill, Attack, Damage and Ready are its public entry
 * points. Attack and Skill act only while wait is 0. Attack always refills wait to wait_max, but
 * Skill does so only from State 2. State 0 eases the offset in from -200, 1 holds it at -30, 2
 * raises it toward 0, 3 sinks and fades the card once hp is 0, and 4 is final.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


public class btnAtbDress : MyBehaviour {

	public int id=0;
	public int hp=0;
	public int wait=0;
	public int speed=0;
	public int power=0;

    /// <summary>
    /// Buff timers in frames: Skill sets them to 600, and Update counts each down by one per frame.
    /// </summary>
    public int power_up = 0;
    public int speed_up = 0;

    public bool shild_flg = false;

	public GameObject m_Enemy;
	public GameObject m_Attack;
	public GameObject m_gauge;
	public GameObject m_Damage;

    public GameObject m_Icon;


	int m_shake=0;

	private Vector2 apos=new Vector2();
	private Vector2 aoffset=new Vector2();

    public int State;

    public int wait_max = 400;

	// Use this for initialization
	void Start () {


        State = 0;
        aoffset.y=-200;

		RectTransform rt=GetComponent<RectTransform>();
		apos.x=rt.anchoredPosition.x;
		apos.y=rt.anchoredPosition.y;

		// Damage and Enemy are looked up among the direct children of any root object named
		// "Canvas".
		foreach (GameObject c in TransformExtension.FindRootObject(this.transform))
		{
			if(c.name=="Canvas")
			{
				foreach (Transform c2 in c.transform)
				{
					if(c2.name=="Damage")
					{
						m_Damage=c2.gameObject;
					}
					if(c2.name=="Enemy")
					{
						m_Enemy=c2.gameObject;
					}
				}
			}
		}
		Text tt = GetComponentInChildren<Text>();

		tt.text=""+hp;


		
		foreach (Transform c in this.transform) 
		{
            Debug.Log("NAME:"+c.name);
			if(c.name=="Icon")
			{
                m_status_icon = c.GetComponent<Image>();
                m_Icon = c.gameObject;

			}
		}

        m_icon_tex = new Sprite[2];
        m_icon_tex[0] = Resources.Load<Sprite>("game/skill_044");
        m_icon_tex[1] = Resources.Load<Sprite>("game/skill_047");
	}

    Image m_status_icon;
    Sprite[] m_icon_tex;
    int icon_counter = 0;
    void updateStatusIcon()
    {
        int state_num = 0;
        // Lists the active buffs in order, 0 for power and 1 for speed; unused slots stay -1.
        int[] state = new int[2] { -1,-1};
        if(power_up>0){ state[state_num]=0; state_num++; }
        if (speed_up > 0) { state[state_num] = 1; state_num++; }
        
        icon_counter++;
        // Each active buff is shown for 10 frames. With both active, the counter wraps at 20, so
        // frames 0-9 show power and 10-19 speed. With none active, the counter resets every frame
        // and the -1 slot is clamped to sprite 0 while Update hides the icon.
        if(state_num*10<=icon_counter){icon_counter=0;}

        int tex_id = state[icon_counter / 10];
        if(tex_id<0){tex_id=0;}

        m_status_icon.sprite = m_icon_tex[tex_id];
    }

	// Update is called once per frame
	void Update ()
    {
		Image img = m_gauge.GetComponent<Image>();


		// Fill is computed before the decrement, so wait 200 of 400 shows half full.
		img.fillAmount=(float)wait/wait_max;
		if(wait>0){wait--;}

        // A speed buff takes a second unit off wait each frame, so the cooldown drains twice as
        // fast.
        if (speed_up>0) { speed_up--;
        if (wait > 0) { wait--; }
        }
        if (power_up > 0) { power_up--; }
        updateStatusIcon();
        if (speed_up == 0 && power_up == 0)
        {
            alpha(m_Icon, 0);
        }
        else
        {
            alpha(m_Icon, 1);
        }

        // Zero hp overrides any state and starts the sinking fade.
        if(hp==0){State=3;}

        switch(State){
        case 0:
			if(aoffset.y<-30){ 
				// Eases toward -30 by a fifth of the gap per frame, so -200 becomes -166; once the
				// offset is above -31 the card goes to State 1.
				aoffset.y-=(30+aoffset.y)*0.2f; 
				if(aoffset.y>-31){ State=1; }
			}
            break;
        case 1:

            if (aoffset.y > -30)
            {
                // Pulls an offset above -30, such as one raised in State 2, back down by 40% of
                // the gap per frame.
                aoffset.y -= (30 + aoffset.y) * 0.4f;
            }

            break;
        case 2:
            aoffset.y*=0.7f;

                

            break;
        case 3:
            // Growing the negative offset by 10% per frame sinks the card. From -30 it passes -400
            // after about 28 frames, while alpha is multiplied by 0.92 each frame.
            aoffset.y *= 1.1f;
            if (aoffset.y > -30) {aoffset.y=-30;}
            alpha(this.gameObject, alpha(this.gameObject) * 0.92f);
			if(aoffset.y<-400){State=4;}
            break;
        case 4:
            break;
        }

		Vector2 aofs=apos+aoffset;

		if(m_shake>0){
			// Integer Random.Range gives a jitter of -10 to 9 on each axis during the 10 shaking
			// frames.
			position_rect(this.gameObject,aofs.x+Random.Range(-10,10),aofs.y+Random.Range(-10,10));
			m_shake--;
		}
		else
		{
			position_rect(this.gameObject,aofs.x,aofs.y);
		}
	}
    public void Skill(int type)
    {
        if (wait == 0)
        {
            if (State == 2)
            {
                // wait is refilled only when the skill is used from State 2; from other states it
                // stays 0.
                wait = wait_max;
            }

            switch (type)
            {
                case 11:
                    power_up = 10 * 60;
                break;
                case 12:
                    speed_up = 10 * 60;
                break;
                case 13:
                    shild_flg = true;
                break;
                case 14:
                    hp += Random.Range(1, 5);
                break;
            }
            State=1;
        }

    }
	public void Attack(int type=0,int index=0,int dmg=0)
	{
		if(wait==0)
		{

            if (power_up > 0)
            {
                // The power buff raises damage by half, truncated, so 7 becomes 10.
                dmg=(int)(dmg*1.5f);
            }

            GameObject prefab;
            if (type <= 1)
            {
                prefab = (GameObject)Resources.Load("prefab/atb/atk_player_2");
            }
            else
            {
                prefab = (GameObject)Resources.Load("prefab/atb/atk_player_2");
            }
            GameObject dress = GameObject.Instantiate(prefab);
            dress.SetActive(true);

            dress.transform.SetParent(m_Attack.transform);

            Image image = dress.GetComponent<Image>();
            image.sprite = GetCharacterTexture(id);
            AtbAttack attack = dress.GetComponent<AtbAttack>();

            // Only the first projectile carries damage, so a multi-shot attack deals dmg once.
            if (index==0){
				attack.Dmg=dmg;
			}else{
				attack.Dmg=0;
			}
            attack.Type = type;
            attack.DamageObject = m_Damage;
            Debug.Log("ddd:"+attack.Dmg);

            // Type picks the volley: one shot for 0 or 1, two for 2, three for 3, and four for 4.
            // In type 4, indexes 2 and 3 start at x -800 and fly right. Other types leave vec,
            // position and Wait unset here.
            if (type <= 1)
            {
                attack.vec = new Vector2(-30, 0);
                position_rect(dress, 0, 0);
                attack.Wait = 30;
            }
            else
            {

                if (type == 2)
                {
                    if (index== 0)
                    {
                        attack.vec = new Vector2(-30, -10);
                        position_rect(dress, 300, 500);
                    }
                    else
                    {
                        attack.vec = new Vector2(-30, 10);
                        position_rect(dress, 300, 200);
                    }
                    attack.Wait = 30;
                }
                else if (type == 3)
                {
                    if (index == 0)
                    {
                        attack.vec = new Vector2(-30, -10);
                        position_rect(dress, 300, 500);
                    }
                    else if (index == 1)
                    {
                        attack.vec = new Vector2(-30, 0);
                        position_rect(dress, 350, 200);
                    }
                    else
                    {
                        attack.vec = new Vector2(-30, 10);
                        position_rect(dress, 300, -100);
                    }
                    attack.Wait = 30;
                }
                else if (type == 4)
                {
                    if (index == 0)
                    {
                        attack.vec = new Vector2(-30, -10);
                        position_rect(dress, 300, 500);
                    }
                    else if (index == 1)
                    {
                        attack.vec = new Vector2(-30, 20);
                        position_rect(dress, 300, -100);
                    }
                    else if (index == 2)
                    {
                        attack.vec = new Vector2(30, -10);
                        position_rect(dress, -800, 500);
                    }
                    else
                    {
                        attack.vec = new Vector2(30, 20);
                        position_rect(dress, -800, -100);
                    }
                    attack.Wait = 30;
                }

            }

			scale_rect(dress, 1);

			Destroy(dress, 1.6f);
			wait=wait_max;
            State=1;
		}
	}

	public void Damage(int dmg)
	{
        if (shild_flg)
        {
            shild_flg = false;
            return;
        }
		hp-=dmg;
		// hp is clamped at 0, which Update turns into State 3 on its next frame.
		if(hp<0){hp=0;}
		Text tt = GetComponentInChildren<Text>();
		
		tt.text=string.Empty+hp;

		m_shake=10;
	}
	public void Ready()
	{
		// Ready toggles only between States 1 and 2, and only with an empty gauge; other states
		// are left alone.
		if(wait!=0)return;
        if (State == 1)
        {
            State = 2;
        }
        else if (State == 2)
        {
            State = 1;
        }
	}
}
