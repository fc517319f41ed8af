/*
 * On Start, adds one equip_icon child for each TempItem entry of type "item". Each is scaled to
 * 0.3 on x and y, labeled with its count such as "x3", and shows the sprite that MASTER.ITEM names
 * for "item" plus the id.
 */
using UnityEngine;

public class equipIcon : MyBehaviour {

	// Use this for initialization
	void Start () {
		GameObject prefab_icon = (GameObject)Resources.Load("prefab/equip_icon");
		
		
		foreach(ItemData item in SaveData.TempItem().ItemList) {
			if(item.type != "item") continue;
			
			GameObject ch_icon = Instantiate(prefab_icon);
			ch_icon.transform.SetParent(this.gameObject.transform);
			ch_icon.SetActive(true);
			Vector3 ls = ch_icon.transform.localScale;
			ls.x=0.3f;
			ls.y=0.3f;
			ch_icon.transform.localScale=ls;
			
			UnityEngine.UI.Text text = ch_icon.GetComponentInChildren<UnityEngine.UI.Text>();
			text.text = "x"+item.value;
			
			UnityEngine.UI.Image image = ch_icon.GetComponentInChildren<UnityEngine.UI.Image>();
			image .sprite= Resources.Load<Sprite>("item/"+MASTER.ITEM["item"+item.id]);
		}
	}

	void Update () {
	
	}
}
