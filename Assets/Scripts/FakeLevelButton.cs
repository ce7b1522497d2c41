/*
 * Places a copy of the map level button prefab at a given local position under a parent, shows the
 * icon for a level and hides its two extra framework layers. Icon sheet materials are loaded on
 * first use and cached in the static dictionary on LevelButtonV2. The icon mesh's UVs are then
 * recomputed from the chosen sheet's texture size.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;
using Int32 = System.Int32;

[Serializable]
public class FakeLevelButton
{
	protected GameObject _buttonView;

	public FakeLevelButton(Vector2 position, int level, Transform parent)
	{
		_buttonView = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/MapLevelButton") as GameObject) as GameObject;
		_buttonView.transform.parent = parent;
		Vector3 localPosition = _buttonView.transform.localPosition;
		localPosition.x = position.x;
		localPosition.y = position.y;
		// Depth is fixed at -1.5 whatever the prefab's own local z.
		localPosition.z = -1.5f;
		_buttonView.transform.localPosition = localPosition;
		// Each level uses every second icon: level 1 gives icon 0, and level 3 gives icon 4.
		SetLevelIcon((level - 1) * 2);
		((Component)_buttonView.transform.Find("MapFrameworks2")).transform.localScale = Vector3.zero;
		((Component)_buttonView.transform.Find("MapFrameworks3")).transform.localScale = Vector3.zero;
	}

	public virtual void SetLevelIcon(int iconIndex)
	{
		// Splits the global icon index into a sheet and a position within that sheet; with 16
		// icons per sheet, icon 20 is sheet 1, local index 4. A negative sheet index skips the
		// material swap and leaves iconIndex unchanged.
		int index = iconIndex / LevelButtonV2.MapIconsPerSheet;
		if (index >= 0)
		{
			if (!LevelButtonV2.MapIconMaterials.ContainsKey(index))
			{
				LevelButtonV2.MapIconMaterials.Add(index, AssetBundleDataV2.LoadAsset(RuntimeServices.op_Addition("MenusV2/Map/MapIcons/MapIcons", (object)index)) as Material);
			}
			((Renderer)((Component)_buttonView.transform.Find("MapIcons")).renderer).material = LevelButtonV2.MapIconMaterials[index];
			iconIndex -= index * LevelButtonV2.MapIconsPerSheet;
		}
		// The UVs are computed from the current material's texture pixel size, so the sheet
		// material has to be assigned before this point.
		Int32 width = ((Renderer)((Component)_buttonView.transform.Find("MapIcons")).renderer).material.mainTexture.width;
		Int32 height = ((Renderer)((Component)_buttonView.transform.Find("MapIcons")).renderer).material.mainTexture.height;
		((MeshFilter)((Component)_buttonView.transform.Find("MapIcons")).GetComponent(typeof(MeshFilter))).mesh.uv = MapGeneralLogicDataV2.GetIconUVs(iconIndex, width, height);
	}
}
