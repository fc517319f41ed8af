/*
 * Sets up a fixed shop introduction in Start with no type switch. It uses the same inherited add
 * methods as TutorialEventShop and defines no Update of its own.
 */
using UnityEngine.UI;
using UnityEngine;

public class TutorialEventShop2 : EventScriptBase{
	public TutorialEventShop2(){
	
	}
	void Start () {
		addView ("Character", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView("Fade", false);
		
		addView ("Window", true);
		addView ("Character", true);
		addView("Icon", false);

		addShake ("Character");
		addMessage ("ちょっと待つニャ", "Oops!!");
		addTapWait ();
		addMessage ("ドラゴンを倒すとはエライ奴ニャ", "Not a de ... Dragon !!");
		addTapWait ();
		// These two messages have no tap wait between them.
		addMessage ("最近ロクな奴がおらんで商売上がったりニャ", "And what a bummer Naa ... well to ask");
		addMessage ("アンタ達なら良いモン買ってくれそうニャ、こんな辺鄙なところまで来た甲斐があったニャ", "And what a bummer Naa ... well to ask");
		addView("Icon", false);
		addTapWait ();
		addMessage ("商売繁盛ニャ！", "t has a need to defeat the monsters around in shed damage to Dragon");
		// Two tap waits close the sequence.
		addTapWait ();
		addTapWait ();
	}

}
