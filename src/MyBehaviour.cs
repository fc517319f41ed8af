/*
 * Shared base behaviour for the game's screens: it converts between logical and UI coordinates on
 * a 720×1280 layout, reads and writes alpha, scale and anchored position of UI objects, and builds
 * dialogs and icons from prefabs and sprites under Resources. Connect sends a form request with an
 * activity indicator and routes the reply text through SendMessage to connectResult. connectResult
 * either shows an error dialog or copies user, item and reward data from the JSON into SaveData
 * and saves it. Subclasses may override connectResult, and the other helpers are called directly
 * from screen scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MyBehaviour : MonoBehaviour {

	public const float SCREEN_W = 720f;	//画面サイズ論理サイズ
	public const float SCREEN_H = 1280f;
	public const float SCREEN_W_HALF = SCREEN_W / 2f;

	/// <summary>
	/// The epoch is built with hour 9 and Local kind, so FromUnixTime(0) returns 1970-01-01 09:00
	/// local time and every result is that instant plus the given seconds.
	/// </summary>
	public static readonly System.DateTime UnixEpoch = new System.DateTime (1970, 1, 1, 9, 0, 0, System.DateTimeKind.Local);

	public static System.DateTime FromUnixTime(long unixTime) 
	{
		return UnixEpoch.AddSeconds(unixTime);
	}
	//ネットワーク通信
	IEnumerator NetworkLoad()
	{
		
		// StartCoroutine runs this body right away up to the first yield, so the indicator is
		// already spinning when Connect continues. It stays on until a callback or the user_id
		// check stops it.
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator();
		
		yield return new WaitForSeconds(0.0f);
	}

	//System.out.prnlit　の代わり
	public void println(string _str){
		Debug.Log (_str);
	}

	//X座標論理座標を物理座標へ
	public float P2TX(float _x){

		// Shifts x by half the logical width: -360 becomes 0, 0 becomes 360 and 360 becomes 720.
		return _x + SCREEN_W_HALF;
	}
	//Y座標論理座標を物理座標へ
	public float P2TY(float _y){

		// Flips y and offsets it by 640: y = 0 gives 640, y = 640 gives 0 and y = -640 gives 1280.
		return SCREEN_H - (_y + 640f);
	}
	public void alpha(GameObject obj, float alpha){
		
		Image image = obj.GetComponent<Image>();
		// Color is a struct, so it is copied, changed and assigned back; setting image.color.a
		// directly would not compile.
		Color color = image.color;
		color.a = alpha;
		image.color = color;
	}
	public float alpha(GameObject obj){
		
		Image image = obj.GetComponent<Image>();
		return image.color.a;
	}
	public void scale(GameObject obj, Vector3 sc){
		Image image = obj.GetComponent<Image>();
		//スケール
		image.rectTransform.localScale = sc;
	}
	public void scale_rect(GameObject obj, float sc){
		
		RectTransform rect = obj.GetComponent<RectTransform>();
		Vector3 _scale = rect.localScale;
		
		_scale.x = sc;
		_scale.y = sc;
		_scale.z = sc;
		//スケール
		rect.localScale = _scale;
	}
	public void scale_rect(GameObject obj, float scx,float scy){
		
		RectTransform rect = obj.GetComponent<RectTransform>();
		// z takes the x factor, so a call with (2, 3) stores (2, 3, 2).
		Vector3 _scale = rect.localScale;
		
		_scale.x = scx;
		_scale.y = scy;
		_scale.z = scx;
		//スケール
		rect.localScale = _scale;

	}
	public void scale(GameObject obj, float sc){
		Image image = obj.GetComponent<Image>();
		Vector3 _scale = image.rectTransform.localScale;
		
		_scale.x = sc;
		_scale.y = sc;
		_scale.z = sc;
		
		//スケール
		image.rectTransform.localScale = _scale;
	}
	public Vector3 scale(GameObject obj){
		Image image = obj.GetComponent<Image>();
		return image.rectTransform.localScale;
	}
	public void position(GameObject obj, float x, float y){
		Image image = obj.GetComponent<Image>();
		
		// Objects without an Image are left unmoved; position_rect covers plain RectTransforms.
		if (image) {
			
			RectTransform rectTransform = image.rectTransform;
			Vector2 v = rectTransform.anchoredPosition;
			v.x = x;
			v.y = y;
			rectTransform.anchoredPosition = v;
		}
	}
	public void position_rect(GameObject obj, float x, float y){

		RectTransform rect = obj.GetComponent<RectTransform>();
		Vector2 pos = rect.anchoredPosition;
		pos.x = x;
		pos.y = y;
		rect.anchoredPosition = pos;

	}
	public Vector2 position_rect(GameObject obj){

		RectTransform rect = obj.GetComponent<RectTransform>();
		return rect.anchoredPosition;

	}
	public void positionRaw(GameObject obj, float x, float y){
		RawImage image = obj.GetComponent<RawImage>();
		
		if (image) {
			
			RectTransform rectTransform = image.rectTransform;
			Vector2 v = rectTransform.anchoredPosition;
			v.x = x;
			v.y = y;
			rectTransform.anchoredPosition = v;
		}
	}

	public Vector2 position(GameObject obj){
		Image image = obj.GetComponent<Image>();
		
		if (image) {

			RectTransform rectTransform = image.rectTransform;
			return rectTransform.anchoredPosition;
		}
		// Returns Vector2.zero when there is no Image, which cannot be told apart from a real
		// position at the origin.
		return Vector2.zero;
	}
	public void addItemView(JSONObject json){
		
		if (json.HasField ("AddItemView")) {
			//アイテムを追加したらダイアログを表示
			GameObject pre_dialog = (GameObject)Resources.Load("prefab/gacha_result");
			GameObject dialog = Instantiate(pre_dialog);
			// type, id and value come from the AddItemView object, and id and value are numeric
			// fields cast to int. The dialog then shows the item through createItemDialog.
			createItemDialog(dialog,json["AddItemView"]["type"].str,(int)json["AddItemView"]["id"].n,(int)json["AddItemView"]["value"].n);
			dialog.SetActive (true);			
		}
	}
	//アイテム情報をロード
	public void updateUserItem(JSONObject json){
		// The stored list is emptied first, so after this call it holds exactly the items in the
		// response, or none if UserItemList is missing.
		SaveData.Item ().ItemList.Clear ();
		//アイテムがあるとき
		if (json.HasField ("UserItemList")) {
			foreach (var obj in json["UserItemList"].list) {
				Debug.Log ("item登録:" + obj ["item_type"].str + ":" + obj ["item_id"].str);
				// The ids and values arrive as strings, and int.Parse throws on text that is not a
				// number.
				SaveData.Item ().Add (int.Parse (obj ["item_id"].str), obj ["item_type"].str, int.Parse (obj ["item_value"].str));
			}
		}
		// The equip list is refreshed only after the item list is rebuilt, and the data is saved
		// after both.
		SaveData.Equip ().refreshList();
		
		Debug.Log ("☆updateItem");
		SaveData.Save ();
	}

	/// <summary>
	/// Depth-first search below t that returns the first descendant whose name matches, checking
	/// each child before its subtree. t itself is never compared, and the result is null when
	/// nothing matches.
	/// </summary>
	protected Transform GetTransformFromName(Transform t,string name = ""){
		Transform nextObj = null;
		Transform searchObj = t;
		int loopCount = 0;
		
		if (searchObj.childCount > 0) {
			foreach(Transform _t in searchObj){
				if(_t.name == name){
					Debug.Log ("発見:"+_t.name);
					return _t;
				}else{
					nextObj = GetTransformFromName(_t,name);
					if(nextObj){
						return nextObj;
					}
				}
			}
			loopCount++;
		}
		return nextObj;
	}

	//ユーザーステータス情報をロード
	public void updateUser(JSONObject json){
		
		JSONObject user = json ["User"];
		if (!user.IsNull) {

			// user_name arrives as Base64 of UTF-8 bytes and is decoded before storing.
			byte[] bytes = System.Convert.FromBase64String (json ["User"] ["user_name"].str);
			string name = System.Text.Encoding.UTF8.GetString (bytes);
			SaveData.Player ().Name = name;
			SaveData.Player ().UserId = int.Parse (user ["user_id"].str);
			SaveData.Player ().Exp = int.Parse (user ["exp"].str);
			SaveData.Player ().Point = int.Parse (user ["game_point"].str);
			SaveData.Player ().Money = int.Parse (user ["game_money"].str);
			// Each optional field overwrites the saved value only when present, so missing fields
			// keep their old values.
			if (user.HasField ("tresure_unixtime")) {
					
					SaveData.Player ().TresureTime = int.Parse (user ["tresure_unixtime"].str); 
			}

			if(user.HasField("ax_power"))
			{
				SaveData.Player ().AxPower = int.Parse (user ["ax_power"].str); 
			}
			
			if(user.HasField("lance_power"))
			{
				SaveData.Player ().LancePower = int.Parse (user ["lance_power"].str); 
			}
			
			if(user.HasField("sword_power"))
			{
				SaveData.Player ().SwordPower = int.Parse (user ["sword_power"].str); 
			}

			// session is also skipped when it is present but JSON null.
			if (user.HasField ("session") && user["session"].IsNull == false) {
				SaveData.Player ().Session = int.Parse (user ["session"].str); 
			}
			
			Debug.Log ("updateUser:"+SaveData.Player ().Name + " :" + SaveData.Player ().Money + ":" + SaveData.Player ().Exp);
			SaveData.Save ();
		}
	}

	//HeaderスクリプトをRootObjから検索
	public Header getHeaderScript(){
		
		// Only the first direct child carrying a Header component under a root named "Header" is
		// returned, and null if none is found.
		foreach (GameObject rootObj in transform.FindRootObject()) {
			if(rootObj.name == "Header"){
				
				foreach(Transform child in rootObj.transform){
					Header header = child.GetComponent<Header>();
					if(header){
						return header;
					}
				}
			}
		}
		return null;
	}
	//プレイヤーオブジェクトをRootObjから検索
	public GameObject getPlayerObject(Transform _tra){
		
		foreach (GameObject rootObj in _tra.FindRootObject ()) {
			
			if(rootObj.name == "Icons"){

				//プレイヤーオブジェクトを検索
				foreach(Transform child in rootObj.transform){

					// Only direct children of the "Icons" root are checked for the Player tag.
					if (child.gameObject.tag == "Player") {
						return child.gameObject;
					}
				}
			}
		}
		
		return null;
	}
	//サーバー通信結果取得
	public virtual void connectResult(string _text){
		JSONObject json = new JSONObject (_text);
	
		if (json.HasField ("error_code")) {

			GameObject pre_dialog = (GameObject)Resources.Load("prefab/dialog1");
			GameObject dialog  = Instantiate(pre_dialog);
			Dialog1 d = dialog.GetComponent<Dialog1>();
			d.SetBackTitle(true);
			dialog.SetActive (true);
			
			// The message key is "error_text" followed by the numeric code, so code 3 looks up
			// "error_text3".
			dialog.SendMessage("setText",MASTER.GET_TEXT_M("error_text" + json["error_code"].n));
			//アカウント引き継ぎ処理(多分...)
			if(json["error_code"].n == 3){
				// Goes through every grandchild of the dialog and turns on any named "google".
				foreach(Transform _t in dialog.transform)
				{
					Debug.Log ("name:"+_t.name);
					//ボタンを取得
					foreach(Transform _tt in _t){
						
						Debug.Log ("cname:"+_tt.name);
						if(_tt.name == "google")
						{
							_tt.gameObject.SetActive(true);
						}
					}
				}		
			}
			// On error no data from the response is stored.
			return;
		} else {

			// The blocks run in this order, so user data is saved before the item list is rebuilt
			// and before the reward dialog opens.
			if (json.HasField ("User")) {
				updateUser(json);
			}
			if (json.HasField ("UserItemList")) {
				updateUserItem(json);
			}
			if (json.HasField ("AddItemView")) {
				addItemView(json);
			}
		}
		Debug.Log ("通信結果:" + _text);
	}
	//ネットワーク通信	//ハッシュテーブルの配列は_hogeに_hoge[0],_hoge[1].._hoge[n]という形式でつなげる
	//_url		 URL
	//ht		 送信パラメータハッシュテーブル
	public void Connect(string _url ,Hashtable ht, bool _backhome = false){

		// Connect itself is not a coroutine, so only the indicator start is handled by the
		// coroutine.
		StartCoroutine (NetworkLoad ());

		Network a_net = new Network (this, _url);
		
		if (a_net == null) {
			Debug.Log("まだ通信中");
			return;
		}
		
		foreach (string key in ht.Keys){
			
			// An ArrayList value is sent as repeated "key[]" fields: ids = [3, 5] adds ids[]=3 and
			// ids[]=5. An empty list sends nothing for that key.
			if(ht[key] is System.Collections.ArrayList){
				
				System.Collections.ArrayList ar = (System.Collections.ArrayList)ht[key];
				
				//配列の場合
				if(ar.Count > 0){
					foreach(var a_key in ar){
						a_net.AddData(key+"[]", string.Empty + a_key );
					}
				}
			}else{
				if(key == "user_id"){
					// user_id is parsed from its string form, so it must be numeric text or
					// int.Parse throws.
					int _id = int.Parse(ht[key].ToString());
					
					//ユーザーIDがマイナスなら接続できない。
					if(_id < 0){
						
						GameObject pre_dialog = (GameObject)Resources.Load("prefab/dialog1");
						GameObject dialog  = Instantiate(pre_dialog);
						dialog.SetActive (true);
						dialog.SendMessage("setText","ユーザー情報が不正です");
						Handheld.StopActivityIndicator();
						// Returns before Request, so no callbacks are attached and no request is
						// sent.
						return;
					}
					
				}
				a_net.AddData(key, string.Empty + ht[key] );
			}
		}
		//正常に通信が成功した場合
		a_net.OnDone = delegate(WWW www) {
			Handheld.StopActivityIndicator();
			// SendMessage calls connectResult on every component of this GameObject that has it,
			// which includes overrides in subclasses.
			gameObject.SendMessage ("connectResult",www.text);
		};
		
		a_net.Request();
		
		//失敗
		// エラーハンドリング
		a_net.OnFail = delegate(WWW www) {
			Handheld.StopActivityIndicator();
			Debug.Log(www.error);

			GameObject pre_dialog = (GameObject)Resources.Load("prefab/dialog1");
			GameObject dialog  = Instantiate(pre_dialog);
			// _backhome is passed to the dialog, which gets it through its IsBackHome message.
			dialog.SendMessage("IsBackHome",_backhome);
			dialog.SetActive (true);
			dialog.SendMessage("setText",www.error);
		};
		
		//タイムアウト時
		a_net.OnDisposed = delegate() {
			Handheld.StopActivityIndicator();
			Debug.Log("Timed out");

			GameObject pre_dialog = (GameObject)Resources.Load("prefab/dialog1");
			GameObject dialog  = Instantiate(pre_dialog);
			dialog.SendMessage("IsBackHome",_backhome);
			dialog.SetActive (true);
			dialog.SendMessage("setText","Timed Out");
		};
		
		//タイムアウトは10秒にしてみる
		a_net.Timeout = 10f;
	}
	//ドレスボタンを作ります
	//引数
	//prefab 			ドレスのプレハブ
	public GameObject createDressIcon(GameObject prefab , MissionDressData d){
		
		//サムネイルの取得
		GameObject dressPanelInstance = Instantiate(prefab);
		dressPanelInstance.SetActive (true);
		Image ico = dressPanelInstance.GetComponent<Image>();
		// Only type "dress" picks a sprite by id, which is formatted to two digits, so id 3 loads
		// "dress/weapon_a03". Every other type gets the same spirit sprite.
		if(d.type == "dress"){
			
			if(ico){
				ico.sprite = Resources.Load<Sprite>("dress/weapon_a" + d.id.ToString("00"));
			}
		}else{
			//精霊
			if(ico){
				ico.sprite = Resources.Load<Sprite>("item/weapon_seirei_00");
			}
		}
		//ボタンのスクリプト
		DressButton dressbutt = dressPanelInstance.GetComponent<DressButton>();
		// The prefab must carry a DressButton, which is given the dress stats and id.
		dressbutt.HP = d.hp;
		dressbutt.ATK = d.atk;
		dressbutt.ID = d.id;
		
		return dressPanelInstance;
	}
	//エラー用ダイアログ
	public void setAlertDialog(string _text){
		
		GameObject pre_dialog = (GameObject)Resources.Load("prefab/dialog1");
		GameObject dialog  = Instantiate(pre_dialog);
		dialog.SetActive (true);
		dialog.SendMessage("setText",_text);
	}
	//エラー用ダイアログ
	public void setErrorDialog(string _text){
		
		GameObject pre_dialog = (GameObject)Resources.Load("prefab/dialog1");
		GameObject dialog  = Instantiate(pre_dialog);
		Dialog1 d = dialog.GetComponent<Dialog1>();
		// Unlike setAlertDialog, this dialog is set to return to the title.
		d.SetBackTitle(true);
		dialog.SetActive (true);
		dialog.SendMessage("setText",_text);
	}
	//ドレス所持数
	public int getDressCount (){
		
		return SaveData.Equip ().EquipList.Count;
	}
	//SEを再生する
	public void playSe(){
		AudioSource audio = GetComponent<AudioSource>();
		if (audio) {
			
			//SEのボリューム調整
			audio.volume = SaveData.Player().SE;
			audio.Play();
		}
	}
	//見つけたアイテムのダイアログを作る
	public void setItemDialog(GameObject dialog,string _result){
		
		JSONObject json = new JSONObject (_result)["GachaResult"];
		int item_id = int.Parse (json["item_id"].str);
		string item_type = json["item_type"].str;
		// Gacha results always show a count of 1.
		createItemDialog (dialog, item_type,item_id,1);
	}
	public void createItemDialog(GameObject dialog, string type ,int id,int value = 1){

		// The master lookup key is the type joined with the id, so dress 7 becomes "dress7".
		string keyword = type + string.Empty + id;
		Debug.Log ("createItemDialog:" + keyword);
		foreach(Transform _t in dialog.transform)
		{
			if(_t.name == "Panel")
			{
				//ボタンを取得
				foreach(Transform _tt in _t){
					switch(_tt.name)
					{
					case "Name":
						UnityEngine.UI.Text nameText = _tt.GetComponent<UnityEngine.UI.Text>();
						nameText.text = MASTER.GET_DRESS_M(keyword).Name;
						break;
					case "Info":
						UnityEngine.UI.Text infoText = _tt.GetComponent<UnityEngine.UI.Text>();
						infoText.text = MASTER.GET_DRESS_M(keyword).Info;
						break;
					case "icon":
						UnityEngine.UI.Image icon = _tt.GetComponent<UnityEngine.UI.Image>();
						switch(type)
						{
						case "dress" :
							icon.sprite = Resources.Load<Sprite>("dress/weapon_a" + id.ToString ("00"));
							break;
						case "summon" :
							icon.sprite = Resources.Load<Sprite>("item/weapon_seirei_" + id.ToString ("00"));
							break;
						case "item" :
							// Item sprites are named through MASTER.ITEM using keys such as
							// "item4".
							icon.sprite = Resources.Load<Sprite>("item/" + MASTER.ITEM["item" + id.ToString()]);
							break;
						case "ticket":
							if(id == 2){
								icon.sprite = Resources.Load<Sprite>("item/scratch_on_stone_half");
							}else{
								icon.sprite = Resources.Load<Sprite>("login/scratch_on_stone");
							}
							break;
						case "gold":
							icon.sprite = Resources.Load<Sprite>("item/result_gold");
							break;
						case "power":
							// Here power ids 0, 1 and 2 pick axe, sword and lance, and any other
							// id leaves the icon unchanged.
							switch(id){
							case 0 :
								icon.sprite = Resources.Load<Sprite>("item/LV_AX"); 
								break;
							case 1 :
								icon.sprite = Resources.Load<Sprite>("item/LV_SWARD"); 
								break;
							case 2 :
								icon.sprite = Resources.Load<Sprite>("item/LV_RANCE"); 
								break;
							}
							break;
						}
						break;
					}
				}
			}
		}
	}
	//ログインボーナスアラート
	public void setGetDialog(GameObject dialog,JSONObject json){
		
		int item_id = int.Parse (json["item_id"].str);
		string item_type = json["item_type"].str;
		int value = 1;
		// value defaults to 1 when absent and is shown only when it is above 1.
		if(json.HasField("value"))
			value = (int)json["value"].n;
		
		foreach(Transform _t in dialog.transform)
		{
			if(_t.name == "Panel")
			{
				//ボタンを取得
				foreach(Transform _tt in _t){
					switch(_tt.name)
					{
					case "Name":
						UnityEngine.UI.Text nameText = _tt.GetComponent<UnityEngine.UI.Text>();
						Debug.Log ("keyword:"+json["item_type"].str + json["item_id"].str);
						nameText.text = MASTER.GET_DRESS_M(json["item_type"].str + json["item_id"].str).Name;
						if(value > 1){
							
							// Unity rich text: value 3 appends "×3" in red after the name.
							nameText.text += "<color=red>×" + value + "</color>";
						}
						break;
					case "Info":
						UnityEngine.UI.Text infoText = _tt.GetComponent<UnityEngine.UI.Text>();
						infoText.text = MASTER.GET_DRESS_M(json["item_type"].str + json["item_id"].str).Info;
						break;
					case "icon":
						UnityEngine.UI.Image icon = _tt.GetComponent<UnityEngine.UI.Image>();
						switch(item_type)
						{
						case "dress" :
							icon.sprite = Resources.Load<Sprite>("dress/weapon_a" + item_id.ToString ("00"));
							break;
						case "summon" :
							icon.sprite = Resources.Load<Sprite>("item/weapon_seirei_" + item_id.ToString ("00"));
							break;
						case "ticket":
							icon.sprite = Resources.Load<Sprite>("login/scratch_on_stone");
							break;
						case "power":
							// Here power id 1 is axe, 2 is sword and any other id is lance, which
							// differs from createItemDialog.
							if(item_id == 1){

								icon.sprite = Resources.Load<Sprite>("item/LV_AX"); 
							}else if(item_id == 2){

								icon.sprite = Resources.Load<Sprite>("item/LV_SWARD"); 
							}else{
								
								icon.sprite = Resources.Load<Sprite>("item/LV_RANCE"); 
							}
							break;
						}
						break;
					}
				}
			}
		}
	}
	//ログインボーナスアラート
	public void setLoginItemDialog(GameObject dialog,string _result){
		
		JSONObject json = new JSONObject (_result)["LoginBonusResult"];
		setGetDialog (dialog, json);
	}
	//アップデート方式(かなり怪しい)
	//バージョン番号を取得
	public string GetAppVersionName ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// The returned Java object is disposed once versionName has been read.
			AndroidJavaObject info = GetPackageInfo ();
			string versionName = info.Get<string> ("versionName");
			info.Dispose ();
			return versionName;
		}
		// Returned on any platform other than Android.
		return "18";
	}
	private AndroidJavaObject GetPackageInfo ()
	{
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject context = currentActivity.Call<UnityEngine.AndroidJavaObject>("getApplicationContext");
		AndroidJavaObject pm = context.Call<AndroidJavaObject>("getPackageManager");
		// Looks up PackageInfo for this app's own package name. Every intermediate Java object is
		// disposed, but info is returned open for the caller to dispose.
		AndroidJavaObject info = pm.Call<AndroidJavaObject>("getPackageInfo", context.Call<string>("getPackageName"), pm.GetStatic<int>("GET_ACTIVITIES"));
		pm.Dispose ();
		context.Dispose ();
		currentActivity.Dispose ();
		up.Dispose ();
		return info;
	}

	public int GetDressType(int _id)
	{
		// Maps dress ids to groups: 1–4 → 1, 5–7 → 2, 8, 9 and 11 → 3, 10 → 4, and any other id →
		// 1.
		int _type = 0;
		//武器
		switch (_id) {
		case 1:
		case 2:
		case 3:
		case 4:
			_type = 1;
			break;
		case 5:
		case 6:
		case 7:
			_type = 2;
			break;
		case 8:
		case 9:
		case 11:
			_type = 3;
			break;
		case 10:
			_type = 4;
			break;
		default :
			_type = 1;
			break;
		}

		return _type;
	}

	//キャラクター画像を取得
	public Sprite GetCharacterTexture(int _id)
	{
		foreach (GameObject rootObj in transform.FindRootObject()) {
			if(rootObj.name == "AssetCharacter"){
				LoadAsset la = rootObj.GetComponent<LoadAsset>();

				// Uses the first root named "AssetCharacter". _id indexes its loaded textures
				// directly, with no bounds check.
				Texture2D _tex = la.m_Texture[_id];
				// Each call creates a new Sprite covering the whole texture, with its pivot at the
				// bottom-left corner.
				return Sprite.Create(_tex,new Rect(0.0f,0.0f, _tex.width, _tex.height),Vector2.zero);
			}
		}

		// Used when no "AssetCharacter" root exists.
		Texture2D tex = Resources.Load<Texture2D>("shop/shop_chara00");
		return Sprite.Create(tex,new Rect(0.0f,0.0f, tex.width, tex.height),Vector2.zero);
	}
}
