using System;
using UnityEngine;

/// <summary>
/// The second pistol (weapon id "pistol_2"). It fires like the pistol; PlayerWithPistol already
/// tells it apart by its weapon name, so every shot of it shakes the camera.
/// </summary>
[Serializable]
public class PlayerWithPistol_2 : PlayerWithPistol
{
	public PlayerWithPistol_2(Animation animation, Transform transform, BasicPlayer player, GameObject gunObject, int playerType, int weaponLevel, int weaponControlId, int weaponIndex, int[] attackTags, int[] ignoreTags)
		: base(animation, transform, player, gunObject, playerType, weaponLevel, weaponControlId, weaponIndex, attackTags, ignoreTags)
	{
	}
}
