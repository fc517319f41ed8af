/*
 * Stage-specific battle tutorial whose queue is filled only through setStageEvent, since Start
 * adds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEventBattleStage : TutorialEventBattle
{
	// Use this for initialization
	public void Start ()
	{

	}

	/// <summary>
	/// Only stage10 adds commands. For any other name the queue stays empty, so the inherited
	/// Update hides the object on its first frame.
	/// </summary>
	public void setStageEvent(string _stage_name){
		switch (_stage_name) {
		case "stage10":
			setStage10 ();
			break;
		}
	}

	void setStage10(){
		addView ("Character", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView ("Fade", false);
		
		addView ("Window", true);
		addView ("Character", true);
		addView ("Icon", false);
		
		addShake ("Character");
		addMessage ("うわ！","Oops!!");
		
		addTapWait ();
		
		
		addMessage ("ド・・・ドラゴンじゃない！？","Not a de ... Dragon !!");
		
		addTapWait ();
		
		
		addMessage ("まいったなぁ・・・\n"+"よ、良く聞いて","And what a bummer Naa ... well to ask");
		addView ("Icon", false);
		addTapWait ();
		
		addMessage ("ドラゴンにダメージを当てるには周りのモンスターを倒す必要があるの","t has a need to defeat the monsters around in shed damage to Dragon");
		
		addTapWait ();
		
		addMessage ("ドラゴンが新たなモンスターを呼ぶ場合があるから注意して！","Dragon be careful because there may be referred to as new monster!");
		
		addTapWait ();
		// Players above level 10 get one short line. Others get two lines with a tap wait after
		// each. The final tap wait follows either branch.
		if(SaveData.Player ().Level() > 10)
		{
		addMessage ("ボクたちのチカラなら倒せるはず！","Our forces defeat the Dragon");
		}else{
			addMessage ("ボクたちのチカラだと厳しいかもしれない・・・！","Our forces may not reach the Dragon");

			addTapWait ();
			addMessage ("勝てそうにないなら右上のボタンから「Retire」を選んで","Select 「Retire」 from the top right corner of the button If you do not win likely");
	
			addTapWait ();
		}
		addTapWait ();

	}
}
