/*
 * Spawns a level-up banner prefab under list and writes the old and new level into the banner's
 * child named Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUp : MyBehaviour {
	public GameObject list;
	public GameObject	m_text;
	// Use this for initialization

	public LevelUp(){
	}

	/// <summary>
	/// Each call adds another banner and replaces m_text with it, so m_text holds only the latest
	/// one; for example, setLv(3,4) shows LEVEL UP 3→4.
	/// </summary>
	public void setLv(int _prev,int _now){
		GameObject pr=Resources.Load ("prefab/battle/level_up") as GameObject;
		GameObject ins = GameObject.Instantiate(pr);
		ins.SetActive(true);
		ins.transform.SetParent (this.list.transform);
		RectTransform t=ins.GetComponent<RectTransform>();
		t.localScale=Vector3.one;
		m_text = ins;
		foreach (Transform child in m_text.transform)
		{
			if(child.name == "Text"){
				Text msg=child.GetComponent<Text>();
				msg.text="LEVEL UP " + _prev +"→" + _now + "\n";
			}
		}
	}
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
}
