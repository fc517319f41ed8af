/*
 * Button handler that loads the scene named "scene" through LoadTransition, passing m_tex and
 * white.
 */
using UnityEngine;

public class changeScene : MonoBehaviour {

	public Texture m_tex;

	void Start () {
	}

	void Update () {
	
	}
	
	
	public void changeGame() {
		LoadTransition.Load("scene",0.5f,m_tex,Color.white);
	}
}
