/*
 * Enemy state that plays the damage motion and spawns a floating damage number over the enemy. The
 * base gets 1, so the state ends after a single StateBase countdown step. Exec picks the critical
 * or normal prefab, gives it the value, moves it under the Icons root object and places it at the
 * enemy's anchored position.
 */
using UnityEngine;

public class DamageState : StateBase
{
    public DamageState(int value, bool cri) : base(1)
    {
        m_value = value;
        m_cri = cri;
    }

    public override void Exec(EnemyBase _base)
    {
        _base.motion(BallBase.ANIM_TYPE.DAMAGE, BallBase.ANIM_TYPE.NONE, true);


        GameObject obj = null;
        if (m_cri)
        {
            obj = Resources.Load("prefab/criticul") as GameObject;
        }
        else {
            obj = Resources.Load("prefab/damage") as GameObject;
        }
        GameObject instance = MonoBehaviour.Instantiate(obj);
        instance.SetActive(true);

        var damage = instance.GetComponent<DamageObject>();
        damage.Value = m_value;

        RectTransform tf = _base.GetComponent<RectTransform>();

        foreach (GameObject root in _base.transform.FindRootObject())
        {
            if (root.name == "Icons")
            {
                // If several root objects are named Icons, the number ends up under the last one
                // found.
                instance.transform.SetParent(root.transform);

            }
        }



        RectTransform re = instance.transform as RectTransform;
        Vector2 pos = re.anchoredPosition;

        pos.x = tf.anchoredPosition.x;
        pos.y = tf.anchoredPosition.y;

        // This is set after reparenting, so the coordinates apply in the Icons parent's space.
        re.anchoredPosition = new Vector2(pos.x,pos.y);


    }

    private int m_value;
    private bool m_cri;
}
