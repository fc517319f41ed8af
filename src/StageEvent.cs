/*
 * Plays a scripted character encounter. Awake sets character sprites by child name. setEventData
 * calls the inherited add methods for the given type and records Type; only event_gate is handled
 * there. Update runs FixedUpdate and destroys the object once EC().Count reaches zero.
 */
using UnityEngine.UI;
using UnityEngine;

public class StageEvent : EventScriptBase{

	public StageEvent(){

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
				_img.sprite = (Sprite)Resources.Load ("event/gate/event_chara00", typeof(Sprite));
				break;
			}
			case "Character2":
			{
				_img = _child.GetComponent<Image>();
				_img.sprite = (Sprite)Resources.Load ("event/gate/event_chara00", typeof(Sprite));
				break;
			}
			case "Character222":
			{
				_img = _child.GetComponent<Image>();
				// Character222 gets its sprite from GetCharacterTexture(2) rather than a resource
				// path.
				_img.sprite = GetCharacterTexture(2);
				break;
			}
			}

			
		}
	}

	//NPCセリフ追加
	public void setEventData(string type){
		
		// Any other type adds nothing but is still stored in Type.
		switch (type) {

		case "event_gate":
		{
			init_event_gate();
			break;
		}
		}
		Type = type;
	}
	void init_event_gate(){
		
		Debug.Log ("init_event_gate");
		//背景追加
		addView ("Bg", true);
		// Along with Bg these set the starting visibility. Window is hidden here and shown again
		// below with Character, while Icon stays hidden.
		addView ("Window", false);
		addView ("Cinema", false);
		addView ("Fade", false);
		
		addView ("Window", true);
		addView ("Icon", false);
		addView ("Character", true);

		// Each message pairs a Japanese line with its English one and is followed by addTapWait;
		// the shake comes between the first two messages.
		addMessage ("～～♪", "～～♪");
		addTapWait ();
		addShake ("Character");
		addMessage ("ワッ！？　ナンダ？？", "Woh!...Who are you?");
		addTapWait ();
		addMessage ("メズラシイ　人間　カ", "It's unusual, are you human?"); 
		addTapWait ();
		addMessage ("オレ？　オレ「スペキーオ」\n", "Me? My name is Spekio\n"); 
		addTapWait ();
		addMessage ("オマエラ　ナカナカ　強ソウダナ", "You seem quite strong.");
		addTapWait ();
		addMessage ("オレニ　カテバ　特別ナ装備アゲルゾ", "When winning against me, special equipment is presented.");
		addTapWait ();
		addMessage ("ウデダメシ　スルカ？", "Do you fight against me?");
		addTapWait ();

	}
	
	/// <summary>
	/// Hides Character2, shows Window and Character, and plays a voice clip. Icon is revealed just
	/// before the message that refers to it.
	/// </summary>
	void init_event_gate_end(){
		//背景追加
		
		addView ("Character2", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView("Fade", false);
		
		addView ("Window", true);
		addView ("Character", true);
		addView("Icon", false);
		addVoice("sound/voice/nikita_voice/gate_finish");
		addMessage ("オイラは、常にいる訳じゃないから注意して欲しいニャ。", "I have done somewhere in most");
		addTapWait ();
		addView("Icon", true);
		addMessage ("このアイコンが目印にゃ", "Nya this icon mark");
		addTapWait ();
		addMessage ("良いモノいっぱい仕入れてくるから待ってて欲しいニャ！", "If you are waiting for since coming stocking good things full");
		addTapWait ();
	}

	/// <summary>
	/// A shorter closing with the same voice clip and two messages, with Icon kept hidden.
	/// </summary>
	void init_common_gate_end(){
		//背景追加
		
		addView ("Character2", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView("Fade", false);
		addView ("Window", true);
		addView ("Character", true);
		addView("Icon", false);
		addVoice("sound/voice/nikita_voice/gate_finish");
		addMessage ("またニャ～。縁があれば会えると思うニャ！", "See you. I think I meet if there is edge, Nya");
		addTapWait ();
		addMessage ("今度来る時まで、お金貯めといて欲しいニャ！", "Until when you come next time, I want you to keep in pooled money, Nya");
		addTapWait ();
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		// Runs the inherited FixedUpdate on every Update before checking for completion.
		FixedUpdate ();
		
		if( EC().Count == 0)Destroy (gameObject);
	}
}
