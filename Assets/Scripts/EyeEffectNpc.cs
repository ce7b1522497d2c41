/*
 * Makes a JetAttackNPC whose movement and combat tuning come from static data tables, and which
 * animates its eyes by rewriting four UV coordinates of its skinned mesh. The animation hook calls
 * the base version and then UpdateEyeUv. InitEyeEffect has to run first, because UpdateEyeUv uses
 * _eyeEffectMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Combat;

[Serializable]	// 弹簧小偷；待开发货, NPC环境下需要注意
public class EyeEffectNpc : JetAttackNPC, IProjectileLauncher
{
	public EyeEffectNpc(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
		List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
		: base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
	{
	}

	#region NPC 300逻辑
	public override float GetMoveSpeed()
	{
		return PossiveGeneralLogicDataV2.PanelMarginTop;
	}
	
	public override float GetTurnSpeed()
	{
		return PossiveGeneralLogicDataV2.LabelOffset;
	}
	
	public override float GetAttackRange()
	{
		return PossiveGeneralLogicDataV2.ShakeDuration;
	}
	
	public override float GetRetreatDistance()
	{
		return PossiveGeneralLogicDataV2.HudMargin;
	}
	
	public override float GetChaseRange()
	{
		return PossiveGeneralLogicDataV2.TooltipPadding;
	}
	#endregion
	
	private UnityEngine.Mesh _eyeEffectMesh;
	private float _playedTime;		// 动画播放时间
	private int _currentAniID;			// 当前眼睛动画帧数
	
	protected override void __n7a53cc5deb60512f3dacacc7()
	{
		base.__n7a53cc5deb60512f3dacacc7();
		UpdateEyeUv();
	}
	
	virtual protected void InitEyeEffect()
	{
		// This takes sharedMesh, so UV edits reach every renderer that uses the same mesh asset.
		_eyeEffectMesh 	= (_npcTransform.Find("NPC_Skin").renderer as UnityEngine.SkinnedMeshRenderer).sharedMesh;
		_playedTime		= 0;
		_currentAniID	= 0;
	}

	virtual protected void UpdateEyeUv()
	{
		// Mesh.uv returns a copy, so the edited array has to be assigned back for the change to
		// show.
		Vector2[] eyeTextureMesh	= _eyeEffectMesh.uv;	
		int i;
		if(IsAnimationPaused())
		{
			// While animation is paused, the eye quad starting at DeathFrameCount * 4 shows a
			// fixed padding frame.
			for(i = 0; i < 4; i++)	eyeTextureMesh[NPC_310_Data.DeathFrameCount * 4 + i]		= NPC_310_Data.SpriteUvsPadding[i];
			_eyeEffectMesh.uv = eyeTextureMesh;
		}
		else 
		{
			_playedTime 	+= Time.deltaTime;
			if(_playedTime >= NPC_310_Data.HurtFrameStep)
			{
				// 跳帧
				_playedTime 	= 0;
				// Moves to the next four-UV frame and wraps at the end. For example, 16 entries
				// give 4 frames, and frame 3 steps to 0.
				_currentAniID 	= (_currentAniID + 1) % (NPC_310_Data.SpriteUvsDeath.Length / 4);
				for(i = 0; i < 4; i++)	eyeTextureMesh[NPC_310_Data.DeathFrameCount * 4 + i] = NPC_310_Data.SpriteUvsDeath[_currentAniID * 4 + i];
				_eyeEffectMesh.uv 	= eyeTextureMesh;
			}
		}
	}
	
	#region 个性数据
	virtual public float GetFireRate()
	{
		return NPC_310_Data.HalfWidth;
	}
	
	virtual public float GetProjectileSpeed()
	{
		return 0;
	}

	override public float GetPatrolSpeed()
	{
		return PossiveGeneralLogicDataV2.ExitDelay;
	}
	
	/// <summary>
	/// Launching is allowed whatever hpRatio is.
	/// </summary>
	virtual public Boolean CanLaunch(float hpRatio)
	{
		return true;
	}
	#endregion
}
