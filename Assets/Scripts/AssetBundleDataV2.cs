/*
 * Loads an asset from its mapped bundle only in offline mode, once the bundle table is initialized
 * and the loader is downloading or has downloaded. In every other case it uses Resources.Load.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class AssetBundleDataV2
{
	public AssetBundleDataV2 ()
	{
	}
	
	public static UnityEngine.Object LoadAsset(String path)
	{
		if(!GlobalVars.IsOfflineMode || !AssetBundleInfoV2.IsInitialized() || !MonoAssetBundleLoaderV2.GetInstance().IsDownloadingOrDownloaded())
		{
			//load asset directly
			SuperDebug.Log(3, "Loading asset " + path + " directly");
			return UnityEngine.Resources.Load(path);
		}
		else
		{
			//load asset from assetBundle
			var asbInfo = AssetBundleInfoV2.FindByResource(path);
			// A path that no bundle claims still falls back to Resources.
			if (asbInfo == null)
				return UnityEngine.Resources.Load(path);
			SuperDebug.Log(3, "Loading asset " + path + " from " + asbInfo.GetName());
			var assetBundle = MonoAssetBundleLoaderV2.GetInstance().LoadAssetBundleSync(asbInfo);
			// A bundle that fails to load returns null and does not fall back.
			if (assetBundle == null)
				return null;
			// The bundle is indexed by the full resource path. Bundles marked UnloadImmediately
			// are unloaded with false right after this call, so the returned asset stays usable.
			var asset = assetBundle.Load(path);
			
			//free the bundle
			if (asbInfo.GetProperty() == AssetBundleInfoV2.UnloadImmediately)
				asbInfo.Unload(false);
			
			return asset;
		}
	}
	
	public static void UnloadOnLoad()
	{
		SuperDebug.Log (3, "Start Unload AssetBundle On Load");
		if (GlobalVars.IsOfflineMode && AssetBundleInfoV2.IsInitialized())
		{
			// Only loaded bundles with DefaultProperty are released, so ReserveInMemory bundles
			// survive.
			AssetBundleInfoV2.UnloadDefaultBundles();
		}
	}
}
