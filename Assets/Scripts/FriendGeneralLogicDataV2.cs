/*
 * Holds friend-screen constants and file paths, and maps a friend icon number to an atlas material
 * and mesh UVs. ApplyFriendIcon picks the atlas material and caches it in
 * FriendFrame.MaterialCache. It then rebases the icon number and calls GetFriendIconUvs with the
 * texture's size.
 */
using System;
using UnityEngine;

[Serializable]
public class FriendGeneralLogicDataV2
{
	public static string PicFileName ="lanraraPic.png";

	public static int FriendCountLimit =550;

	/// <summary>
	/// Strips the last six characters of Application.dataPath, which in the editor is the Assets
	/// folder name. This leaves the parent path with its trailing slash.
	/// </summary>
	public static string PicAssetPath =Application.dataPath.Substring (0, Application.dataPath.Length - 6) + PicFileName;

	public static string PicPersistentPath =Application.persistentDataPath + "/" + PicFileName;

	public static int FriendRows =6;

	public static int FriendColumns =6;

	public static int[] SpecialFriendIds =new int[] {
		149
	};

	public static int FriendSlotsPerPage =10;

	public static int FriendListTabCount =3;

	public static int FriendStateOnline =1;

	public static int FriendStateAway =2;

	public static int FriendStateBusy =3;

	public static int FriendStateOffline =4;

	public static bool IconsLoaded =false;
	
	private static int IconSize =96;

	/// <summary>
	/// Uses the same grid and corner order as the equipment icon UVs, but each cell is exactly
	/// IconSize texels with no inset. For example, width 960 gives 10 columns, and icon 11 starts
	/// at column 0, row 1.
	/// </summary>
	public static Vector2[] GetFriendIconUvs (int iconIndex, int width, int height)
	{
		Vector2[] uvs = new Vector2[4];
		if (iconIndex <= 0) {
			iconIndex = 1;
		}
		int columns = width / IconSize;
		int column = (iconIndex - 1) % columns;
		int row = (iconIndex - 1) / columns;
		float cellWidth = (float)IconSize / width;
		float cellHeight = (float)IconSize / height;
		uvs [0] = new Vector2 (column * cellWidth, 1f - (row + 1) * cellHeight);
		uvs [1] = new Vector2 ((column + 1) * cellWidth, 1f - row * cellHeight);
		uvs [2] = new Vector2 ((column + 1) * cellWidth, 1f - (row + 1) * cellHeight);
		uvs [3] = new Vector2 (column * cellWidth, 1f - row * cellHeight);
		return uvs;
	}

	public static void ApplyFriendIcon (Transform target, int iconIndex)
	{
		// Uses IconsPerSheet icons per friend atlas. Atlas 0 keeps whatever material the target
		// already has. Icons at or below 0 fall into atlas 0.
		int atlas = (iconIndex - 1) / CostumeGeneralLogicV2.IconsPerSheet;
		if (atlas > 0) {
			if (!(FriendFrame.MaterialCache.ContainsKey (atlas))) {
				// Each extra atlas is loaded by a name with its number appended, once per atlas.
				FriendFrame.MaterialCache.Add (atlas, AssetBundleDataV2.LoadAsset ("MenusV2/Friend/AllFriendIConsAdditional/AllFriendIcons" + atlas) as Material);
			}
			target.renderer.material = FriendFrame.MaterialCache [atlas];
			iconIndex -= atlas * CostumeGeneralLogicV2.IconsPerSheet;
		}
		int width = target.renderer.material.mainTexture.width;
		int height = target.renderer.material.mainTexture.height;
		((MeshFilter)target.GetComponent (typeof(MeshFilter))).mesh.uv = GetFriendIconUvs (iconIndex, width, height);
	}
}
