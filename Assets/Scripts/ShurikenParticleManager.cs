/*
 * Owns the Shuriken particle pools for a level. Each view id has one template GameObject,
 * instantiated from an asset bundle the first time it is needed. Each particle id has one
 * repository built on its template. Spawn methods make sure both exist, take a free particle and
 * activate it, and return null when none is free. Particles come back through ReturnParticle, and
 * Reset asks every existing repository to update its particles. The constructor preloads the black
 * hole pool when the player's or the level's equipment carries that skill. Static helpers drive a
 * transform's ParticleSystem directly.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShurikenParticleManager
{
	/// <summary>
	/// Indexed by view id from 1 to ShurikenParticleData.fqx; slot 0 is never used, hence the extra
	/// element.
	/// </summary>
	private GameObject[] _particleView;

	/// <summary>
	/// Indexed by particle id from 1 to ShurikenParticleData.fqz, with slot 0 unused; a null slot
	/// means that pool has not been created yet.
	/// </summary>
	private ShurikenParticleRepository[] _repositories;

	public ShurikenParticleManager()
	{
		ShurikenParticleManager shurikenParticleManager = this;
		int i = default(int);
		int j = default(int);
		_particleView = new GameObject[ShurikenParticleData.fqx + 1];
		for (i = 1; i <= ShurikenParticleData.fqx; _particleView[i] = null, i++)
		{
		}
		_repositories = new ShurikenParticleRepository[ShurikenParticleData.fqz + 1];
		for (i = 1; i <= ShurikenParticleData.fqz; _repositories[i] = null, i++)
		{
		}
		List<int> weaponIds = new List<int>();
		List<int> costumeIds = new List<int>();
		List<int> possiveIds = new List<int>();
		List<string> skillNames = new List<string>();
		// Ids are gathered from both the player's and the level's equipment and normalized first;
		// each source adds a single costume id.
		weaponIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetWeaponLevels()));
		costumeIds.Add(EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetCostumeLevel()));
		possiveIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetPossiveLevels()));
		weaponIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetWeaponIds()));
		costumeIds.Add(EquipmentGeneralLogic.NormalizeRoleId(LevelGeneralLogicV2.GetCostumeId()));
		possiveIds.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetPossiveIds()));
		for (i = 0; i < weaponIds.Count; i++)
		{
			int weaponId = weaponIds[i];
			// Ids of zero or below, or past the end of the skill tables, are skipped, so such
			// slots add no skills.
			if (weaponId > 0 && weaponId < WeaponGeneralLogicV2.SkillCounts.length)
			{
				for (j = 0; j < WeaponGeneralLogicV2.SkillCounts[weaponId]; j++)
				{
					skillNames.Add(EquipmentGeneralLogicData.GetSkillName(WeaponGeneralLogicV2.SkillIds[weaponId][j]));
				}
			}
		}
		for (i = 0; i < costumeIds.Count; i++)
		{
			int costumeId = costumeIds[i];
			if (costumeId > 0 && costumeId < CostumeGeneralLogicV2.SkillCounts.length)
			{
				for (j = 0; j < CostumeGeneralLogicV2.SkillCounts[costumeId]; j++)
				{
					skillNames.Add(EquipmentGeneralLogicData.GetSkillName(CostumeGeneralLogicV2.SkillIds[costumeId][j]));
				}
			}
		}
		for (i = 0; i < possiveIds.Count; i++)
		{
			int possiveId = possiveIds[i];
			if (possiveId > 0 && possiveId < PossiveGeneralLogicV2.SkillCounts.length)
			{
				for (j = 0; j < PossiveGeneralLogicV2.SkillCounts[possiveId]; j++)
				{
					skillNames.Add(EquipmentGeneralLogicData.GetSkillName(PossiveGeneralLogicV2.SkillIds[possiveId][j]));
				}
			}
		}
		for (i = 0; i < skillNames.Count; i++)
		{
			string skillName = skillNames[i];
			// Several black_hole entries do no harm, because EnsureRepository creates the pool
			// only once.
			if (skillName == "black_hole")
			{
				shurikenParticleManager.EnsureRepository(ShurikenParticleData.fra);
			}
		}
	}

	public virtual void Reset()
	{
		ShurikenParticleManager shurikenParticleManager = this;
		shurikenParticleManager.UpdateRepositories();
	}

	public virtual void Dispose()
	{
		int i = default(int);
		for (i = 1; i <= ShurikenParticleData.fqz; i++)
		{
			// Only existing pools are destroyed. Afterwards the repository array is null, so the
			// manager cannot be used once Dispose has run.
			if (!RuntimeServices.EqualityOperator(_repositories[i], null))
			{
				_repositories[i].Destroy();
				_repositories[i] = null;
			}
		}
		_repositories = null;
		for (i = 1; i <= ShurikenParticleData.fqx; i++)
		{
			if (_particleView[i] != null)
			{
				UnityEngine.Object.Destroy(_particleView[i]);
			}
		}
	}

	public static void PlayParticles(Transform particleTransform)
	{
		particleTransform.particleSystem.Play();
	}

	public static void PlayIfStopped(Transform particleTransform)
	{
		if (!particleTransform.particleSystem.isPlaying)
		{
			particleTransform.particleSystem.Play();
		}
	}

	/// <summary>
	/// Pause, Stop and Clear below act only while the system is playing; a paused or stopped system
	/// is left as it is.
	/// </summary>
	public static void PauseParticles(Transform particleTransform)
	{
		if (particleTransform.particleSystem.isPlaying)
		{
			particleTransform.particleSystem.Pause();
		}
	}

	public static void StopParticles(Transform particleTransform)
	{
		if (particleTransform.particleSystem.isPlaying)
		{
			particleTransform.particleSystem.Stop();
		}
	}

	public static void ClearParticles(Transform particleTransform)
	{
		if (particleTransform.particleSystem.isPlaying)
		{
			particleTransform.particleSystem.Clear();
		}
	}

	public static void SetPlaybackSpeed(Transform particleTransform, float playbackSpeed)
	{
		// The true flag includes inactive children, so every nested system, including one on this
		// transform itself, gets the same speed.
		Component[] componentsInChildren = particleTransform.GetComponentsInChildren(typeof(ParticleSystem), true);
		for (int i = 0; i < Extensions.get_length(componentsInChildren); i++)
		{
			(componentsInChildren[i] as ParticleSystem).playbackSpeed = playbackSpeed;
		}
	}

	private void LoadParticleView(int particleID)
	{
		// Ids outside 1..fqx are ignored without error, and a template that is already loaded is
		// kept, so repeated calls cost nothing.
		if (1 <= particleID && particleID <= ShurikenParticleData.fqx)
		{
			if (_particleView[particleID] == null)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(ShurikenParticleData.fqy[particleID]) as GameObject);
				gameObject.particleSystem.Clear();
				gameObject.particleSystem.Stop();
				_particleView[particleID] = gameObject;
				int globalZ = GlobalVars.MinCameraHeight;
				Vector3 position;
				Vector3 vector = position = _particleView[particleID].transform.position;
				float num3 = position.z = globalZ;
				Vector3 vector3 = _particleView[particleID].transform.position = position;
			}
		}
	}

	private void EnsureRepository(int particleViewID)
	{
		// Particle ids map to view ids through fsc, so several pools can share one loaded
		// template. The view is loaded first because the repository is built with it.
		if (_particleView[ShurikenParticleData.fsc[particleViewID]] == null)
		{
			LoadParticleView(ShurikenParticleData.fsc[particleViewID]);
		}
		if (RuntimeServices.EqualityOperator(_repositories[particleViewID], null))
		{
			_repositories[particleViewID] = new ShurikenParticleRepository(particleViewID, _particleView[ShurikenParticleData.fsc[particleViewID]]);
		}
	}

	private void UpdateRepositories()
	{
		for (int i = 1; i <= ShurikenParticleData.fqz; i++)
		{
			if (!RuntimeServices.EqualityOperator(_repositories[i], null))
			{
				_repositories[i].UpdateParticles();
			}
		}
	}

	public virtual void ClearRepository(int particleViewID)
	{
		// The pool for this id must already exist, created by a spawn call or by the constructor;
		// a null slot fails here.
		_repositories[particleViewID].ReleaseAll();
	}

	public virtual void ReturnParticle(int particleViewID, BaseShurikenParticle mainParticle)
	{
		// Like ClearRepository, this needs the pool for this id to exist already.
		_repositories[particleViewID].ReleaseParticle(mainParticle);
	}

	public virtual BaseShurikenParticle SpawnParticle(int particleViewID, Vector3 startPosition)
	{
		ShurikenParticleManager shurikenParticleManager = this;
		shurikenParticleManager.EnsureRepository(particleViewID);
		// GetFreeParticle may give null when the pool has no free particle; that null goes back to
		// the caller unactivated.
		BaseShurikenParticle baseShurikenParticle = _repositories[particleViewID].GetFreeParticle();
		if (baseShurikenParticle != null)
		{
			baseShurikenParticle.Activate(startPosition);
		}
		return baseShurikenParticle;
	}

	public virtual BaseShurikenParticle SpawnEmittingParticle(int particleViewID, Vector3 startPosition, int emitCount)
	{
		ShurikenParticleManager shurikenParticleManager = this;
		shurikenParticleManager.EnsureRepository(particleViewID);
		BaseShurikenParticle baseShurikenParticle = _repositories[particleViewID].GetFreeParticle();
		if (baseShurikenParticle != null)
		{
			baseShurikenParticle.ActivateAndEmit(startPosition, emitCount);
		}
		return baseShurikenParticle;
	}

	public virtual BaseShurikenParticle SpawnBlackHole(Vector3 startPosition)
	{
		ShurikenParticleManager shurikenParticleManager = this;
		shurikenParticleManager.EnsureRepository(ShurikenParticleData.fra);
		BaseShurikenParticle baseShurikenParticle = _repositories[ShurikenParticleData.fra].GetFreeParticle();
		if (baseShurikenParticle != null)
		{
			baseShurikenParticle.Activate(startPosition);
		}
		return baseShurikenParticle;
	}

	public virtual void SpawnElevated(Vector3 startPosition)
	{
		// startPosition is a copy, so the caller's vector is unchanged; a position of (0, 10, 0)
		// spawns one emitted particle at (0, 80, 0).
		startPosition.y += 70f;
		BaseShurikenParticle baseShurikenParticle = SpawnEmittingParticle(ShurikenParticleData.frb, startPosition, 1);
	}

	public virtual void SpawnHighlighted(Vector3 startPosition)
	{
		startPosition.y += 20f;
		BaseShurikenParticle baseShurikenParticle = SpawnEmittingParticle(ShurikenParticleData.frn, startPosition, 1);
		// With no free particle there is nothing to tint.
		if (RuntimeServices.EqualityOperator(baseShurikenParticle, null))
		{
			return;
		}
		Component[] componentsInChildren = baseShurikenParticle.GetTransform().GetComponentsInChildren(typeof(ParticleSystem), true);
		for (int i = 0; i < Extensions.get_length(componentsInChildren); i++)
		{
			ParticleSystem particleSystem = componentsInChildren[i] as ParticleSystem;
			if ((bool)particleSystem)
			{
				// Every child system's material gets the same fixed emission color; components
				// that fail the cast check are skipped.
				particleSystem.renderer.material.SetColor("_Emission", new Color(0.9843137f, 0.5294118f, 0.23529412f, 1f));
			}
		}
	}
}
