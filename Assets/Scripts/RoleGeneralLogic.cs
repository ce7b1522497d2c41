using System;
using UnityEngine;

/// <summary>
/// The playable roles of RoleGeneralLogicData and which of them the player owns: role one from the
/// start, the others as role items (meta ID 4000 plus the role kind).
/// </summary>
[Serializable]
public class RoleGeneralLogic
{
	public static void Init()
	{
		RoleGeneralLogicData.LoadRoles();
	}

	/// <summary>The role's own HP; a role item id counts as its role kind.</summary>
	public static float rfz(int roleIID) => RoleGeneralLogicData.RoleHealths[EquipmentGeneralLogic.NormalizeRoleId(roleIID)];

	public static float getLifeByRID(int roleIID) => rfz(roleIID);

	public static int GetRoleBasePowerByIID(int roleIID) => RoleGeneralLogicData.RoleAttacks[EquipmentGeneralLogic.NormalizeRoleId(roleIID)];

	public static bool HasRole(int roleKind)
	{
		return roleKind == RoleGeneralLogicData.RoleKindOne || EquipmentGeneralLogic.FindByEquipLevel(4000 + roleKind) != null;
	}

	public static bool IsRoleUnlocked(int roleKind) => HasRole(roleKind);
}
