/*
 * Enemy actions for a battle: each AI subclass counts its Wait down by one per update call and
 * then acts, by summoning a monster, dropping a bomb item, planting flags or casting magic. The
 * one-shot actions set End right after acting. The flag action instead rearms its Wait and keeps
 * repeating. Spawned objects come from Resources prefabs and are placed under Parent or under a
 * root object named UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI : MyBehaviour
{
    public AI ()
    {
        End = false;
    }

    /// <summary>
    /// Number of update calls to skip before acting; subclasses decrement it by one per call, so a
    /// value of 30 acts on the 31st call.
    /// </summary>
    public int Wait { get; set; }

    /// <summary>
    /// Set to true by a one-shot action once it has run; it starts false from the constructor.
    /// </summary>
    public bool End { get; set; }

    public virtual void update ()
    {
    }
}

public class AIAddMonster : AI
{
    public AIAddMonster (int _wait, GameObject _parent, GameObject _hole, string monster="003",int lv = 1)
    {
        Wait = _wait;
        Parent = _parent;
        Hole = _hole;
        LV = lv;
        MONSTER = monster;
        Debug.Log ("★LV:" + lv+" monster:"+MONSTER);
    }
    GameObject Parent { get; set; }

    GameObject Hole { get; set; }

    int LV{ get; set; }

    string MONSTER { get; set; }


    public override void update ()
    {
        // Returns after decrementing, so nothing is loaded or spawned until the countdown reaches
        // zero.
        if (Wait > 0) {
            Wait--;
            return;
        }
        GameObject resource_object = Resources.Load ("prefab/battle/EnemyMessage") as GameObject;
        GameObject message = Instantiate (resource_object);

        EnemyMessage em = message.GetComponent<EnemyMessage> ();
        em.Message = MASTER.GET_TEXT_M("ai_add_monster");
        message.SetActive (true);
        // The announcement lives for 2 seconds and then removes itself, so nothing else has to
        // clean it up.
        GameObject.Destroy (message, 2.0f);
        resource_object = Resources.Load ("prefab/monster") as GameObject;
        GameObject instance = Instantiate (resource_object);
        instance.SetActive (true);
        instance.transform.SetParent (Parent.transform);

        // Stage stats are derived from the base data for MONSTER scaled by LV; the sprite path and
        // the HP and attack values below all come from this object.
        EnemyStageData ed = new EnemyStageData (new ENEMY_BASE_DATA (MONSTER, 10, 1, 0, 0, false), LV);
        RectTransform r = instance.GetComponent<RectTransform> ();
        if (r) {
            Vector2 v = r.anchoredPosition;
            // The integer overload of Random.Range excludes the maximum, so x falls in -270..269
            // and y in -300..299.
            v.x =  Random.Range (-270, 270);
            v.y = Random.Range (-300, 300);
            r.anchoredPosition = v;
        }
        EnemyBase eb = instance.GetComponent<EnemyBase> ();


        if (eb) {
            eb.setImage (Resources.Load<Sprite> ("monster/pipo-enemy" + ed.id));
            eb.setStatus (ed.getHp (), ed.getAtk (), ed.enemy.Boss, "tree");
            // Hands the shared Hole object to the new enemy.
            eb.Hole = this.Hole;

        } else {
            Debug.Log ("EB");
        }
        // Marks the action done, so the summon happens once per AIAddMonster.
        End = true;
    }
}

public class AIBomb :AI
{
    
    public AIBomb (int _wait, GameObject _parent, GameObject _hole)
    {
        Wait = _wait;
        Parent = _parent;
        Hole = _hole;
    }
    
    GameObject Parent { get; set; }
    
    GameObject Hole { get; set; }

    public override void update ()
    {
        if (Wait > 0) {
            Wait--;
            return;
        }
        GameObject resource_object = Resources.Load ("prefab/battle/EnemyMessage") as GameObject;
        GameObject message = Instantiate (resource_object);
        
        EnemyMessage em = message.GetComponent<EnemyMessage> ();
        em.Message = MASTER.GET_TEXT_M ("ai_bomb");
        message.SetActive (true);
        GameObject.Destroy (message, 2.0f);

        resource_object = Resources.Load ("prefab/battle/item_use_enemy") as GameObject;
        GameObject instance = Instantiate (resource_object);
        // If several root objects are named UI, the last match becomes the parent; if none is, the
        // item stays at the scene root.
        foreach (var item in TransformExtension.FindRootObject(Parent.transform)) {
            if(item.name == "UI"){
                instance.transform.SetParent (item.transform);
            }
        }
        Image image = instance.GetComponent<Image> ();
        image.sprite = Resources.Load<Sprite>("item/" + MASTER.ITEM["item1"] );

        instance.SetActive (true);
        battleItem bi = instance.GetComponent<battleItem> ();
        // Blast radius for the thrown item.
        bi.radius = 120.0f;

        End = true;
    }
}

public class AIBeach : AI
{
    
    public AIBeach (int _wait, GameObject _parent, GameObject _hole)
    {
        Wait = _wait;
        Parent = _parent;
        Hole = _hole;
    }
    
    GameObject Parent { get; set; }
    
    GameObject Hole { get; set; }
    
    public override void update ()
    {
        // While a flag placed earlier is still under UI, this returns before touching Wait, so the
        // countdown pauses until that flag is gone; Unity names instantiated copies with a
        // "(Clone)" suffix, which is what this match relies on.
        foreach (var item in TransformExtension.FindRootObject(Parent.transform)) {
            if(item.name == "UI"){
                foreach (Transform t in item.transform) {
                    if (t.name == "item_flag(Clone)") {
                        return;
                    }
                }
                
            }
        }
        if (Wait > 0) {
            Wait--;
            return;
        }
        GameObject resource = Resources.Load ("prefab/battle/item_flag") as GameObject;
        GameObject instance = Instantiate (resource);
        foreach (var item in TransformExtension.FindRootObject(Parent.transform)) {
            if(item.name == "UI"){
                instance.transform.SetParent (item.transform);
            }
        }
        
        instance.SetActive (true);
        scale (instance, 1.0f);
        // Re-arms the countdown instead of setting End, so another flag is placed 90 updates after
        // the previous one disappears.
        Wait= 90;
    }
}

public class AIMagic :AI
{
    
    public AIMagic (int _wait, GameObject _parent, GameObject _target)
    {
        Wait = _wait;
        Parent = _parent;
        Target = _target;
    }
    
    GameObject Parent { get; set; }
    
    GameObject Target { get; set; }
    
    public override void update ()
    {
        if (Wait > 0) {
            Wait--;
            return;
        }
        GameObject resource = Resources.Load ("prefab/battle/item_magic") as GameObject;
        GameObject instance = Instantiate (resource);

        instance.transform.SetParent (Parent.transform);
        Magic mag = instance.GetComponent<Magic> ();
        mag.Target = getPlayerObject(instance.transform);
        // Reads the target's rect position and copies it onto the new magic instance, so the
        // effect appears where Target stands.
        Vector2 v = position_rect (Target);
        position_rect (instance, v.x, v.y);
        
        scale_rect (instance, 1.0f);
        instance.SetActive (true);      
        End = true;
    }
}
