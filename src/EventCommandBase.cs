/*
 * Defines the steps of a scripted scene. Each command is set up by its own init and then stepped
 * by update until it sets End. A runner steps the queued commands in order and stops after the
 * first one whose Block is true. Blocking commands therefore hold back everything behind them,
 * while views, voice, scene and prefab loads finish in one step.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class EventCommand{
	public bool End{get;set;}
	public bool Block{get;set;}
	public GameObject Current {get;set;}

	public void init(GameObject _obj = null){
		Current = _obj;
	}

	public abstract void update();
}

public class EventCommandEnd : EventCommand{


	public void init(){
		Block = true;
	}
	public override void update(){
		
	}
}
public class EventCommandWait: EventCommand{
	public int Wait {get;set;}

	public void init(int _wait){
		Wait = _wait;
		Block = true;
	}
	/// <summary>
	/// Counts down once per update: init(60) blocks for 60 updates, and a value of 0 or less ends
	/// on the first update.
	/// </summary>
	public override void update(){
		Wait--;
		if (Wait <= 0) {
			End = true;
		}
	}

		
}
public class EventCommandTapWait : EventCommand{

	
	
	public void init(){
		Block = true;
	}
	public override void update(){

	
		// On Android only the first touch counts, and only in the step it begins. Elsewhere the
		// left mouse button must go down in this frame, so a held button does not end the wait.
		if (Application.platform == RuntimePlatform.Android) {

			if (Input.touchCount > 0) {
				
				Touch touch = Input.GetTouch (0);				
				
				if (touch.phase == TouchPhase.Began) {
					End = true;

				} 
			}
		} else {
			if (Input.GetMouseButton (0)) {
				if (Input.GetMouseButtonDown (0)) {
					End = true;
				} 
			} 
		}
	}

}
public class EventCommandEventWait : EventCommand{
	
	
	
	public void init(){
		Block = true;
	}
	/// <summary>
	/// Nothing here sets End, so this command keeps blocking the queue until something else removes
	/// it.
	/// </summary>
	public override void update(){
		
		
	}
	
}
public class EventCommandMessage : EventCommand{
	
	public int MaxCount {get;set;}
	public int Count {get;set;}
	public Text m_text;
	public string m_mes;


	protected static int NEXT_FRAME = 2;


	/// <summary>
	/// The loop leaves Current on the last direct child of _obj, and that child's Text receives the
	/// message.
	/// </summary>
	public void init(GameObject _obj,string _str){
		foreach (Transform ob in _obj.transform) {
			Current = ob.gameObject;
		}
		m_text = Current.GetComponent<Text> ();
		m_mes = _str;
		Count = 0;
		End = false;
		m_text.text = string.Empty;
		// Each character takes two steps. For "abc", MaxCount is 6 and steps 1 to 6 show 0, 1, 1,
		// 2, 2 and 3 characters, with End set on step 6.
		MaxCount = _str.Length * NEXT_FRAME;
		Block = true;
		// Text containing '<' skips the reveal: it is shown whole and Count jumps to MaxCount, so
		// the next update ends the command through the else branch.
		string[] temp = _str.Split(new char [] {'<'});
		if (temp.Length > 1) {
						m_text.text = _str;	
						Count = MaxCount;
				}
	}

	public override void update(){
		Update ();
	}
	public void Update(){
		
		if(Count < MaxCount){ 
			Count++;
			if(Count == MaxCount){
				End = true;
			}
			int count = Count/NEXT_FRAME;
			if(count <= m_mes.Length){
				m_text.text = m_mes.Substring(0,count);
			}
		}else{
			// This branch runs when Count already equals MaxCount, as after the '<' shortcut or
			// with an empty string, where MaxCount is 0.
			if (!End && m_text != null) {
				m_text.text = m_mes;
				End = true;
			}
		}
	}
}

public class EventCommandShake : EventCommandMessage{
	

	Image m_current;
	
	Vector2 m_temp;
	
	public void init(GameObject _obj,int value = 4){
		Current = _obj;
		Count = 10;
		m_current = _obj.GetComponent<Image>();

		m_temp = new Vector2(m_current.rectTransform.anchoredPosition.x,m_current.rectTransform.anchoredPosition.y);
	}
	
	/// <summary>
	/// The inherited Update sees Count 10 against a MaxCount of 0 with m_text unset, so it changes
	/// nothing. The shake is 9 random offsets of -10 to 9 units, then the saved position is
	/// restored. Block is never set, so later commands run in the same steps.
	/// </summary>
	public override void update(){
		Update ();
		if (Count > 0) {
			Count--;
			if(Count == 0){
				
				m_current.rectTransform.anchoredPosition = new Vector2(m_temp.x,m_temp.y);
				End = true;
			}else{
				m_current.rectTransform.anchoredPosition = new Vector2(m_temp.x+Random.Range(-10,10),m_temp.y+Random.Range(-10,10));
			}
		}
	}
	
}
public class EventCommandCinemaMessage : EventCommandMessage{
	
	/// <summary>
	/// Targets _obj itself rather than a child and leaves Block false, so the text types out while
	/// the queue keeps running the commands behind it.
	/// </summary>
	public void init(GameObject _obj,string _str){
		Current = _obj;
		m_text = _obj.GetComponent<Text> ();
		m_text.text = _str;
		m_mes = _str;
		Count = 0;
		m_text.text = string.Empty;
		MaxCount = _str.Length * NEXT_FRAME;
	}
}
public class EventCommandView : EventCommand{
	
	
	public bool Show{get;set;}
	
	public void init(GameObject _obj,bool _show){
		
		
 
		Current = _obj;
		Show = _show;
	}
	
	/// <summary>
	/// Ends after one update whether or not a target was found, so an unknown child name simply
	/// drops the step.
	/// </summary>
	public override void update(){
		if (Current) {
			Current.SetActive (Show);	
		}
		End = true;
	}
	
}

public class EventCommandVoice : EventCommand{
	
	
	public AudioClip voice {get;set;}

	public GameObject parent {get;set;}

	public void init(GameObject _parent,AudioClip _voice){
		voice = _voice;
		parent = _parent;
	}
	
	public override void update(){

		// Volume comes from the saved VOICE setting. With no AudioSource on parent nothing plays,
		// but the command still ends.
		AudioSource audio = parent.GetComponent<AudioSource>();
		if (audio) {
			audio.clip = voice;
			audio.volume = SaveData.Player().VOICE;
			audio.Play();
		}
		End = true;
	}
	
}

public class EventCommandScene: EventCommand{
	
	
	public string Scenefile {get;set;}
	
	public void init(string _scene){
		Scenefile = _scene;
	}
	
	public override void update(){
		LoadTransition.Load (Scenefile,0.5f,null,Color.white,0);
		End = true;
	}
	
}
public class EventCommandPrefab: EventCommand{
	
	
	public string pre {get;set;}
	
	public void init(string _prefab){
		pre = _prefab;
	}
	
	public override void update(){
		GameObject obj = (GameObject)Resources.Load ("prefab/"+pre);
		GameObject go = GameObject.Instantiate (obj);
		go.SetActive (true);
		foreach (Transform comp in go.transform) {
			if(comp.name == "Button"){
				comp.gameObject.SetActive(false);
			}
		}
		End = true;
	}
	
}
