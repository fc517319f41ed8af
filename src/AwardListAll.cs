/*
 * Rebuilds a list of award buttons. initList destroys the current children, then creates one
 * btn_award per entry, looked up by keys "award0" up to MASTER.AWARD.Count, and sets each button's
 * Id. It runs at Start and again after connectResult hands the text to the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AwardListAll : MyBehaviour
{
	public AwardListAll ()
	{
	}

	public GameObject m_text;

	void Awake(){
	}

	public void initList()
	{
		GameObject prefab = (GameObject)Resources.Load("prefab/btn_award");
		int length = 0;
		foreach (Transform child in gameObject.transform)
		{
			Destroy(child.gameObject);
		}


		for(var i=0; i<MASTER.AWARD.Count; i++)
		{
			AWARD_MASTER award = MASTER.AWARD ["award" + i];

			GameObject pref = Instantiate (prefab);
			pref.SetActive (true);
			pref.transform.SetParent (gameObject.transform);
			RectTransform rect = pref.GetComponent<RectTransform>();
			// SetParent keeps world transforms by default, so scale is set back to one under the
			// new parent.
			rect.localScale = Vector3.one;
			btnAward btn = pref.GetComponent<btnAward>();
			btn.Id = award.Id;
			length ++;
		}
	}

	// Use this for initialization
	void Start()
	{
		initList ();
	}


	public void connectResult( string _text)
	{
		base.connectResult (_text);
		initList();
	}

	void refreshBtn(GameObject _obj,string _name)
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
