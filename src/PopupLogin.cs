/*
 * Loads a header texture on Awake. In gui, it draws the whole texture in a 100-pixel square at the
 * top-left, skipping the draw when loading gave null.
 */
using UnityEngine;

public class PopupLogin : PopupBase {
    Texture m_tex;

    public void Awake(){
        m_tex = (Texture)Resources.Load("home/header", (typeof(Texture2D)));
    }
	
    override public void gui(){
        if (m_tex != null) {

            GUI.DrawTextureWithTexCoords (new Rect (0f, 0f, 100f, 100f), m_tex, new Rect (0f, 0f, 1f, 1f));
        }
    }
}
