/*
 * Base for popups: an End flag plus an overridable gui drawing hook.
 */
using UnityEngine;

public class PopupBase : MyBehaviour {

    public bool End
    {
        get;
        set;
    }
    public virtual void gui(){
    }
}
