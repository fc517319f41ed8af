/*
 * Shows one equippable weapon as a button. Start fills the icon, a weapon-type badge and the
 * description text from Id. btn writes Id into the slot picked in the root ItemList, saves, then
 * refreshes the root EquipList. Id must be assigned after instantiation and before Start runs.
 */
using UnityEngine;

public class btnItemList : MyBehaviour {

	private void Awake () {
		// -1 marks a button whose Id was never set.
		Id = -1;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void btn() {

		foreach(GameObject obj in transform.FindRootObject()) {
			if(obj.name == "ItemList") {
				SelectItemList cp = obj.GetComponent<SelectItemList>();
				// A negative index means no slot is selected, so nothing is equipped or saved.
				if(cp.getSelectIndex() >= 0) {
					SaveData.Equip().Set(cp.getSelectIndex(), Id);
					cp.gameObject.SetActive(false);
					SaveData.Save();
                } else {
					println("ERROR:" + cp.getSelectIndex());
				}
			}
		}

		foreach(GameObject obj in transform.FindRootObject()) {
			if(obj.name == "EquipList") {
				ItemList cp = obj.GetComponentInChildren<ItemList>();
				cp.refreshBtn();
			}
		}
	}

	public GameObject m_layout;


	public int Id { get; set; }

	// Use this for initialization
	void Start () {

		foreach(Transform child in transform) {

			if(child.name == "icon") { //--------------icon---------------
				UnityEngine.UI.Image image = child.GetComponent<UnityEngine.UI.Image>();

				if(image) {
					// Id is zero-padded to two digits, so Id 7 loads dress/weapon_a07.
					image.sprite = Resources.Load<Sprite>("dress/weapon_a" + Id.ToString("00"));
					image.SetNativeSize();
				}
				
				foreach(Transform child2 in child) {
					int wtype = MASTER.GET_WEAPON_TYPE(Id);
					
					UnityEngine.UI.Image image2 = child2.GetComponent<UnityEngine.UI.Image>();
					if(image2) {
						// Types 0, 1 and 2 pick the axe, sword and lance badges; any other type
						// leaves the sprite unchanged.
						switch(wtype) {
							case 0:image2.sprite = Resources.Load<Sprite>("item/LV_AX");
								break;
							case 1:image2.sprite = Resources.Load<Sprite>("item/LV_SWARD");
								break;
							case 2:image2.sprite = Resources.Load<Sprite>("item/LV_RANCE");
								break;
						}
					}
				}
			}
			
			
			UnityEngine.UI.Text text = child.GetComponent<UnityEngine.UI.Text>();
			if(text) {
				ItemData m = SaveData.GetDressId(Id);
				if(m != null) {
					text.text = MASTER.GET_DRESS_M("dress" + Id).Info;
				}
			}
		}

	}
}
