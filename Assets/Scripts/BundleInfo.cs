/*
 * Holds a bundle's name and version and asks Unity's cache whether that version of the bundle's
 * file path is cached. Debug builds use the ".enc.unity3d" suffix, so the bundle "ui" resolves to
 * BundlePath() + "/ui.enc.unity3d".
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public sealed class BundleInfo
{
	private String _name;
	
	private int _version;
	
	public BundleInfo(String name, int version)
	{
		_name = name;
		_version = version;
	}
	
	public bool IsCached()
	{
		return Caching.IsVersionCached(GetFilePath(), _version);
	}
	
	public String GetFilePath()
	{
		return MonoAssetBundleLoader.BundlePath() + "/" + _name + (GlobalVars.IsDebugBuild ? ".enc.unity3d" : ".unity3d");
	}
	
	public String BundleName()
	{
		return _name;
	}
	
	public int Version()
	{
		return _version;
	}
}
