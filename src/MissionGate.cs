using UnityEngine;

public class MissionGate : MonoBehaviour {

    public GameObject m_gate;
    // Use this for initialization
    void Start () {
        if(SaveData.Player().checkEvent("mission_gate") && SaveData.Equip().EquipList.Count > 0){//場所解放
            m_gate.SetActive(true);
        }else{
            m_gate.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
