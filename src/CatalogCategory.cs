/*
 * Builds catalog icons for one weapon type. Start passes dress ids 1 to 11, each with its percent
 * from a fixed table. setDressIcon skips ids whose weapon type is not view_type. Otherwise it adds
 * an image with the weapon sprite, a type badge on child Images and the percent on child Texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatalogCategory : MyBehaviour
{
	public int view_type;

	// Use this for initialization
	void Start () {
		int[] list = new int[]{0,80,13,5,2,80,18,2,85,6,2,9,2,2};

		// Only entries 1 to 11 are read; for example, id 2 shows "13%".
		for (int i = 1; i < 12 ;i++) {
			setDressIcon (i,list[i]);
		}
	}

	void setDressIcon( int _dress_id,float per)
	{
		//武器のタイプ
		int type = MASTER.GET_WEAPON_TYPE(_dress_id);
		if (type != view_type) {
			return;
		}

		GameObject prefab = (GameObject)Resources.Load ("prefab/gacha/catalog_image");
		GameObject pref = GameObject.Instantiate (prefab);
		pref.SetActive (true);
		pref.transform.SetParent (this.transform);
		scale (pref, 1.0f);
		Image sp = pref.GetComponent <Image> ();

		if (sp) {
			sp.sprite = Resources.Load<Sprite> ("dress/weapon_a" + _dress_id.ToString ("00"));
			sp.SetNativeSize ();
		}

		foreach (Transform child in pref.transform)
		{
			Image _spo = child.GetComponent<Image>();
			if(_spo)
			{
				//武器のタイプ
				switch (type) {
				case 0:
					_spo.sprite = Resources.Load<Sprite>("item/LV_AX");
					break;
				case 1:
					_spo.sprite = Resources.Load<Sprite>("item/LV_SWARD");
					break;
				case 2:
					_spo.sprite = Resources.Load<Sprite>("item/LV_RANCE");
					break;
				default:
					break;
				}
			}

			Text _text = child.GetComponent<Text>();
			if(_text)
			{
				// Whole numbers print with no decimals, so 80 shows as "80%".
				_text.text = per +"%";
			}

		}
	}

	void Update ()
	{

	}
}
