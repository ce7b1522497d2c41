/*
 * Creates UI prefabs loaded from asset bundles under one shared UI camera object, creating a UI
 * root if none is tagged in the scene. The camera object is cached in a static field so the
 * visibility helpers can hide the whole UI while any of four dialog tags is present.
 */
using System;

[System.Serializable]
public class NGUIToolsEX
{
	[System.NonSerialized]
	private static UnityEngine.GameObject _uiCamera;

	public static UnityEngine.GameObject InstantiateUI(string name)
	{
		UnityEngine.GameObject gameObject = (object)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(name)) as UnityEngine.GameObject;
		// The camera is looked up by tag on every call. If none is found, a UI root prefab is
		// instantiated and its child named "Camera" is used.
		_uiCamera = UnityEngine.GameObject.FindWithTag("NGUICamera");
		if (_uiCamera == null)
		{
			UnityEngine.GameObject gameObject2 = (object)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Common/UI Root (2D)")) as UnityEngine.GameObject;
			_uiCamera = gameObject2.transform.Find("Camera").gameObject;
		}
		// After parenting, the scale and local position are reset so the prefab sits at the
		// camera's origin at unit scale.
		gameObject.transform.parent = _uiCamera.transform;
		gameObject.transform.localScale = UnityEngine.Vector3.one;
		gameObject.transform.localPosition = UnityEngine.Vector3.zero;
		return gameObject;
	}

	/// <summary>
	/// HideUIRoot and ShowUIRoot do nothing until InstantiateUI has filled the cache.
	/// </summary>
	public static void HideUIRoot()
	{
		if (_uiCamera != null)
		{
			_uiCamera.gameObject.SetActive(false);
		}
	}

	public static void ShowUIRoot()
	{
		if (_uiCamera != null)
		{
			_uiCamera.gameObject.SetActive(true);
		}
	}

	public static void UpdateUIVisibility()
	{
		// Any one of the four dialog tags hides the UI root; it is shown again only when none
		// remain.
		if (((UnityEngine.GameObject.FindWithTag("ConnectionDialog") != null) || (UnityEngine.GameObject.FindWithTag("ErrorDialog") != null) || (UnityEngine.GameObject.FindWithTag("ExceptionAlertDialog") != null) || (UnityEngine.GameObject.FindWithTag("QuitConfirmDialog") != null)))
		{
			NGUIToolsEX.HideUIRoot();
		}
		else
		{
			NGUIToolsEX.ShowUIRoot();
		}
	}
}
