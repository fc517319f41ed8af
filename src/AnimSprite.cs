/*
 * Plays a looping eight-frame animation on a RawImage by sliding its uvRect across a horizontal
 * strip, holding each frame for two updates.
 */
using UnityEngine;

public class AnimSprite : MonoBehaviour
{
    private const float size = 0.125f;
    private UnityEngine.UI.RawImage raw;
    private int anim;
    private readonly int ANIM_SPACE = 2;
    private readonly int ANIM_COUNT = 8;
    
    public void setDialog ()
    {

    }
    // Use this for initialization
    void Start ()
    {
        raw = GetComponent<UnityEngine.UI.RawImage> ();
        anim = 0;
        // Runs one step at once, so the first frame's uvRect is set before the first draw.
        Update ();
    }
    
    // Update is called once per frame
    void Update ()
    {
        anim++;
        if (anim >= ANIM_COUNT * ANIM_SPACE) {
            anim = 0;
        }
        int t;
        
        Rect rc = raw.uvRect;
        // anim cycles 0..15, so the frame is anim/2; anim 5 gives frame 2, and x = 2 × 0.125 =
        // 0.25.
        t =  anim / ANIM_SPACE;
        rc.x = t * size;
        rc.width = size;
        raw.uvRect = rc;
    }
}
