/*
 * Flies a pickup from (229,-500) to the origin over 60 fixed steps while scaling it up and down.
 * It then spawns a bomb at the goal, parents it under the root "Wall" object and destroys itself.
 */
using UnityEngine;

public class battleItem : MyBehaviour {
	
    protected RectTransform m_rect;
    protected float length;

    protected int move_count = 60;
    protected Vector2 m_goal = new Vector2(0, 0);

    public float radius = 60;
    void Start()
    {
        m_goal = new Vector3(0, 0, 0);
        position(this.gameObject, 229f, -500f);
        scale(this.gameObject, new Vector3(0, 0, 0));

        m_rect = GetComponent<RectTransform>();

        // length is the full trip distance; FixedUpdate moves length/60 per step, so 60 steps
        // cover it.
        length = (m_goal - position(this.gameObject)).magnitude;
    }

    void FixedUpdate()
    {
        Vector2 d = m_goal - position(this.gameObject);
        Vector2 p = position(this.gameObject);
        d.Normalize();
        d *= length / 60f;
        position(this.gameObject, p.x + d.x, p.y + d.y);


        // Scale curve: move_count 60 gives 0.6, 50 gives 1 and 25 gives 2; below 25 it falls as
        // move_count/12.5, so 12 gives 0.96 and 1 gives 0.08.
        if (move_count > 0)
        {
            float scl = 0;
            if (move_count < 25)
            {
                scl = move_count / 12.5f;
            }
            else
            {
                scl = ((50 - move_count) / 25f) + 1f;
            }

            scale(this.gameObject, new Vector3(scl, scl, scl));
            move_count--;

            if (move_count == 0)
            {
                // Snaps to the exact goal so rounding in the stepped movement does not shift the
                // bomb.
                m_rect.localPosition = m_goal;
                //爆弾を生成
                GameObject prefab = (GameObject)Resources.Load("prefab/battle/battle_bomb");
                GameObject bomb = GameObject.Instantiate(prefab);
                bomb.SetActive(true);

                Bomb script = bomb.GetComponent<Bomb>();
                script.m_radius = radius;
                script.x = m_goal.x;
                script.y = m_goal.y;
                foreach (GameObject g in TransformExtension.FindRootObject(transform))
                {
                    if (g.name == "Wall")
                    {
                        bomb.transform.SetParent(g.transform);
                    }
                }


                Destroy(this.gameObject);
            }
        }
    }
}
