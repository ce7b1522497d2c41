/*
 * A variant of the calling NPC that changes two steps: its glow uses remapped texture coordinates,
 * and each spawn tick calls units from both screen edges at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

/**
 * 灰烬之龙NPC
 */
[System.Serializable]
public class BanelingSplitCallerNpc : BanelingCallerNpc
{
	#region "Behaviors"
	/// <summary>
	/// The four UVs take the mesh's first four vertices to u 0 to 0.44140625 and v 0.203125 to 1,
	/// so the effect's mesh needs exactly four vertices.
	/// </summary>
	[System.NonSerialized]
	protected static Vector2[] UvCoordinates = {new Vector2(0, 0.203125f),
		new Vector2(0.44140625f, 1),
		new Vector2(0.44140625f, 0.203125f),
		new Vector2(0, 1)
	};
	
	public BanelingSplitCallerNpc (GameObject view, int id, int type, bool level, int rank, List<int> idsA, List<int> idsB, List<int> idsC, List<int> idsD, List<int> idsE, bool flagA, bool flagB, int index) : base (view, id, type, level, rank, idsA, idsB, idsC, idsD, idsE, flagA, flagB, index)
	{
	}
	
	
	protected override void EnsureLightEffect()
	{
		if(!_lightEffect)
		{
			Transform tmp = _npcTransform.Find("BodyRoot/UpBody/Head/Front_Hair/Front_Hair_J"); 
			if(tmp)
			{
				_lightEffect = Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/Particle/NPCLightEffect")) as GameObject;
				
				
				// MeshFilter.mesh gives this object its own mesh instance, so the UV change does
				// not affect other users of the asset.
				Mesh lightMesh = ((MeshFilter)_lightEffect.GetComponent(typeof(MeshFilter))).mesh;
				lightMesh.uv = UvCoordinates;
				
				_lightEffect.transform.parent = tmp;
				_lightEffect.transform.position = new Vector3(tmp.position.x + (IsPlayer() ?4.22f :-4.22f), tmp.position.y -52.75f, tmp.position.z -0.5f);
				_lightEffect.transform.localScale = Vector3.one;
				_lightEffect.renderer.material.SetColor("_Color", new Color(1, 1, 1, 0));
			}
			
			
			if(_lightFlasher == null && _lightEffect)
			{
				_lightFlasher = new Flasher(_lightEffect.renderer, new Color(1,1,1,1), FlashPattern[0], FlashPattern[1], FlashPattern[2], FlashPattern[3],Flasher.ColorFlag,new Color(1, 1, 1, 0));
			}
		}
		
		if(_lightFlasher != null)
			if(!_lightFlasher.IsFlashing())
				_lightFlasher.Start(9999);
		
		
		if(_lightFlasher != null)
		{
			_lightFlasher.Update();
		}
	}
	
	/**
	 * 两边召唤炎爆
	 */ 
	protected override void SpawnCallBanelings()
	{
		// Each tick spawns a pair of units, so a phase yields twice as many as the base version at
		// the same spacing.
		float minDepth = MonoBasicLevel.levelManager.GetLowerZ();
		float maxDepth = MonoBasicLevel.levelManager.GetUpperZ();
		float leftEdge = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x - GlobalVars.GetScreenWidthForAspect()/2;
		float rightEdge = MonoBasicLevel.levelManager.GetMainCamera().GetPosition().x + GlobalVars.GetScreenWidthForAspect()/2;
		
		_nextCallTimeLeft -= Time.deltaTime;
		
		if(_nextCallTimeLeft > 0)
			return;
		
		
		_nextCallTimeLeft = CALL_BANELING_FLIGHT_TIME / _callFlightNumber;
		// The right unit starts within 200 of the right edge heading -1, and the left unit mirrors
		// it heading 1. IsPlayer plays no part in the sides here.
		MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc330Flight((int)Random.Range(rightEdge-200, rightEdge), (int)Random.Range(minDepth, maxDepth), __nf9535535516e208e35e9c0e7(),  -1);
		MonoBasicLevel.levelManager.GetDynamicObjectManager().SpawnNpc330Flight((int)Random.Range(leftEdge, leftEdge+200), (int)Random.Range(minDepth, maxDepth), __nf9535535516e208e35e9c0e7(),  1);
		__n39cc92c170c478c2de707cba(ReturnStateId);
	}
	#endregion
}
