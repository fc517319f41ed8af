/*
 * Runs a queue of event commands and builds that queue against the object's own child objects.
 * Scene scripts call the add methods up front and then step the queue each frame. Each pass
 * updates commands in order up to the first blocking one, then drops every finished command. check
 * reports an empty queue, which callers use to detect the end of a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EventScript : MyBehaviour
{
}

public class HMEventScript : EventScript
{
	ArrayList m_EventCommand;
	public HMEventScript (){
		m_EventCommand = new ArrayList ();
	}
	protected void addCommand(EventCommand c){
		m_EventCommand.Add (c);
	}
	
	public ArrayList EC(){
		if (m_EventCommand == null) {
			m_EventCommand = new ArrayList ();
		}
		return m_EventCommand;
	}

	public void FixedUpdate(){

		// A blocking command is itself updated before the loop stops. With View, View, Message and
		// TapWait queued, one pass applies both views and types one step of the message but leaves
		// the tap wait untouched. The two views are then removed.
		foreach (EventCommand e in m_EventCommand) {
			e.update();
			if(e.Block){
				break;
			}
		}

		// Removal runs backwards in its own loop, so the foreach above never sees the list change.
		for(int i=m_EventCommand.Count-1 ;i>=0;i--){
			EventCommand e = (EventCommand)m_EventCommand[i];
			if(e.End){
				m_EventCommand.Remove(e);
			}
		}
	}
	
	public bool check(){
		return m_EventCommand.Count == 0 ? true:false;
	}
	
	public void next(){
		m_EventCommand.RemoveAt(0);
	}
}

public class EventScriptBase : HMEventScript
{
	protected string Type{get;set;}

	/// <summary>
	/// Sets the sprites of the children named Character, Character2 and Character222 from
	/// GetCharacterTexture indexes 0, 1 and 2. Only the first checks for a missing Image.
	/// </summary>
	public void Awake(){
		foreach (Transform comp in gameObject.transform) {
			switch(comp.name){
			case "Character":
				Image img = comp.GetComponent<Image>();
				if(img){
					img.sprite =  GetCharacterTexture(0);
				}
				break;
			case "Character2":
				Image img2 = comp.GetComponent<Image>();
				img2.sprite = GetCharacterTexture(1);
				break;
			case "Character222":
				Image img3 = comp.GetComponent<Image>();
				img3.sprite = GetCharacterTexture(2);
				break;
			}
		}

	}
	public void setEventData(string type){
	}

	public void addCinemaMessage(string _mes){

		EventCommandCinemaMessage message = new EventCommandCinemaMessage ();
		// If several direct children match, the last one wins. If none matches, the command is
		// still queued with no target.
		foreach (Transform comp in gameObject.transform) {
			if(comp.name == "Cinema"){
				message.init(comp.gameObject,_mes);
			}
		}
		EC ().Add (message);
	}
	public void addView(string _name,bool _show){
		
		EventCommandView view = new EventCommandView ();
		foreach (Transform comp in gameObject.transform) {
			if(comp.name == _name){
				view.init(comp.gameObject,_show);
			}
		}
		EC ().Add (view);
	}
	
	public void addWait(int _wait){

		EventCommandWait w = new EventCommandWait ();
		w.init (_wait);
		EC ().Add (w);
	}
	
	public void addTapWait(){
		
		EventCommandTapWait w = new EventCommandTapWait ();
		w.init ();
		EC ().Add (w);
	}
	public void addMessage(string _mes,string _mes2 = ""){

		EventCommandMessage message = new EventCommandMessage ();
		foreach (Transform comp in gameObject.transform) {
			if(comp.name == "Window"){
				// LangType 0 selects the first text, and any other value selects the second.
				if(SaveData.Player().LangType == 0){
					message.init(comp.gameObject,_mes);
				}else{
					message.init(comp.gameObject,_mes2);
				}
			}
		}
		EC ().Add (message);
	}
	
	public void addVoice(string _path){
		EventCommandVoice voice = new EventCommandVoice ();
		voice.init (gameObject,(AudioClip)Resources.Load  (_path));
		EC ().Add (voice);
	}

	public void addShake(string _name){

		EventCommandShake shake = new EventCommandShake ();
		foreach (Transform comp in gameObject.transform) {
			if(comp.name == _name){
				shake.init(comp.gameObject,4);
			}
		}
		EC ().Add (shake);
	}
	
	public void addChgScene(string _scene_file){
		EventCommandScene scene = new EventCommandScene ();
		scene.init (_scene_file);
		EC ().Add (scene);
	}
	
	public void addPrefab(string _prefab){
		EventCommandPrefab pre = new EventCommandPrefab ();
		pre.init (_prefab);
		EC ().Add (pre);
	}

}
