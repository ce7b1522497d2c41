/*
 * Serializable data holder with no methods: five int, three float, one SafeFloat and five
 * SafeList<int> fields, all public, so a serializer or other code sets and reads them directly.
 */
using System;

[Serializable]
public class InsideWorldConfigDataBranch
{
	public int WORLD_LINE_ID;
	
	public int RESET_INFINITE_COST;
	
	public float WORLD_LINE_EXP_RATIO;
	
	public float WORLD_LINE_SOFT_COIN_RATIO;
	
	public float WORLD_LINE_INFINITE_RATIO_MULTIPLE;
	
	public int WORLD_LINE_INFINITE_COSTUME_LIMIT;
	
	public int WORLD_LINE_INFINITE_WEAPON_LIMIT;
	
	public int WORLD_LINE_INFINITE_SKILL_LIMIT;
	
	public SafeFloat WORLD_LINE_INFINITE_POINT_RATIO;
	
	public SafeList<int> INSIDE_INFINITE_MAP_ID;
	
	public SafeList<int> INSIDE_INFINITE_MODE;
	
	public SafeList<int> INSIDE_INFINITE_HADLEVEL_ADD;
	
	public SafeList<int> INSIDE_INFINITE_ENV;
	
	public SafeList<int> INSIDE_STAGE_UNLOCK_SNUM;
}
