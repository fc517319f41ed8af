/*
 * Keeps itself alive across scenes and sets up the asset bundle manager from a fixed base address.
 * It then starts twenty parallel loads of textures a_00 to a_19 from the character bundle, each
 * stored in m_Texture at its own index. Update averages the progress of the manager's active
 * downloads into a percentage on the m_loading text. Once none remain, it shows end and asks for
 * the title scene a single time, guarded by load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AssetBundles;

public class LoadAsset : MyBehaviour {
	public GameObject	m_loading;
	int count;
	bool load;
	public Texture2D[] m_Texture;
	bool loadingStart;
	public LoadAsset(){
	}
	// Use this for initialization
	void Awake(){
		DontDestroyOnLoad(this);
		load = false;
	}
	// Use this for initialization
	IEnumerator Start () {
		// Sized to match the twenty loads started in initImage; each coroutine writes only its own
		// index, so a load that finds no asset leaves null in that slot.
		m_Texture = new Texture2D[20];
		yield return StartCoroutine(initImage());
	}
	IEnumerator initImage() {
		// 初期化 (マニフェストの取得)
		AssetBundleManager.BaseDownloadingURL = "http://assets.example/gacha/";
		AssetBundleManager.SetSourceAssetBundleURL(AssetBundleManager.BaseDownloadingURL);

		var request = AssetBundleManager.Initialize();
		if (request == null){
			Debug.LogWarning ("AssetBundleManager initialize failed.");
			yield break;
		}else{
			yield return StartCoroutine(request);
		}
		for (int i = 0; i < 20; i++) {
			// D2 pads the index to two digits, so i=3 requests a_03.
			StartCoroutine(LoadImageFromAsset("character","a_"+i.ToString("D2"),i));
		}
		loadingStart = true;
	}
	IEnumerator LoadImageFromAsset(string assetBundleName, string assetName, int index) {
		var request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(Texture2D));
		if (request == null) {
			Debug.LogWarning ("There is no asset with name \"" + assetName + "\" in " + assetBundleName + ".");
			yield break;
		}
		yield return StartCoroutine(request);

		Texture2D texture = request.GetAsset<Texture2D>();
		m_Texture [index] = texture;
	}
	void Update () {
		if (m_loading==null || loadingStart==false){
			return;
		}
		if( loadingStart==true && AssetBundleManager.m_DownloadingWWWs.Values.Count>0 ){
			float total=0;
			foreach (WWW item in AssetBundleManager.m_DownloadingWWWs.Values) {
				total+=item.progress;
			}
			// Mean progress times 100 with three decimals; for example, two downloads at 0.5 and
			// 1.0 give 75.000.
			string progress=(total/AssetBundleManager.m_DownloadingWWWs.Values.Count*100).ToString("F3");
			Text text = m_loading.GetComponentInChildren<Text>();// GetComponentで対象のコンポーネントを取得し、UI.Textクラスを取得
			text.text=progress;
		}else{
			Text text = m_loading.GetComponentInChildren<Text>();// GetComponentで対象のコンポーネントを取得し、UI.Textクラスを取得
			text.text="end";
			if( load==false ){
				LoadTransition.Load("title", 0.5f, null, Color.white, 0);
				load = true;
			}
		}
		count++;
	}
	public void clearCache(){
		Caching.CleanCache();
	}
}
