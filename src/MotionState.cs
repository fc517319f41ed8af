/*
 * One-frame enemy state that plays the IN motion, passing NORMAL as the second animation type.
 */
using UnityEngine;

public class MotionState : StateBase
{
    public MotionState() : base(1) { }
    public override void Exec(EnemyBase _base)
    {
        _base.motion(BallBase.ANIM_TYPE.IN, BallBase.ANIM_TYPE.NORMAL, true);
    }
}
