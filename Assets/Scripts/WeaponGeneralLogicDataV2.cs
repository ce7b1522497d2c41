/*
 * Maps weapon id strings and trap item indexes to fixed tuning values: offsets, bounds, hit areas,
 * aim offsets, scales, cooldowns, shot and charge counts. Every weapon-id lookup accepts the same
 * eleven ids and throws MoleExceptions.INVALID_STATE_EXCEPTION for any other. A new weapon
 * therefore needs a case in each switch. Trap lookups turn an index into a name from
 * WeaponGeneralLogicV2.ItemNames and switch on its first four characters. The last three methods
 * read arrays from the current level's weapon static data.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponGeneralLogicDataV2 {

	[NonSerialized]
	public static int DefaultSlotCount = 3;
	
	/// <summary>
	/// The only lookup that returns a string. The ids rpg_1, near_1, near_2 and throw_1 get a name
	/// here but zero from every numeric lookup below.
	/// </summary>
	public static string GetWeaponName(string weaponId)
	{
		string name = string.Empty;
		switch (weaponId) 
		{
			case "pistol_1":
				name = "Pistol";
				break;
			case "pistol_2":
				name = "BigPistol";
				break;
			case "shotgun_1":
				name = "Shotgun";
				break;
			case "near_1":
				name = "Near";
				break;
			case "near_2":
				name = "ZigZaw";
				break;
			case "sniper_1":
				name = "Sniper";
				break;
			case "autogun_1":
				name = "Autogun";
				break;
			case "autogun_2":
				name = "BigAutogun";
				break;
			case "rpg_1":
				name = "RPG";
				break;
			case "throw_1":
				name = "Throw";
				break;
			case "spray_1":
				name = "Spray";
				break;
			default:
				throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return name;
	}
	
	/// <summary>
	/// The z component is 0 for every id.
	/// </summary>
	public static Vector3 GetWeaponOffset(string weaponId)
	{
		Vector3 result = new Vector3();
		switch (weaponId) {
		case "pistol_1":
			result = new Vector3 (50, 120, 0);
			break;
		case "shotgun_1":
			result = new Vector3 (20, 70, 0);
			break;
		case "autogun_1":
			result = new Vector3 (10, 90, 0);
			break;
		case "sniper_1":
			result = new Vector3 (5, 120, 0);
			break;
		case "pistol_2":
			result = new Vector3 (20, 120, 0);
			break;
		case "autogun_2":
			result = new Vector3 (10, 70, 0);
			break;
		case "rpg_1":
			result = new Vector3 (0, 0, 0);
			break;
		case "near_1":
		case "near_2":
		case "throw_1":
			result = new Vector3 (0, 0, 0);
			break;
		case "spray_1":
			result = new Vector3 (50, 120, 0);
			break;
		default:
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Every id except sniper_1 (200, 150) and the four zero ids shares (300, 400).
	/// </summary>
	public static Vector2 GetWeaponBounds(string weaponId)
	{
		Vector2 result = new Vector2();
		switch (weaponId) {
		case "pistol_1":
		case "shotgun_1":
		case "autogun_1":
			result = new Vector2 (300, 400);
			break;
		case "sniper_1":
			result = new Vector2 (200, 150);
			break;
		case "pistol_2":
		case "autogun_2":
			result = new Vector2 (300, 400);
			break;
		case "rpg_1":
		case "near_1":
		case "near_2":
		case "throw_1":
			result = new Vector2 (0, 0);
			break;
		case "spray_1":
			result = new Vector2 (300, 400);
			break;
		default:
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Values range from (500, 600) to the largest, sniper_1 at (900, 1000).
	/// </summary>
	public static Vector2 GetWeaponHitArea(string weaponId)
	{
		Vector2 result = new Vector2();
		switch (weaponId) {
		case "pistol_1":
			result = new Vector2 (500, 600);
			break;
		case "shotgun_1":
			result = new Vector2 (700, 800);
			break;
		case "autogun_1":
			result = new Vector2 (500, 600);
			break;
		case "sniper_1":
			result = new Vector2 (900, 1000);
			break;
		case "pistol_2":
			result = new Vector2 (800, 900);
			break;
		case "autogun_2":
			result = new Vector2 (500, 600);
			break;
		case "rpg_1":
		case "near_1":
		case "near_2":
		case "throw_1":
			result = new Vector2 (0, 0);
			break;
		case "spray_1":
			result = new Vector2 (500, 600);
			break;
		default:
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Pistol-type ids and spray_1 get a positive (30, 30) offset. Shotgun_1 and the autogun ids
	/// share (-5, -20) with sniper_1.
	/// </summary>
	public static Vector2 GetWeaponAimOffset(string weaponId)
	{
		Vector2 result = new Vector2();
		switch (weaponId) {
		case "pistol_1":
			result = new Vector2 (30, 30);
			break;
		case "shotgun_1":
		case "autogun_1":
		case "sniper_1":
			result = new Vector2 (-5, -20);
			break;
		case "pistol_2":
			result = new Vector2 (30, 30);
			break;
		case "autogun_2":
			result = new Vector2 (-5, -20);
			break;
		case "rpg_1":
		case "near_1":
		case "near_2":
		case "throw_1":
			result = new Vector2 (0, 0);
			break;
		case "spray_1":
			result = new Vector2 (30, 30);
			break;
		default:
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Only two results are possible: (1, 1) for the aimed weapons and (0, 0) for the four zero
	/// ids.
	/// </summary>
	public static Vector2 GetWeaponScale(string weaponId)
	{
		Vector2 result = new Vector2();
		switch (weaponId) {
		case "pistol_1":
		case "shotgun_1":
		case "autogun_1":
		case "sniper_1":
		case "pistol_2":
		case "autogun_2":
			result = new Vector2 (1, 1);
			break;
		case "rpg_1":
		case "near_1":
		case "near_2":
		case "throw_1":
			result = new Vector2 (0, 0);
			break;
		case "spray_1":
			result = new Vector2 (1, 1);
			break;
		default:
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Pistol_1, shotgun_1 and spray_1 share 360. Sniper_1 is the largest at 3000, about 8.3 times
	/// that.
	/// </summary>
	public static int GetWeaponCooldown(string weaponId)
	{
		int result = new int();
		switch (weaponId) {
		case "pistol_1":
		case "shotgun_1":
			result = 360;
			break;
		case "autogun_1":
			result = 720;
			break;
		case "sniper_1":
			result = 3000;
			break;
		case "pistol_2":
			result = 1200;
			break;
		case "autogun_2":
			result = 720;
			break;
		case "rpg_1":
		case "near_1":
		case "near_2":
		case "throw_1":
			result = 0;
			break;
		case "spray_1":
			result = 360;
			break;
		default:
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// The shot count runs from 3 to 5 for aimed weapons and is 0 for the four zero ids.
	/// </summary>
	public static int GetWeaponShotCount(string weaponId)
	{
		int result = new int();
		switch (weaponId)
		{
			case "pistol_1":
			case "shotgun_1":
				result = 3;
				break;
			case "autogun_1":
				result = 4;
				break;
			case "sniper_1":
				result = 5;
				break;
			case "pistol_2":
			case "autogun_2":
				result = 4;
				break;
			case "rpg_1":
			case "near_1":
			case "near_2":
			case "throw_1":
				result = 0;
				break;
			case "spray_1":
				result = 3;
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Substring(0, 4) throws ArgumentOutOfRangeException for names shorter than four characters,
	/// before the switch runs. An index outside ItemNames throws as well.
	/// </summary>
	public static Vector3 GetTrapOffset(int index)
	{
		Vector3 result = new Vector3();
		string prefix = WeaponGeneralLogicV2.ItemNames[index].Substring(0, 4);
		switch (prefix)
		{
			case "bomb":
				result = new Vector3(70, 140, -1);
				break;
			case "trap":
			case "indu":
			case "plac":
				result = new Vector3(50, 110, -1);
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Every bomb starts at (300, 400). The nested switch enlarges only the four listed names to
	/// (400, 450); other bombs keep the default.
	/// </summary>
	public static Vector2 GetTrapSize(int index)
	{
		Vector2 result = new Vector2();
		string prefix = WeaponGeneralLogicV2.ItemNames[index].Substring(0, 4);
		switch (prefix)
		{
			case "bomb":
				result = new Vector2(300, 400);
				switch (WeaponGeneralLogicV2.ItemNames[index])
				{
					case "bomb_dark_sanction1":
					case "bomb_dark_sanction2":
					case "bomb_iceberg1":
					case "bomb_iceberg2":
						result = new Vector2(400, 450);
						break;	
				}
				break;
			case "trap":
			case "indu":
			case "plac":
				result = new Vector2(250, 350);
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Those same four bombs drop to (200, 300), the limit every trap, indu and plac item uses.
	/// Other bombs keep (300, 400).
	/// </summary>
	public static Vector2 GetTrapSizeLimit(int index)
	{
		Vector2 result = new Vector2();
		string prefix = WeaponGeneralLogicV2.ItemNames[index].Substring(0, 4);
		switch (prefix)
		{
			case "bomb":
				result = new Vector2(300, 400);
				switch (WeaponGeneralLogicV2.ItemNames[index])
				{
					case "bomb_dark_sanction1":
					case "bomb_dark_sanction2":
					case "bomb_iceberg1":
					case "bomb_iceberg2":
						result = new Vector2(200, 300);
						break;
				}
				break;
			case "trap":
			case "indu":
			case "plac":
				result = new Vector2(200, 300);
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// Returns from inside the switch, so every accepted prefix gives (0, 0) and no return is
	/// needed after it.
	/// </summary>
	public static Vector2 GetTrapPivot(int index)
	{
		Vector2 result = new Vector2();
		string prefix = WeaponGeneralLogicV2.ItemNames[index].Substring(0, 4);
		switch (prefix)
		{
			case "bomb":
            case "trap":
            case "indu":
            case "plac":
				result = new Vector2(0, 0);
				return result;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	/// <summary>
	/// Only the bomb prefix has a non-zero value, 500.
	/// </summary>
	public static int GetTrapRespawnTime(int index)
	{
		int result = new int();
		string prefix = WeaponGeneralLogicV2.ItemNames[index].Substring(0, 4);
		switch (prefix)
		{
			case "bomb":
				result = 500;
				break;
			case "trap":
			case "indu":
			case "plac":
				result = 0;
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// For example, "bomb_heal_2" matches prefix "bomb" and gets 4, then the nested switch lowers
	/// it to 1. Any bomb not listed keeps 4; trap items get 3, and indu and plac items get 1.
	/// </summary>
	public static int GetTrapCharges(int index)
	{
		int result = new int();
		string prefix = WeaponGeneralLogicV2.ItemNames[index].Substring(0, 4);
		switch (prefix)
		{
			case "bomb":
				result = 4;
				switch (WeaponGeneralLogicV2.ItemNames[index])
				{
					case "bomb_heal_1":
					case "bomb_heal_2":
					case "bomb_heal_3":
					case "bomb_dark_sanction1":
					case "bomb_dark_sanction2":
					case "bomb_iceberg1":
					case "bomb_iceberg2":
						result = 1;
						break;
				}
				break;
			case "trap":
				result = 3;
				break;
			case "indu":
			case "plac":
				result = 1;
				break;
			default:
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return result;
	}
	
	/// <summary>
	/// These three read through MonoBasicLevel.levelManager, so they work only while a level
	/// manager is assigned. The index must be valid for each array.
	/// </summary>
	public static Vector2 GetShootPositionOffset(int index){return MonoBasicLevel.levelManager.GetWeaponStaticData().SHOOT_POSITION_OFFSET[index];}
	
	public static float GetCameraShakeTime(int index){return MonoBasicLevel.levelManager.GetWeaponStaticData().CAMERA_SHAKE_TIME[index];}
	
	public static float GetCameraShakeRange(int index){return MonoBasicLevel.levelManager.GetWeaponStaticData().CAMERA_SHAKE_RANGE[index];}

}
