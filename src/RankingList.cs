/*
 * Start asks ranking/get for ranking type 0, and connectResult builds one row per entry from the
 * JSON reply. A null RankingList shows m_agreement instead. Each row gets a decoded name, a medal
 * icon for the first three, a country flag and the points. The subclasses only change the
 * requested type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class RankingList : MyBehaviour {

	public GameObject m_agreement;

	/// <summary>
	/// Writes _name into every Text under Title, and writes the points after a label into Comment.
	/// </summary>
	void refreshBtn(GameObject _obj, string _name, string _comment = "none"){
		foreach(Transform _child in _obj.transform){
			switch(_child.name){
			case "Title":
				foreach(Transform _t in _child.transform){
					
					Text _text = _t.gameObject.GetComponent<Text>();
					if(_text){
						_text.text = _name;
					}
				}
				break;
			case "Comment":
			{
				Text _text = _child.gameObject.GetComponent<Text>();
				if(_text){
					_text.text = "ポイント:" + _comment;
				}else{
					Debug.Log("comme222nt");
				}
				break;
			}
			}
		}
		
	}	

	public void connectResult( string _result ){
		base.connectResult (_result);
		JSONObject _json = new JSONObject(_result);
		int ranking_no = 0;
		if (_json ["RankingList"].IsNull) {
			m_agreement.SetActive(true);
			return;
		}
		m_agreement.SetActive (false);
		foreach( JSONObject _temp in _json["RankingList"].list){
			// Null entries are skipped without advancing ranking_no, so the medal icons follow the
			// rows actually shown.
			if(_temp.IsNull)continue;


			// user_name arrives Base64 encoded, and its bytes are read as UTF-8.
			byte[] bytes = Convert.FromBase64String(_temp["user_name"].str);
			string _str = System.Text.Encoding.UTF8.GetString(bytes);

			RankingData _data = new RankingData ();
			_data.id = ranking_no;
			_data.name = _str;

			GameObject _prefab = (GameObject)Resources.Load("prefab/btn_ranking");
			GameObject  _go = Instantiate(_prefab);
			_go.transform.SetParent (gameObject.transform);

			// ranking_no 0, 1 and 2 load bottun_Ranking_1, 2 and 3.
			if(ranking_no < 3){//1~3位はアイコンが違う
				foreach(Transform _child in _go.transform){
					if(_child.name == "Icon"){
						Image _image = _child.GetComponent<Image>();
						if(_image){
							_image.sprite = 
								(Sprite)Resources.Load("ranking/bottun_Ranking_" + (ranking_no + 1), typeof(Sprite));
						}
					}
				}
			}

			foreach(Transform _child in _go.transform){
				if(_child.name == "country"){
					Image _image = _child.GetComponent<Image>();
					if(_image){
						if(_temp["country"].str != string.Empty){
							_image.sprite = 
								(Sprite)Resources.Load("ranking/64/" + _temp["country"].str, typeof(Sprite));
						}else{
							_image.sprite = 
								(Sprite)Resources.Load("ranking/64/unknown", typeof(Sprite));
						}
					}
				}
			}
			RectTransform _rect = _go.GetComponent<RectTransform>();
			// SetParent keeps the world scale by default, so the local scale is reset to 1 here.
			_rect.localScale = Vector3.one;
			
			refreshBtn(_go, _data.name, _temp["point"].str);
			
			_go.SetActive( true );
			ranking_no++;

		}
    }

	// Use this for initialization
	void Start () {
		Hashtable _hash = new Hashtable();
		
		_hash.Add ("type", 0);
		
		Connect ("ranking/get", _hash, false);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
