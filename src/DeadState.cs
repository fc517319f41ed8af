/*
 * One-frame enemy state that plays the OUT motion with no follow-up animation.
 */
using UnityEngine;

public class DeadState : StateBase
{
    public DeadState() : base(1) { }
    public override void Exec(EnemyBase _base)
    {
        _base.motion(BallBase.ANIM_TYPE.OUT, BallBase.ANIM_TYPE.NONE, true);
    }
}
