/*
 * Switches the main menu between screens by activating the child whose name matches the state and
 * hiding all other children. It also updates the header plate and the mission widgets to suit the
 * screen. Awake applies any state requested through GLOBAL.MainState and then clears it, so the
 * request is used only once. The public change methods are one-line entry points into ChangeState.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScene : MyBehaviour {
	public STATE	m_state;
	public GameObject m_dressList;
	public GameObject m_footer;
	public GameObject m_state_plate;
	public GameObject m_mission_icons;
	public GameObject m_mission_chara;
	public GameObject m_mission_select;
	public MainScene(){
	}
	void Awake(){
		Application.targetFrameRate = 60;
		if (GLOBAL.MainState != STATE.NONE) {
			this.m_state = GLOBAL.MainState;
			GLOBAL.MainState = STATE.NONE;
		}
		this.ChangeState (this.m_state);
	}
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if (this.m_state_plate) {
		}
	}
	Transform getObject(string _name){
		foreach (Transform child in this.transform) {
			if (child.name == _name) {
				return child;
			}
		}
		return null;
	}
	/// <summary>
	/// Hides the dress list and destroys root objects that carry MissionSelectDress, so none
	/// survive a screen change; ChangeState turns the dress list back on for Equip.
	/// </summary>
	public void activeState(string _name){
		this.m_dressList.SetActive (false);
		foreach (GameObject _go in TransformExtension.FindRootObject(this.transform)) {
			MissionSelectDress _msd=_go.GetComponent<MissionSelectDress>();
			if(_msd){
				GameObject.Destroy(_go);
			}
		}
		foreach (Transform child in this.transform) {
			if (child.name == _name) {
				child.gameObject.SetActive (true);
				if (_name == "Equip") {
					foreach (Transform child2 in child) {
						if (child2.name == "plate") {
							// Passes 0 and 1000 to position for the Equip child named plate each
							// time Equip is opened.
							this.position (child2.gameObject, 0, 1000);
						}
					}
				} else if (_name == "Home") {
					foreach (Transform child2 in child) {
						if (child2.name == "Character") {
							CharacterTalkHome _talk = child2.GetComponent<CharacterTalkHome>();
							if(_talk){
								// Calls refreshInit on the home character each time Home is shown.
								_talk.refreshInit();
							}
						}
					}
				}
			} else {
				child.gameObject.SetActive (false);
			}
		}
	}
	public void changePlate(string _file){
		if (m_state_plate) {
			// off hides the plate; any other value loads the sprite ui_common/header_ plus that
			// value, for example quest gives ui_common/header_quest.
			if (_file == "off") {
				m_state_plate.SetActive (false);
				return;
			}
			m_state_plate.SetActive (true);
			Image img = m_state_plate.GetComponent<Image> ();
			try {
				img.sprite = Resources.Load<Sprite> ("ui_common/header_" + _file);
			} catch (System.Exception e) {
				Debug.Log ("ERROR" + e.Message);
			}
		}
	}

	public void checkMissionEvent(){
		if (SaveData.clearMission (10)) {
			this.exeMissionEvent ("event_shop");
		}
	}
	public void exeMissionEvent(string _key){
		// Returns early if an event_shop clone already exists at the root, so repeated visits to
		// the mission screen do not stack dialogs.
		foreach (GameObject _go in TransformExtension.FindRootObject(this.transform)) {
			if(_go.name=="event_shop(Clone)"){
				return;
			}
		}
		// The flag is added and saved whether or not the prefab yields a TutorialEventShop, so
		// this event is offered once per save.
		if (!SaveData.Player ().checkEvent (_key)){
			GameObject prefab = Resources.Load ("prefab/event/event_shop") as GameObject;
			SaveData.Player ().EventFlg.Add (_key);
			GameObject ins = GameObject.Instantiate (prefab);
			if (ins) {
				TutorialEventShop dialog = ins.transform.GetComponent<TutorialEventShop>();
				if (dialog != null) {
					dialog.setEventData (_key);
				}
			}
			SaveData.Save ();
		}
	}
	public void ChangeState(STATE _state){
		// Resets the footer and mission widgets first, so each case only turns on what its own
		// screen needs.
		this.m_footer.SetActive (true);
		this.m_mission_chara.SetActive (false);
		this.m_mission_icons.SetActive (false);
		this.m_mission_select.SetActive (false);
		// Compared before m_state is updated at the end, so the sound plays only on a real change;
		// the call from Awake compares the state with itself and stays silent.
		if (this.m_state != _state) {
			playSe ();
		}
		switch (_state) {
		case STATE.HOME:
			this.activeState ("Home");
			this.changePlate ("off");
			break;
		case STATE.MISSION:
			this.activeState ("Mission");
			this.changePlate ("quest");
			this.m_mission_chara.SetActive (true);
			this.m_mission_icons.SetActive (true);
			this.m_mission_select.SetActive (true);
			this.checkMissionEvent ();
			break;
		case STATE.GACHA:
			this.activeState ("Gacha");
			this.changePlate ("gacha");
			break;
		case STATE.EQUIP:
			this.activeState ("Equip");
			this.changePlate ("equip");
			this.m_dressList.SetActive (true);
			ItemList list = this.m_dressList.GetComponent<ItemList>();
			if (list) {
				list.SetActive2 (true);
			}
			break;
		case STATE.SHOP:
			this.activeState ("Shop");
			this.changePlate ("shop");
			break;
		case STATE.RANKING:
			this.activeState ("Ranking");
			this.changePlate ("ranking");
			break;
		case STATE.TRESURE:
			this.activeState ("Tresure");
			this.changePlate ("off");
			break;
		case STATE.TRANING:
			this.activeState ("Training");
			this.changePlate ("off");
			break;
		}
		this.m_state = _state;
	}
	public void changeHome(){
		this.ChangeState (STATE.HOME);
	}
	public void changeMission(){
		this.ChangeState (STATE.MISSION);
	}
	public void changeGacha(){
		this.ChangeState (STATE.GACHA);
	}
	public void changeShop(){
		this.ChangeState (STATE.SHOP);
	}
	public void changeRanking(){
		this.ChangeState (STATE.RANKING);
	}
	public void changeEquip(){
		this.ChangeState (STATE.EQUIP);
	}
	public void changeTresure(){
		this.ChangeState (STATE.TRESURE);
	}
	public void changeTraining(){
		this.ChangeState (STATE.TRANING);
	}

}
