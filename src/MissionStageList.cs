/*
 * Builds four stage buttons from the saved mission list, each showing its number and how many of
 * its ten missions are cleared. Stages 2 to 4 unlock by how many of missions 10, 110 and 210 are
 * cleared, not which ones. Locked buttons are disabled and half transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStageList : MyBehaviour{
	// Use this for initialization
	void Start () {
		int[] all_clear = new int[10];
		int	max_stage = 1;
		
		foreach (MissionData _mission in SaveData.Mission().MissionList) {
			if(_mission.ClearFlg && _mission.Id < 1000){
				// Ids 1-100 count toward stage 1 and 101-200 toward stage 2, so ids under 1000 fit
				// the ten slots.
				all_clear[(_mission.Id - 1)  / 100]++;
				if(_mission.Id == 10){
					max_stage++;
				}
				if(_mission.Id == 110){
					max_stage++;
				}
				if(_mission.Id == 210){
					max_stage++;
				}
			}
		}
		setStage (1, all_clear[0]);
		println ("clear num:" + all_clear[0] + "[1]:" + all_clear[1] + " [2]" + all_clear[2]);
		if (max_stage >= 2)setStage (2, all_clear [1]);else setStage (2, 0, false);
		if (max_stage >= 3)setStage (3, all_clear [2]);else setStage (3, 0, false);
		if (max_stage >= 4)setStage (4, all_clear [3]);else setStage (4, 0, false);
		
	}

	GameObject setStage( int stage_no, int clear_num, bool _enable = true){
		GameObject item_pref = (GameObject)Resources.Load ("prefab/stage_list");
		GameObject _go = Instantiate (item_pref);
		_go.SetActive (true);
		_go.transform.SetParent (gameObject.transform);
		_go.SetActive (true);

		Button _btn = _go.GetComponent<Button>();
		_btn.enabled = _enable;
		if (!_enable) {
			Image _img = _go.GetComponent<Image>();
			Color _col = _img.color;
			_col.a = 0.5f;
			_img.color = _col;
		}
		StageIcon si = _go.GetComponent<StageIcon>();
		si.StageNo = stage_no;

		//text表示
		foreach(Transform _child in _go.transform){
			Text text = _child.GetComponent<Text>();
			if(_child.name == "stage_name"){
				text.text = "STAGE" + stage_no;
			}else if(_child.name == "stage_progress"){
				// Progress is the clear count over a fixed ten, for example 3/10.
				text.text = "" + clear_num + "/10";
			}
		}
		scale_rect (_go, 1);
		
		return _go;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
