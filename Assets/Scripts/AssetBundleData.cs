/*
 * Serves assets either through Resources.Load or from one bundle stored under the key "Data/all",
 * and GlobalVars.IsLoggingEnabled chooses between the two. The bundle dictionary is static and
 * shared: SetBundles must run before the bundle path is used, and UnloadAll empties it and sets it
 * to null, after which IsReady returns false.
 */
using System.Text.RegularExpressions;

using System;
using System.IO;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class AssetBundleData
{
	[NonSerialized]
	private static System.Collections.Generic.Dictionary<String, AssetBundle> all_assetbundle;
	
	public AssetBundleData ()
	{
	}
	
	public static void SetBundles(System.Collections.Generic.Dictionary<String, AssetBundle> dic)
	{
		all_assetbundle = dic;
	}
	
	/// <summary>
	/// The greedy regex keeps only the text after the last slash, so "ui/icons/star" loads "star".
	/// A path with no slash does not match, and the name becomes the empty string.
	/// </summary>
	public static object LoadAsset(String path)
	{
		if(!GlobalVars.IsLoggingEnabled)
		{
			return Resources.Load(path);
		}
		
		if(!all_assetbundle.ContainsKey("Data/all"))
		{
			throw new Exception("data not ready");
		}
		
		var regex = new Regex(".*/(.*)");
		var matchResult = regex.Match(path);
		var assetName = matchResult.Groups[1].Value;
		
		SuperDebug.Log(3, "assetName=" + assetName);
		
		return all_assetbundle["Data/all"].Load(assetName);
	}
	
	/// <summary>
	/// In Resources mode this checks the file on disk, so the caller passes the extension. In
	/// bundle mode, "ui/icons/star.png" becomes "star": the text between the last slash and the
	/// last dot.
	/// </summary>
	public static bool AssetExists(String fileName)
	{
		if(!GlobalVars.IsLoggingEnabled)
		{
			var fullPath = Application.dataPath + "/Resources/" + fileName;
			return System.IO.File.Exists(fullPath);
		}
		
		if(!all_assetbundle.ContainsKey("Data/all"))
		{
			throw new Exception("data not ready");
		}
		
		var regex = new Regex(".*/(.*)\\.");
		var matchResult = regex.Match(fileName);
		var assetName = matchResult.Groups[1].Value;
		return all_assetbundle["Data/all"].Contains(assetName);
	}
	
	public static void UnloadAll()
	{
		SuperDebug.Log(3, "Unloading asset bundles");
		
		foreach (AssetBundle bundle in all_assetbundle.Values)
		{
			if (bundle != null)
			{
				// Unload(true) also destroys the objects already loaded from each bundle.
				bundle.Unload(true);
			}
		}
		all_assetbundle.Clear();
		all_assetbundle = null;
	}
	
	public static bool IsReady()
	{
		var list_not_empty = (all_assetbundle != null);
		if (list_not_empty)
		{
			list_not_empty = all_assetbundle.Count > 0;
		}
		
		return list_not_empty;
	}
}
