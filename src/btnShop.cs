/*
 * Drives one shop entry. Start labels the Icon, Name and Price children from TYPE, ID, MONEY and
 * DETAIL and caches the parent ShopList. eventBtn sends the user/add_gamepoint request, and the
 * connectResult override then adds the item to TempItem, saves, shows a gacha_result dialog,
 * refreshes the header and removes this entry. eventBattle instead opens the gate scene for STAGE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class btnShop : MyBehaviour {

	public string TYPE { set; get; }
	public int ID { set; get; }
	public int MONEY { set; get; }
	public string DETAIL { set; get; }
	public int STAGE { set; get; }


	private UnityEngine.UI.Image m_icon;
	

	private ShopList m_parent;

	// Use this for initialization
	void Start () {

		foreach(Transform child in transform) {

			switch(child.name) {

				case "Icon":
					m_icon = child.GetComponent<UnityEngine.UI.Image>();
					// Other TYPE values leave the icon sprite as it is.
					switch(TYPE) {
						case "item":
							m_icon.sprite = Resources.Load<Sprite>("item/item_" + ID.ToString("00"));
							break;
						case "dress":
							m_icon.sprite = Resources.Load<Sprite>("dress/weapon_a" + ID.ToString("00"));
							break;
					}
					break;
				
				case "Name":
				UnityEngine.UI.Text text = child.GetComponent<UnityEngine.UI.Text>();
					// The master key is TYPE plus the unpadded ID, so "item" and 3 give "item3".
					text.text = MASTER.GET_DRESS_M(TYPE + ID).Name + "\n" + DETAIL;
					break;

				case "Price":
					UnityEngine.UI.Text price = child.GetComponent<UnityEngine.UI.Text>();
					price.text = MONEY + "point";
					break;
			}
		}

        m_parent = transform.parent.GetComponent<ShopList>();
    }

	void Update () {
	}

	public void eventBtn() {
		// With too few points no request is sent.
		if(SaveData.Player().Point >= MONEY) {
			Hashtable param = new Hashtable();
			param.Add("user_id",SaveData.Player().UserId);
            param.Add("point", string.Empty + MONEY);
			Connect("user/add_gamepoint",param);
		}
	}

	public void eventBattle() { 
		if(getDressCount() == 0) {
			setAlertDialog(MASTER.GET_TEXT_M("no_dress"));
		} else {
			if(SaveData.Player().checkEvent("mission_gate")) {
				// The mission_gate flag is one-time: it is cleared and saved before leaving.
				SaveData.Player().EventFlg.Remove("mission_gate");
				SaveData.Save();
			}

			GLOBAL.SelectStage=STAGE;
			LoadTransition.Load("scene_gate",0.5f,null,Color.white);
		}
	}

	public override void connectResult(string _text) {

		base.connectResult(_text);

        // m_parent is only set in Start, so Start must have run before this.
        m_parent.setVoice();
		SaveData.TempItem().Add(ID,"item",1);
		SaveData.Save();

		GameObject prefab_result = (GameObject)Resources.Load("prefab/gacha_result");
		GameObject ch_result = Instantiate(prefab_result);
		ch_result.SetActive(true);
		createItemDialog(ch_result,"item",ID,1);
		Header hd = getHeaderScript();
		if(hd) { hd.Refresh(); }
		
		Destroy(this.gameObject);
	}
	

}
