/*
 * Summon effect counted in fixed-update steps. It grows and fades in, holds, then grows and fades
 * out. At step 70 it removes itself and deals 10 to 19 damage to each enemy under every Enemies
 * root.
 */
using UnityEngine;
using UnityEngine.UI;

public class Summon : MyBehaviour
{
    public GameObject m_eff;
    public GameObject m_obj;

    private int count = 0;

    void Start()
    {


        scale(m_obj, new Vector3(0.01f, 0.01f, 0.01f));
        scale(m_eff, new Vector3(0.01f, 0.01f, 0.01f));
        alpha(m_obj, 0.01f);
    }

    void FixedUpdate()
    {
        count++;

        if (count < 20)
        {
            scale(m_obj, scale(m_obj) * 1.4f);
            var scl = scale(m_obj);
            // Growing by 1.4 from 0.01, the scale passes 1 at step 14 (about 1.11) and is clamped
            // to 1.
            if (scl.x > 1)
            {
                scale(m_obj, Vector3.one);
            }
            alpha(m_obj, alpha(m_obj) * 1.4f);

        }

        if (count < 30)
        {
            // The effect grows by 1.2 for 29 steps and ends near 0.01 × 1.2^29 ≈ 1.98.
            scale(m_eff, scale(m_eff) * 1.2f);
        }



        if (count > 50)
        {
            scale(m_obj, scale(m_obj) * 1.3f);
            alpha(m_obj, alpha(m_obj) * 0.7f);
        }


        if (count == 70)
        {
            // Destroy takes effect after this frame's updates, so the damage loop below still
            // runs.
            Destroy(gameObject);

            //damage entire
            foreach (GameObject root in this.transform.FindRootObject())
            {
                if (root.name == "Enemies")
                {
                    foreach (Transform tf in root.transform)
                    {

                        var enemy = tf.GetComponentInChildren<EnemyBase>();
                        if (enemy)
                        {
                            enemy.ApplyDamage(UnityEngine.Random.Range(10, 20));

                        }

                    }
                }
            }

        }
    }
}
