/*
 * Init builds one set of skill names per role, indexed by role number. HasRoleSkill normalizes a
 * role id and looks the name up in that set, so Init must run first.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The skill names each role has (RoleGeneralLogicData.RoleSkillIds), for the role-bound
/// passives.
/// </summary>
[Serializable]
public class RoleSkillSetGeneralLogicV2
{
	[NonSerialized]
	private static HashSet<string>[] _skillSets;

	public static void Init()
	{
		// Slot 0 stays null, which HasRoleSkill skips by requiring a role above 0.
		_skillSets = new HashSet<string>[RoleGeneralLogicData.RoleCount + 1];
		for (int role = 1; role <= RoleGeneralLogicData.RoleCount; role++)
		{
			_skillSets[role] = new HashSet<string>(RoleGeneralLogicData.RoleSkillIds[role]);
		}
	}

	public static bool HasRoleSkill(int roleIID, string skillName)
	{
		int role = EquipmentGeneralLogic.NormalizeRoleId(roleIID);
		// A role outside 1 to RoleCount gives false instead of throwing.
		return role > 0 && role < _skillSets.Length && _skillSets[role].Contains(skillName);
	}
}
