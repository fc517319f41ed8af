/*
 * Base for enemy states: ExecAfter counts Frame down to zero and then sets End. A Frame of 1 ends
 * after one call, 0 ends on the first call, and a negative Frame never ends.
 */
using UnityEngine;

public abstract class StateBase
{
    public StateBase(int _frame = 1)
    {

        Frame = _frame;
        End = false;
    }

    public int Frame
    {
        get;
        set;
    }

    public bool End
    {
        get;
        set;
    }

    public abstract void Exec(EnemyBase _base);

    public void ExecAfter()
    {
        if (!End)
        {
            if (Frame > 0)
            {
                Frame--;
            }

            if (Frame == 0)
            {
                End = true;
            }
        }
    }
}
