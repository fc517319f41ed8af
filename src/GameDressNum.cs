using UnityEngine;
using UnityEngine.UI;
public class GameDressNum : MonoBehaviour
{

	private Text m_text;

	public GameObject m_list;
	// Use this for initialization
	void Start ()
	{
		m_text = this.gameObject.GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update ()
	{
		m_text.text = string.Empty + m_list.transform.childCount;
	}
}
