// Replacement for the missing parts of the AssetBundle manager script package (AssetBundleManager and
// AssetBundleLoadAssetOperationFull), written from what src/LoadAsset.cs and src/AssetBundles call:
// bundles are downloaded with WWW from BaseDownloadingURL + platform folder + bundle name, kept by name,
// and each asset load waits for its bundle. A failed download is logged and leaves that asset null.
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleManager : MonoBehaviour
	{
		public static string BaseDownloadingURL { get; set; } = "";
		public static AssetBundleManifest AssetBundleManifestObject { get; set; }
		public static Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW> ();
		static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle> ();
		static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string> ();
		static List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation> ();

		public static string GetPlatformName ()
		{
			// Every platform other than iPhone gets the Android folder here, whereas the script
			// package's manager names a folder for each platform it builds for.
			return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
		}

		public static void SetSourceAssetBundleURL (string absolutePath)
		{
			BaseDownloadingURL = absolutePath.EndsWith ("/") ? absolutePath : absolutePath + "/";
		}

		public static LoadedAssetBundle GetLoadedAssetBundle (string assetBundleName, out string error)
		{
			if (m_DownloadingErrors.TryGetValue (assetBundleName, out error))
				return null;
			LoadedAssetBundle bundle;
			m_LoadedAssetBundles.TryGetValue (assetBundleName, out bundle);
			return bundle;
		}

		/// <summary>Starts the manager and the download of the platform's manifest bundle.</summary>
		public static AssetBundleLoadManifestOperation Initialize ()
		{
			if (FindObjectOfType<AssetBundleManager> () == null) {
				var go = new GameObject ("AssetBundleManager", typeof(AssetBundleManager));
				DontDestroyOnLoad (go);
			}
			string manifest = GetPlatformName ();
			LoadAssetBundle (manifest);
			var operation = new AssetBundleLoadManifestOperation (manifest, "AssetBundleManifest", typeof(AssetBundleManifest));
			m_InProgressOperations.Add (operation);
			return operation;
		}

		/// <summary>
		/// Only the named bundle is fetched here, not the dependencies listed for it in the
		/// manifest, which the package's manager also loads.
		/// </summary>
		static void LoadAssetBundle (string assetBundleName)
		{
			if (m_LoadedAssetBundles.ContainsKey (assetBundleName) || m_DownloadingWWWs.ContainsKey (assetBundleName))
				return;
			m_DownloadingErrors.Remove (assetBundleName);
			m_DownloadingWWWs.Add (assetBundleName, new WWW (BaseDownloadingURL + GetPlatformName () + "/" + assetBundleName));
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync (string assetBundleName, string assetName, System.Type type)
		{
			LoadAssetBundle (assetBundleName);
			var operation = new AssetBundleLoadAssetOperationFull (assetBundleName, assetName, type);
			m_InProgressOperations.Add (operation);
			return operation;
		}

		void Update ()
		{
			var done = new List<string> ();
			foreach (var pair in m_DownloadingWWWs) {
				WWW download = pair.Value;
				if (!download.isDone)
					continue;
				if (download.error != null || download.assetBundle == null) {
					m_DownloadingErrors[pair.Key] = "Failed downloading bundle " + pair.Key + " from " + download.url + ": " + (download.error ?? "not a bundle");
					Debug.LogError (m_DownloadingErrors[pair.Key]);
				} else {
					m_LoadedAssetBundles[pair.Key] = new LoadedAssetBundle (download.assetBundle);
				}
				done.Add (pair.Key);
			}
			foreach (var key in done)
				m_DownloadingWWWs.Remove (key);
			for (int i = 0; i < m_InProgressOperations.Count;) {
				if (!m_InProgressOperations[i].Update ())
					m_InProgressOperations.RemoveAt (i);
				else
					i++;
			}
		}
	}

	public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
	{
		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected string m_DownloadingError;
		protected System.Type m_Type;
		protected AssetBundleRequest m_Request = null;

		public AssetBundleLoadAssetOperationFull (string bundleName, string assetName, System.Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
			m_Type = type;
		}

		public override T GetAsset<T> ()
		{
			return m_Request != null && m_Request.isDone ? m_Request.asset as T : null;
		}

		/// <summary>Asks the bundle for the asset once the bundle is in; true while it must wait.</summary>
		public override bool Update ()
		{
			if (m_Request != null)
				return false;
			LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle (m_AssetBundleName, out m_DownloadingError);
			if (bundle != null) {
				m_Request = bundle.m_AssetBundle.LoadAssetAsync (m_AssetName, m_Type);
				return false;
			}
			return m_DownloadingError == null;
		}

		public override bool IsDone ()
		{
			if (m_Request == null && m_DownloadingError != null) {
				Debug.LogError (m_DownloadingError);
				return true;
			}
			return m_Request != null && m_Request.isDone;
		}
	}
}
