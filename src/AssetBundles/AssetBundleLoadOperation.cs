using UnityEngine;
using System.Collections;

namespace AssetBundles
{
	/// <summary>
	/// An asset load that a coroutine can yield: MoveNext returns true until IsDone, so the
	/// coroutine waits, and Current is always null.
	/// </summary>
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get
			{
				return null;
			}
		}

		public bool MoveNext ()
		{
			return !IsDone ();
		}

		public void Reset ()
		{
		}

		public abstract bool Update ();

		public abstract bool IsDone ();
	}


	public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T> () where T : UnityEngine.Object;
	}

	public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
	{
		Object m_SimulatedObject;

		public AssetBundleLoadAssetOperationSimulation (Object simulatedObject)
		{
			m_SimulatedObject = simulatedObject;
		}

		/// <summary>
		/// Nothing is left to load in simulation, so this reports that no more updates are needed
		/// and IsDone is true at once.
		/// </summary>
		public override bool Update ()
		{
			return false;
		}

		public override bool IsDone ()
		{
			return true;
		}

		public override T GetAsset<T> ()
		{
			return m_SimulatedObject as T;
		}
	}

	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{
		public AssetBundleLoadManifestOperation (string bundleName, string assetName, System.Type type)
			: base (bundleName, assetName, type)
		{
		}

		/// <summary>
		/// Returns true while the manifest request is still pending. Once it finishes, it publishes
		/// the manifest on AssetBundleManager and returns false to stop further updates.
		/// </summary>
		public override bool Update ()
		{
			base.Update ();

			if (m_Request != null && m_Request.isDone) {
				AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest> ();
				return false;
			} else {
				return true;
			}
		}
	}


	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle (AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			// The count starts at 1 for the loader that created the entry.
			m_ReferencedCount = 1;
		}
	}
}
