/*
 * Holds popups in a list. Start clears the list, attaches a PopupLogin component to the same
 * object and registers it through Add.
 */
using UnityEngine;
using System.Collections;

public class PopupManager : MyBehaviour {
    ArrayList m_popups = new ArrayList();

    // Use this for initialization
    void Start () {
        m_popups.Clear();
        Add( gameObject.AddComponent<PopupLogin>() );
	}
	
    public void Add( PopupBase pop){
        m_popups.Add( pop );
    }
    void OnGUI(){
    }
}
