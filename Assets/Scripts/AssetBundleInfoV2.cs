/*
 * Builds two static lookup tables from a JSON tree of bundles and answers which bundle serves a
 * resource path. Each JSON node is a bundle with optional "Resources" (paths, where a "-" prefix
 * marks an exclusion), "Property" and "Successors" (child bundles, which get this node as parent).
 * AssetSearchTable maps each path or path prefix to its bundle, and AssetBundleTable maps each
 * bundle name to its record. Each record also holds its loaded AssetBundle until Unload clears it.
 * Initialize must run before FindByResource or the unload methods, because those methods use the
 * tables without null checks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


[Serializable]
public class AssetBundleInfoV2
{
	/// <summary>
	/// Set by the JSON key and used in log messages.
	/// </summary>
	private String _asb_name;
	/// <summary>
	/// Holds one of DefaultProperty, ReserveInMemory or UnloadImmediately.
	/// </summary>
	private int _asb_property;
	private AssetBundleInfoV2 _asb_parent;
	
	private AssetBundle _assetBundle;
	/// <summary>
	/// Paths excluded with "-", which are checked only when a prefix entry matches.
	/// </summary>
	private List<String> _assetIgnoreList;
	
	
	
	/// <summary>
	/// These values decide whether a bundle is freed on load, kept in memory or freed after each
	/// asset load.
	/// </summary>
	[NonSerialized]
	public static int DefaultProperty = 0;
	[NonSerialized]
	public static int ReserveInMemory = 1;
	[NonSerialized]
	public static int UnloadImmediately = 2;
	[NonSerialized]
	private static System.Collections.Generic.Dictionary<String, AssetBundleInfoV2> AssetSearchTable;
	[NonSerialized]
	private static System.Collections.Generic.Dictionary<String, AssetBundleInfoV2> AssetBundleTable;
	
	
	
	public AssetBundleInfoV2(String name)
	{
		_asb_name = name;
		_asb_property = DefaultProperty;
		_asb_parent = null;
		_assetBundle = null;
		_assetIgnoreList = new List<String>();
	}
	
	public static bool IsInitialized()
	{
		// Only AssetSearchTable is tested, but Initialize creates both tables together.
		return !(AssetSearchTable == null);
	}
	
	public static void UnloadLoaded()
	{
		foreach (AssetBundleInfoV2 bundleInfo in AssetBundleTable.Values )
		{
			if (bundleInfo.IsLoaded())
			{
				bundleInfo.Unload(false);
			}
		}
	}
	
	public static void UnloadDefaultBundles ()
	{
		foreach (AssetBundleInfoV2 bundleInfo in AssetBundleTable.Values )
		{
			if (bundleInfo.IsLoaded())
			if (bundleInfo.GetProperty() == DefaultProperty)
			{
				bundleInfo.Unload(false);
			}
		}
	}
	
	/// <summary>
	/// An exact key wins first. Otherwise the path is cut back one segment at a time, so
	/// "ui/icons/star" tries "ui/icons" and then "ui". A prefix entry is skipped when its bundle
	/// lists the full path as excluded, and the search then goes on to shorter prefixes.
	/// </summary>
	public static AssetBundleInfoV2 FindByResource(String path)
	{
		if (AssetSearchTable.ContainsKey(path))
		{
			return AssetSearchTable[path];
		}
		var path1 = path;
		while (path1.LastIndexOf("/") >= 0)
		{
			path1 = path1.Substring(0, path1.LastIndexOf("/"));

			if(AssetSearchTable.ContainsKey(path1))
			{
				if (!AssetSearchTable[path1].InFilteredList(path))
				{
					return AssetSearchTable[path1];
				}
			}
		}
		return null;
	}
	
	public static void Initialize (TextAsset asb_json)
	{
		// Any bundles loaded under the old tables are unloaded before those tables are replaced,
		// so their references are not lost.
		if (IsInitialized())
			UnloadLoaded();
		AssetSearchTable = new Dictionary<String, AssetBundleInfoV2>();
		AssetBundleTable = new Dictionary<String, AssetBundleInfoV2>();
		
		var json_node = JSON.Parse(asb_json.text);
		foreach (String name in json_node.Keys)
		{
			ParseAsbInfo(name, json_node[name], null);
		}
		
	}
	
	private static void ParseAsbInfo(String name, JSONNode node, AssetBundleInfoV2 parent)
	{
		var assetbundle_data = new AssetBundleInfoV2(name);
		// A repeated bundle name or resource path overwrites the earlier entry, so the last one
		// parsed wins.
		AssetBundleTable[name] = assetbundle_data;
		if (parent != null)
			assetbundle_data.SetParent(parent);
		
		if (node.ContainsKey("Resources"))
		{
			var reslist = node["Resources"];
			for (var i = 0; i < reslist.Count; i++)
			{
				var resname = (String)reslist[i];
				// For "-ui/icons/star", "ui/icons/star" goes on this bundle's exclusion list and
				// is not added to the search table.
				if (resname.StartsWith("-"))
				{
					assetbundle_data.AddResToFilteredList(resname.Substring(1));
				}
				else
				{
					AssetSearchTable[resname] = assetbundle_data;
				}
			}
		}
		
		if (node.ContainsKey("Property"))
		{
			String property = (String)node["Property"];
			assetbundle_data.SetBundleProperty(StringTop(property));
		}
		
		if (node.ContainsKey("Successors"))
		{
			var nodeDic = node["Successors"];
			foreach (String name_t in nodeDic.Keys)
			{
				ParseAsbInfo(name_t, nodeDic[name_t], assetbundle_data);
			}
		}
	}
	
	/// <summary>
	/// "UnloadOnLoad" and any unrecognized string both map to DefaultProperty.
	/// </summary>
	private static int StringTop(String content)
	{
		var ret = 0;
		var fallback_path4 = content;
		if (fallback_path4 == "ReserveInMemory")
			ret = ReserveInMemory;
		else if (fallback_path4 == "UnloadImmediately")
			ret = UnloadImmediately;
		else if (fallback_path4 == "UnloadOnLoad")
			ret = DefaultProperty;
		else
			ret = DefaultProperty;
		return ret;
	}
	
	public virtual String GetName()
	{
		return _asb_name;
	}
	
	public virtual AssetBundle GetBundle()
	{
		return _assetBundle;
	}
	
	public virtual void SetBundle(AssetBundle i)
	{
		_assetBundle = i;
	}
	
	public virtual AssetBundleInfoV2 GetParent()
	{
		return _asb_parent;
	}
	
	private void SetParent(AssetBundleInfoV2 p)
	{
		_asb_parent = p;
	}
	
	public virtual int GetProperty()
	{
		return _asb_property;
	}
	
	private void SetBundleProperty(int p)
	{
		_asb_property = p;
	}
	
	private void AddResToFilteredList(String name)
	{
		_assetIgnoreList.Add(name);
	}
	
	private bool InFilteredList(String name)
	{
		return _assetIgnoreList.Contains(name);
	}
	
	public virtual bool IsLoaded()
	{
		return _assetBundle != null;
	}
	
	/// <summary>
	/// The reference is cleared after unloading, so a second call does nothing and IsLoaded becomes
	/// false.
	/// </summary>
	public virtual void Unload(bool property)
	{
		if (_assetBundle != null)
		{
			SuperDebug.Log(3, "Unload AssetBundle " + _asb_name);
			_assetBundle.Unload(property);
			_assetBundle = null;
		}
	}
}
