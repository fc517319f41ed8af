/*
 * Enemy state that does nothing for a set number of frames; WaitState(30) ends after 30 ExecAfter
 * calls.
 */
using UnityEngine;

public class WaitState : StateBase
{
    public WaitState(int _frame = 1) : base(1)
    {
        Frame = _frame;
        End = false;
    }

    public override void Exec(EnemyBase _base)
    {
    }
}
