/*
 * Plays the shop character's event. Awake sets shop sprites on the character children.
 * setEventData picks the event_shop, event_shop_end or common_shop_end sequence and records Type.
 * Update advances through FixedUpdate and destroys the object once EC().Count is zero; after
 * event_shop it also creates the shop prefab.
 */
using UnityEngine.UI;
using UnityEngine;

public class TutorialEventShop : EventScriptBase{
	
	public TutorialEventShop(){
		
	}
	public void Awake(){
		//キャラクターのイメージセット
		foreach (Transform _child in gameObject.transform){
			
			Image _img = null; 
			switch(_child.name){
			case "Character":
			{
				_img = _child.GetComponent<Image>();
				if(_img)
					_img.sprite = (Sprite)Resources.Load ("shop/shop_chara00", typeof(Sprite));
				break;
			}
			case "Character2":
			{
				_img = _child.GetComponent<Image>();
				_img.sprite = (Sprite)Resources.Load ("shop/shop_chara00", typeof(Sprite));
				break;
			}
			case "Character222":
			{
				_img = _child.GetComponent<Image>();
				_img.sprite = GetCharacterTexture(2);
				break;
			}
			}
			
			
		}
	}

	/// <summary>
	/// An unknown type adds nothing but is still stored in Type, which Update checks at the end.
	/// </summary>
	public void setEventData(string type){
		switch (type) {
			
		case "event_shop":
		{
			init_event_shop();
			break;
		}
		case "event_shop_end":
		{
			init_event_shop_end();
			break;
		}
		case "common_shop_end":
		{
			init_common_shop_end();
			break;
		}
		}
		Type = type;
	}
	void init_event_shop(){
		//背景追加
		
		addView ("Character", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView("Fade", false);
		
		// With Character hidden and the window shown, the three calls below play with no character
		// visible.
		addView ("Window", true);
		addView("Icon", false);
		
		
		// Rich-text size tags grow 30, 45 and 60 across the three calls.
		addMessage ("<size=30>お～い</size>", "<size=30>ho!!</size>");
		addTapWait ();
		addMessage ("<size=45>お～い</size>", "<size=45>ho!!</size>");
		addTapWait ();
		addMessage ("<size=60>お～い</size>", "<size=60>ho!!</size>");
		addTapWait ();
		// Character appears and shakes only after the third call.
		addView("Character2", false);
		addView("Character", true);
		addView("Icon", false);
		addShake ("Character");
		addMessage ("ちょっと待つニャ！！", "Hey wait Nyah! !");
		addTapWait ();
		addMessage ("ドラゴンを倒すとはエライ奴ニャ", "It great to and defeat the Dragon");
		addTapWait ();
		addMessage ("最近ロクな奴がおらんで商売上がったりニャ", "It's recession is just useless guy recently");
		addTapWait ();
		addMessage ("アンタ達なら良いモン買ってくれそうニャ、こんな辺鄙なところまで来た甲斐があったニャ", "It seems to me to buy it you guys if the good ones");
		addView("Icon", false);
		addTapWait ();
		addMessage ("商売繁盛ニャ！", "Prosperous business!!");
		addTapWait ();

	}
	
	void init_event_shop_end(){
		addView("Character2", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView("Fade", false);
		addView ("Window", true);
		addView ("Character", true);
		addView("Icon", false);
		// Unlike event_shop, both closing sequences play a voice clip before their messages.
		addVoice("sound/voice/nikita_voice/shop_finish");

		addMessage ("オイラは、常にいる訳じゃないから注意して欲しいニャ。", "I have done somewhere in most");
		addTapWait ();
		// Icon is shown just before the message that points at it.
		addView("Icon", true);
		addMessage ("このアイコンが目印にゃ", "Nya this icon mark");
		addTapWait ();
		addMessage ("良いモノいっぱい仕入れてくるから待ってて欲しいニャ！", "If you are waiting for since coming stocking good things full");
		addTapWait ();
	}
	void init_common_shop_end(){
		//背景追加
		
		addView ("Character2", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView("Fade", false);
		addView ("Window", true);
		addView ("Character", true);
		addView("Icon", false);
		addVoice("sound/voice/nikita_voice/shop_finish");
		addMessage ("またニャ～。縁があれば会えると思うニャ！", "See you. I think I meet if there is edge, Nya");
		addTapWait ();
		addMessage ("今度来る時まで、お金貯めといて欲しいニャ！", "Until when you come next time, I want you to keep in pooled money, Nya");
		addTapWait ();
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		FixedUpdate ();
		
		if( EC().Count == 0) {
			// Destroy takes effect at the end of the frame, so the shop prefab below is still
			// created.
			Destroy (gameObject);

			// Only the opening event_shop leads into the shop; the two closing types just end.
			if(Type == "event_shop"){
				//生成
				GameObject pre = (GameObject)Resources.Load ("prefab/shop");
				GameObject go = Instantiate(pre);
				go.SetActive(true);

			}
		}
	}
}
