/*
 * Makes an opposing player whose hit points, freeze ratio and floating HP bar depend on whether
 * the level is PvP. The HP bar is a mesh that CalculateHitPoints creates and UpdateBuffChild
 * reshapes every update to show the current fill.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPlayer : BasicPlayer
{
	#region methods
	
	public EnemyPlayer(int sID, int rID, int[] cLevelList, int[] cIIDList, int[] cStarList, int exp, int[] eLevelList, int[] eIIDList, int[] eStarList, int mIID, int[] aLevelList, int[] aIIDList, int[] aStarList, int[,] cbList, int[,] stList, int[,] tgList, int cID, int aFIID, bool codeCheck, bool uc, int star) 
		: base(sID, rID, cLevelList, cIIDList, cStarList, exp, eLevelList, eIIDList, eStarList, mIID, aLevelList, aIIDList, aStarList, cbList, stList, tgList, cID, aFIID, codeCheck, uc, star)
	{
		// Marks the entity as an enemy and binds an EnemyPlayerController to this instance.
		_typeID = EntityData.ENEMY;
		_controller = new EnemyPlayerController(this);
	}
	
	override public float getRetreatFreezeTimeUpByEnv()
	{
		return PlayerData.GetLevelExpTempRatio(MonoBasicLevel.levelManager.IsPvPLevel(), true);
	}
	
	override protected void CalculateHitPoints()
	{
		float roleLevelHP = PlayerGeneralLogicV2.GetExpCapByLevel(_EXPLevel.value);
		float costumeHP = CostumeGeneralLogicV2.getPassiveHPV2(_costumeIIDList[0], _costumeLevelList[0]) * (1 + CostumeGeneralLogicV2.GetCostumeStarAddition(_costumeIIDList[0], _costumeStarList[0]));
		float roleHP = RoleGeneralLogic.getLifeByRID(_roleIID);
		
		// The PvP ratio applies only on PvP levels; everywhere else the total is left unscaled.
		float levelRatio = (MonoBasicLevel.levelManager.IsPvPLevel())? PlayerData.GetLevelHPRatio(true): 1.0f;
		
		// Example: level cap 100, costume passive 50 with 0.2 star addition giving 60, and role
		// life 40 make 200. With HP_RATIO 0.1 and a ratio of 1, that gives 220. Only the first
		// costume slot counts.
		HitPoints = new BoundedResource((roleLevelHP + costumeHP + roleHP) * (1 + HP_RATIO.value) * levelRatio, true);
		
		_HPBar = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.EnemyPlayerHpBarPath)) as GameObject;
		_HPBarInner = ((MeshFilter)_HPBar.transform.Find("PvPPlayerHPBar").GetComponent(typeof(MeshFilter))).mesh;
		// Stores the UV x range of the full bar, taken from vertices 0 and 1, so later fills can
		// interpolate within it.
		_HPBarInnerUVXMIN = _HPBarInner.uv[0].x;
		_HPBarInnerUVXMAX = _HPBarInner.uv[1].x;
		_HPBar.transform.position = GetTransform().position + new Vector3(0, 240, -0.5f);
	}
	
	override public void UpdatePlayer()
	{
		EnemyPlayerController playerController = _controller as EnemyPlayerController;
		if (playerController != null)
		{
			// Pauses the controller while the level is in its action state, before the base update
			// runs.
			if (MonoBasicLevel.levelManager.IsInActionState()) playerController.Pause();
		}
		
		base.UpdatePlayer();
	}
	
	override protected void UpdateBuffChild()
	{
		if (_HPBar != null)
		{
			Vector3[] vertices = _HPBarInner.vertices;
			// With fill fraction f from GetMaxRange and display height H, the right edge sits at
			// H/2 - f·H. That puts it at H/2 when f is 0 and at -H/2 when f is 1.
			vertices[1].x = -GetMaxRange() * BasicPlayer.DefaultDisplayHeight + BasicPlayer.DefaultDisplayHeight/2;
			// The small bar layout moves vertex 3 as its second right-edge vertex, while the other
			// layout moves vertex 2.
			if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall) vertices[3].x = -GetMaxRange() * BasicPlayer.DefaultDisplayHeight + BasicPlayer.DefaultDisplayHeight/2;
			else vertices[2].x = -GetMaxRange() * BasicPlayer.DefaultDisplayHeight + BasicPlayer.DefaultDisplayHeight/2;
			_HPBarInner.vertices = vertices;
			
			Vector2[] uv = _HPBarInner.uv;
			// Crops the texture in step with the mesh: f = 0.5 puts the UV x halfway between the
			// stored minimum and maximum.
			uv[1].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetMaxRange();
			if (GlobalVars.RemoteHpBarMode == GlobalVars.HpBarModeSmall) uv[3].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetMaxRange();
			else uv[2].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetMaxRange();
			_HPBarInner.uv = uv;
			
			// Copies the z scale into x, then places the bar 240 units above the player and 0.5
			// toward negative z.
			float count = _HPBar.transform.localScale.z;
			Vector3 ls = _HPBar.transform.localScale;
			ls.x = count;
			_HPBar.transform.localScale = ls;
			_HPBar.transform.position = GetTransform().position + new Vector3(0, 240, -0.5f);
		}
	}
	
	#endregion
}
