/*
 * Animates an attack sprite: it fades in during Wait, then applies its damage once on the 24th
 * step, and, when Type is positive, keeps moving by a growing multiple of vec.
 */
using UnityEngine;
using UnityEngine.UI;

public class AtbAttack : MyBehaviour
{
    int counter;
    // Use this for initialization
    void Start ()
    {
        // With a delay, the sprite starts invisible so FixedUpdate can fade it in.
        if (Wait > 0) {
            alpha (gameObject, 0.0f);
        }
    }

    public GameObject DamageObject { get; set; }

    public int Atk { get; set; }

    public int Dmg { get; set; }

    public int Type { get; set; }

    public Vector2 vec { get; set; }

    public int Wait { get; set; }

    void FixedUpdate ()
    {
        if (Wait > 0) {
            Wait--;
            // Each step closes 10% of the gap to full opacity: 0, 0.1, 0.19, and so on.
            alpha (gameObject, alpha (gameObject) + ((1.0f - alpha (gameObject)) * 0.1f));
            return;

        }
        counter++;

        // Damage is applied exactly once, and only if Dmg is positive and DamageObject has an
        // AtbDamage.
        if (counter == 24) {
            if (Dmg > 0) {

                AtbDamage ad = DamageObject.GetComponent<AtbDamage> ();
                if (ad) {
                    ad.setDamage (Dmg);
                }
            }
        }



        if (Type > 0) {
            Vector2 p = position_rect (gameObject);
            // The step is vec × (1 + 0.1 × counter), so at counter 10 the sprite moves twice vec
            // per step.
            p = p + vec + (vec * counter * 0.1f);
            position_rect (gameObject, p.x, p.y);
        }
	}
}
