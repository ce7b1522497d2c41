/*
 * Keeps pooled visual effects for a level: one template GameObject per view index and one
 * ParticleRepository per particle type. AddParticle creates both on demand, and the constructor
 * preloads them from the weapons, costume and passive skills of the player and the level. Each Add
 * method first makes sure its pool exists, then acquires a particle, shifts its z and activates
 * it; several also launch a random batch of shards or drops. Update must run every frame to tick
 * every pool and to hide the timed objects of the unpooled list. Some effects skip the pools and
 * are instantiated straight from asset bundles.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ParticleManager
{
	/// <summary>
	/// Template object for each view index, 1-based with slot 0 unused. Several particle types can
	/// map to one view through ParticleData.PARTICLE_CAST, so one template serves all of them.
	/// </summary>
	private GameObject[] _particleView;
	/// <summary>
	/// One pool per particle type, 1-based like _particleView. A null slot means the type has not
	/// been set up yet, and AddParticle fills it on demand.
	/// </summary>
	private ParticleRepository[] _repositories;
	/// <summary>
	/// Effect objects that no pool ticks, each with the frames it stays shown before it is hidden.
	/// </summary>
	private List<GameObject> _notUpdatedObjects = new List<GameObject>();
	/// <summary>
	/// Index-aligned with _notUpdatedObjects: every Add and RemoveAt touches both lists at the same
	/// index, so a change to one must be mirrored in the other.
	/// </summary>
	private List<int> _notUpdatedFramesLeft = new List<int>();

	/// <summary>
	/// Preloads the pools a level can need, so their templates exist before play; any type it
	/// misses is still created lazily by the Add methods.
	/// </summary>
	public ParticleManager()
	{
		int i;
		int j;

		// Arrays are one larger so the ParticleData constants can index them directly from 1 up to
		// the count; slot 0 is never used.
		_particleView = new GameObject[ParticleData.AMOUNT_PARTICLE_DATA + 1];
		for (i = 1; i <= ParticleData.AMOUNT_PARTICLE_DATA; i++) _particleView[i] = null;
		_repositories = new ParticleRepository[ParticleData.AMOUNT_PARTICLE_TYPE + 1];
		for (i = 1; i <= ParticleData.AMOUNT_PARTICLE_TYPE; i++) _repositories[i] = null;

		// Core effects are preloaded unconditionally. AddParticle ignores repeat calls, so adding
		// the same type again below does nothing.
		AddParticle(ParticleData.SHADOW);
		AddParticle(ParticleData.PLAYER_BORN);
		AddParticle(ParticleData.PLAYER_WOUND);
		AddParticle(ParticleData.PLAYER_WOUND_EXTRA);
		AddParticle(ParticleData.PLAYER_GROUND);
		AddParticle(ParticleData.PLAYER_SOLID);
		AddParticle(ParticleData.NPC_FX_BORN);
		AddParticle(ParticleData.CONTAINER_EXPLODE);
		AddParticle(ParticleData.PLAYER_WEAPON_EXPLODE);

		// Ids come from two sources, the player's equipment levels and the level's own equipment
		// ids, each normalised first. The lists may hold zeros or ids beyond the tables, and the
		// loops below skip those.
		List<int> weaponList = new List<int>();
		List<int> costumeList = new List<int>();
		List<int> skillList = new List<int>();
		List<string> equipProtoList = new List<string>();
		weaponList.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetWeaponLevels()));
		costumeList.Add(EquipmentGeneralLogic.NormalizeRoleId(PlayerGeneralLogicV2.GetCostumeLevel()));
		skillList.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(PlayerGeneralLogicV2.GetPossiveLevels()));
		weaponList.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetWeaponIds()));
		costumeList.Add(EquipmentGeneralLogic.NormalizeRoleId(LevelGeneralLogicV2.GetCostumeId()));
		skillList.AddRange(EquipmentGeneralLogic.NormalizeRoleIds(LevelGeneralLogicV2.GetPossiveIds()));

		// Collects the skill names of each valid weapon. An id must be positive and below
		// SkillCounts.Length, and SkillCounts[id] says how many entries of SkillIds[id] to read.
		// For example, id 3 with SkillCounts[3] equal to 2 adds the names of SkillIds[3][0] and
		// SkillIds[3][1].
		for (i = 0; i < weaponList.Count; i++)
		{
			if (weaponList[i] > 0)
			{
				if (weaponList[i] < WeaponGeneralLogicV2.SkillCounts.Length)
				{
					for (j = 0; j < WeaponGeneralLogicV2.SkillCounts[weaponList[i]]; j++)
					{
						equipProtoList.Add(EquipmentGeneralLogicData.GetSkillName(WeaponGeneralLogicV2.SkillIds[weaponList[i]][j]));
					}
				}
			}
		}
		// Same lookup against the costume tables; costumeList holds exactly two entries, one from
		// the player and one from the level.
		for (i = 0; i < costumeList.Count; i++)
		{
			if (costumeList[i] > 0)
			{
				if (costumeList[i] < CostumeGeneralLogicV2.SkillCounts.Length)
				{
					for (j = 0; j < CostumeGeneralLogicV2.SkillCounts[costumeList[i]]; j++)
					{
						equipProtoList.Add(EquipmentGeneralLogicData.GetSkillName(CostumeGeneralLogicV2.SkillIds[costumeList[i]][j]));
					}
				}
			}
		}
		// Same lookup against the passive skill tables, with both bounds checked in one condition.
		for (i = 0; i < skillList.Count; i++)
		{
			if (skillList[i] > 0 && skillList[i] < PossiveGeneralLogicV2.SkillCounts.Length)
			{
				for (j = 0; j < PossiveGeneralLogicV2.SkillCounts[skillList[i]]; j++)
				{
					equipProtoList.Add(EquipmentGeneralLogicData.GetSkillName(PossiveGeneralLogicV2.SkillIds[skillList[i]][j]));
				}
			}
		}

		// Maps each valid weapon to the pools its shots need. It checks the base type first and
		// then, independently, the attack method, so one weapon can add pools from both chains.
		// Names that match no branch add nothing.
		for (i = 0; i < weaponList.Count; i++)
		{
			if (weaponList[i] > 0 && weaponList[i] < WeaponGeneralLogicV2.weaponIdToBaseType.Length)
			{
				string unitwearWeapon = WeaponGeneralLogicV2.weaponIdToBaseType[weaponList[i]];
				if (unitwearWeapon == "rpg_1")
				{
					AddParticle(ParticleData.PLAYER_RPG_SMOKE);
					AddParticle(ParticleData.PLAYER_BOMB);
				}
				else if (unitwearWeapon == "throw_1")
				{
					AddParticle(ParticleData.PLAYER_BOMB);
				}
				else if (unitwearWeapon == "pistol_1" || unitwearWeapon == "pistol_2"
					|| unitwearWeapon == "shotgun_1" || unitwearWeapon == "autogun_1"
					|| unitwearWeapon == "autogun_2" || unitwearWeapon == "sniper_1")
				{
					AddParticle(ParticleData.PLAYER_WEAPON_HIT);
				}

				string attackMethod = WeaponGeneralLogicV2.attackMethod[weaponList[i]];
				if (attackMethod == "freeze_arrow_1")
				{
					AddParticle(ParticleData.PLAYER_ICE_ARROW_EXPLODE);
					AddParticle(ParticleData.PLAYER_ICE_ARROW_SHARD);
					AddParticle(ParticleData.PLAYER_FREEZE_SMOKE);
				}
				else if (attackMethod == "induce_1")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_01);
				}
				else if (attackMethod == "induce_2")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_02);
				}
				else if (attackMethod == "induce_3")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_03);
				}
				else if (attackMethod == "induce_4")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_04);
				}
				else if (attackMethod == "induce_5")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_05);
				}
				else if (attackMethod == "induce_6")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_06);
				}
				else if (attackMethod == "induce_summon_1")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_SUMMON_01);
				}
				else if (attackMethod == "induce_summon_2")
				{
					AddParticle(ParticleData.PLAYER_INDUCE_SUMMON_02);
				}
				else if (attackMethod == "elect_shot_1")
				{
					AddParticle(ParticleData.PLAYER_ELECT_SHOT);
				}
				else if (attackMethod == "bomb_heal_1" || attackMethod == "bomb_heal_2"
					|| attackMethod == "bomb_heal_3")
				{
					AddParticle(ParticleData.NPC_BOMB_EXPLODE);
				}
				else if (attackMethod == "bomb_tesla_1" || attackMethod == "bomb_tesla_2"
					|| attackMethod == "trap_tesla_1")
				{
					AddParticle(ParticleData.PLAYER_TESLA_BOMB);
				}
				else if (attackMethod == "place_rpg_battery_1" || attackMethod == "place_rpg_battery_2")
				{
					// Placed RPG batteries need the same smoke and blast pools as the rpg_1 base
					// type.
					AddParticle(ParticleData.PLAYER_RPG_SMOKE);
					AddParticle(ParticleData.PLAYER_BOMB);
				}
				else if (attackMethod == "place_autogun_battery_1" || attackMethod == "place_autogun_battery_2"
					|| attackMethod == "place_autogun_battery_3" || attackMethod == "place_autogun_battery_4"
					|| attackMethod == "place_autogun_battery_5" || attackMethod == "place_autogun_battery_6"
					|| attackMethod == "place_autogun_battery_7" || attackMethod == "place_autogun_battery_8"
					|| attackMethod == "place_autogun_battery_9" || attackMethod == "place_autogun_battery_10")
				{
					// Every listed autogun battery shares the bullet-hit pool of the gun base
					// types.
					AddParticle(ParticleData.PLAYER_WEAPON_HIT);
				}
				else if (attackMethod == "spray_1")
				{
					AddParticle(ParticleData.PLAYER_SMOKE_02);
				}
				else if (attackMethod == "spray_2")
				{
					AddParticle(ParticleData.PLAYER_SMOKE_03);
				}
				else if (attackMethod == "spray_3")
				{
					AddParticle(ParticleData.PLAYER_SMOKE_04);
				}
			}
		}

		// Turns the collected skill names into pools. A name reached through several equipment
		// pieces only repeats an AddParticle call, which then does nothing.
		for (i = 0; i < equipProtoList.Count; i++)
		{
			string skill = equipProtoList[i];
			if (skill == "freeze" || skill == "ice_shield")
			{
				AddParticle(ParticleData.PLAYER_ICE_ARROW_EXPLODE);
				AddParticle(ParticleData.PLAYER_ICE_ARROW_SHARD);
				AddParticle(ParticleData.PLAYER_FREEZE_SMOKE);
			}
			else if (skill == "immobilize")
			{
				AddParticle(ParticleData.PLAYER_IMMOBILIZE);
			}
			else if (skill == "summon" || skill == "induce_summon" || skill == "behit_summon")
			{
				AddParticle(ParticleData.PLAYER_SUMMON);
			}
			else if (skill == "instant_kill")
			{
				AddParticle(ParticleData.PLAYER_INSTANT_KILL);
			}
			else if (skill == "decapitate")
			{
				AddParticle(ParticleData.PLAYER_DECAPITATE);
			}
			else if (skill == "kill_explode")
			{
				// Kill explosions need the blast pool as well as their own effect.
				AddParticle(ParticleData.PLAYER_WEAPON_DIE_EXPLODE);
				AddParticle(ParticleData.PLAYER_BOMB);
			}
			else if (skill == "blind")
			{
				AddParticle(ParticleData.PLAYER_BLIND);
			}
		}
	}

	/// <summary>
	/// Instantiates the template for a view index once. An index outside 1 to AMOUNT_PARTICLE_DATA,
	/// or a slot already filled, is ignored, so repeat calls do nothing.
	/// </summary>
	private void AddParticleView(int idx)
	{
		if (1 <= idx && idx <= ParticleData.AMOUNT_PARTICLE_DATA)
		{
			if (_particleView[idx] == null)
			{
				// The asset path comes from PARTICLE_HIERARCHY at the same index; the loaded
				// prefab is cloned, and the clone becomes the template.
				GameObject _obj = Object.Instantiate(AssetBundleDataV2.LoadAsset(ParticleData.PARTICLE_HIERARCHY[idx]) as GameObject) as GameObject;
				_particleView[idx] = _obj;
				Vector3 _position = _particleView[idx].transform.position;
				// Only z changes, to GlobalVars.MinCameraHeight; x and y keep the prefab's values.
				_position.z = GlobalVars.MinCameraHeight;
				_particleView[idx].transform.position = _position;
			}
		}
	}

	/// <summary>
	/// Ensures both the shared view and the pool of a particle type exist. The view must come
	/// first, because the ParticleRepository constructor receives the view object at the type's
	/// cast index.
	/// </summary>
	private void AddParticle(int idx)
	{
		if (_particleView[ParticleData.PARTICLE_CAST[idx]] == null)
		{
			AddParticleView(ParticleData.PARTICLE_CAST[idx]);
			// Only the template at view index 1 has the material shader of its BornEffect/Ground
			// child replaced by the named shader, and only when that template is first created.
			if (ParticleData.PARTICLE_CAST[idx] == 1)
			{
				_particleView[1].transform.Find("BornEffect/Ground").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
			}
		}

		// A pool is created at most once per type; later calls leave the existing pool and its
		// particles untouched.
		if (_repositories[idx] == null)
		{
			_repositories[idx] = new ParticleRepository(idx, _particleView[ParticleData.PARTICLE_CAST[idx]]);
		}
	}

	/// <summary>
	/// Must run once per frame, or pooled particles stop updating and timed objects are never
	/// hidden.
	/// </summary>
	public virtual void Update()
	{
		_Update();
	}

	private void _Update()
	{
		// Pools are ticked in ascending type order before the timed list; types never set up are
		// skipped.
		for (int i = 1; i <= ParticleData.AMOUNT_PARTICLE_TYPE; i++)
		{
			if (_repositories[i] != null) _repositories[i].UpdateParticles();
		}
		UpdateNotUpdatedObjects();
	}

	/// <summary>
	/// Disposes every pool, sets the repository array itself to null and then destroys the
	/// templates. After this, any Add, Update, Remove or Release call would index a null array.
	/// </summary>
	public virtual void Dispose()
	{
		int i;
		for (i = 1; i <= ParticleData.AMOUNT_PARTICLE_TYPE; i++)
		{
			if (_repositories[i] != null)
			{
				_repositories[i].DisposeParticles();
				_repositories[i] = null;
			}
		}
		_repositories = null;

		for (i = 1; i <= ParticleData.AMOUNT_PARTICLE_DATA; i++)
		{
			if (_particleView[i] != null) Object.Destroy(_particleView[i]);
		}
	}

	/// <summary>
	/// Resets the whole pool of a type. The type must already have a pool, because the slot is used
	/// without a null check.
	/// </summary>
	public virtual void RemoveParticle(int idx)
	{
		_repositories[idx].Reset();
	}

	/// <summary>
	/// Hands one particle back to the pool of the given type; the type must already have a pool, as
	/// in RemoveParticle.
	/// </summary>
	public virtual void ReleaseParticle(int _idx, BaseParticle _particle)
	{
		_repositories[_idx].Release(_particle);
	}

	/// <summary>
	/// Default shadow: rate 1 and a parent view that is not turned.
	/// </summary>
	public virtual ShadowParticle AddShadow(Transform _parentView)
	{
		return AddShadow(_parentView, 1f, false);
	}

	public virtual ShadowParticle AddShadow(Transform _parentView, float _rate)
	{
		return AddShadow(_parentView, _rate, false);
	}

	public virtual ShadowParticle AddShadow(Transform _parentView, float _rate, bool _isTurnParentView)
	{
		// Re-ensures the shadow pool, so this works even when nothing was preloaded.
		AddParticle(ParticleData.SHADOW);

		BaseParticle p = _repositories[ParticleData.SHADOW].Acquire();
		// Returns the activated shadow for the caller to keep, or null when the pool gives no
		// particle.
		if (p != null)
		{
			ShadowParticle pp = p as ShadowParticle;
			pp.Activate(_parentView, _rate, _isTurnParentView);
			return pp;
		}

		return null;
	}

	public virtual void AddPlayerBorn(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_BORN);
		AddParticle(ParticleData.PLAYER_WOUND);

		// Wound drops are only spawned when the born particle was acquired.
		BaseParticle p = _repositories[ParticleData.PLAYER_BORN].Acquire();
		if (p != null)
		{
			(p as BasePreAnimatedParticle).Activate(position, isPlayerface);

			// Random.Range with float bounds can return either bound, and the cast truncates. With
			// a bound of 4 the count is 0 to 3, and 4 only on an exact hit of the maximum.
			int amount = (int)UnityEngine.Random.Range(0f, NPCData.HitboxScaleFactor);
			for (int k = 0; k < amount; k++)
			{
				p = _repositories[ParticleData.PLAYER_WOUND].Acquire();
				if (p != null)
				{
					(p as BaseLiquidParticle).Activate(position, isPlayerface, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_01);
				}
			}
		}
	}

	public virtual void AddPlayerDie(Vector3 position)
	{
		AddParticle(ParticleData.PLAYER_WOUND_EXTRA);
		AddParticle(ParticleData.PLAYER_WOUND);

		// Each wound drop gets its own random facing, true when Random.value is above 0.5, which
		// happens about half the time.
		BaseParticle p = _repositories[ParticleData.PLAYER_WOUND_EXTRA].Acquire();
		if (p != null)
		{
			bool isPlayerface = false;
			if (!(UnityEngine.Random.value <= 0.5f)) isPlayerface = true;
			(p as BasePreAnimatedParticle).Activate(position, isPlayerface);

			// Same truncated float range as in AddPlayerBorn, bounded by
			// PlayerData.HURT_AMOUNT_MAX.
			int amount = (int)UnityEngine.Random.Range(0f, PlayerData.HURT_AMOUNT_MAX);
			for (int i = 0; i < amount; i++)
			{
				p = _repositories[ParticleData.PLAYER_WOUND].Acquire();
				if (p != null)
				{
					isPlayerface = false;
					if (!(UnityEngine.Random.value <= 0.5f)) isPlayerface = true;
					(p as BaseLiquidParticle).Activate(position, isPlayerface, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_02);
				}
			}
		}
	}

	public virtual void AddHit(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_WOUND_EXTRA);
		AddParticle(ParticleData.PLAYER_WOUND);
		AddParticle(ParticleData.PLAYER_GROUND);
		AddParticle(ParticleData.PLAYER_SOLID);

		// A hit shows one wound burst and three random batches: liquid wound drops, ground drops
		// and solid pieces, all facing the same way as the hit. None of the batches appear if the
		// burst could not be acquired.
		BaseParticle p = _repositories[ParticleData.PLAYER_WOUND_EXTRA].Acquire();
		if (p != null)
		{
			(p as BasePreAnimatedParticle).Activate(position, isPlayerface);

			// Each count comes from Random.Range between two NPCData values, with the second as
			// the upper bound, truncated to int.
			int amount01 = (int)UnityEngine.Random.Range(NPCData.ReachDistanceB, NPCData.ReachDistanceA);
			int i;
			for (i = 0; i < amount01; i++)
			{
				p = _repositories[ParticleData.PLAYER_WOUND].Acquire();
				if (p != null)
				{
					(p as BaseLiquidParticle).Activate(position, isPlayerface, ParticleData.BLOOD_START_Y_03, ParticleData.BLOOD_END_Y_03);
				}
			}

			int amount02 = (int)UnityEngine.Random.Range(NPCData.ReachDistanceD, NPCData.ReachDistanceC);
			for (i = 0; i < amount02; i++)
			{
				p = _repositories[ParticleData.PLAYER_GROUND].Acquire();
				if (p != null)
				{
					(p as BaseLiquidParticle).Activate(position, isPlayerface, ParticleData.BLOOD_START_Y_03, ParticleData.BLOOD_END_Y_03);
				}
			}

			int amount03 = (int)UnityEngine.Random.Range(NPCData.ReachDistanceF, NPCData.ReachDistanceE);
			for (i = 0; i < amount03; i++)
			{
				// Solid pieces launch with the _02 start and end values, while both liquid batches
				// use the _03 pair.
				p = _repositories[ParticleData.PLAYER_SOLID].Acquire();
				if (p != null)
				{
					(p as BaseSolidParticle).Launch(position, isPlayerface, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_02);
				}
			}
		}
	}

	public virtual void AddBornEffect(Vector3 position, bool small)
	{
		AddParticle(ParticleData.NPC_FX_BORN);

		BaseParticle p = _repositories[ParticleData.NPC_FX_BORN].Acquire();
		if (p != null)
		{
			BornEffectParticle _p = p as BornEffectParticle;
			// The born effect sits one unit lower in z than the spawn point and always faces true.
			Vector3 _position = new Vector3(position.x, position.y, position.z - 1);
			_p.Activate(_position, true, small);
		}
	}

	public virtual void AddFreezeEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_ICE_ARROW_EXPLODE);
		AddParticle(ParticleData.PLAYER_ICE_ARROW_SHARD);

		BaseParticle p = _repositories[ParticleData.PLAYER_ICE_ARROW_EXPLODE].Acquire();
		if (p != null)
		{
			FreezeExplodeEffectParticle _p = p as FreezeExplodeEffectParticle;
			// y is not taken from position but computed from the shifted depth: for a z of 110, z
			// becomes 100 and y becomes 100 times LevelConstants.FieldOfViewTangent.
			Vector3 _position = new Vector3(position.x, (position.z - 10) * LevelConstants.FieldOfViewTangent, position.z - 10);
			_p.SetOriginalScale(0.7f);
			// The blast faces the opposite way to isPlayerface, while the shards below keep
			// isPlayerface.
			_p.Activate(_position, !isPlayerface);
		}

		// Unlike most effects here, the shards launch even when no blast was acquired, because
		// this loop sits outside the null check.
		int amount = (int)UnityEngine.Random.Range(NPCData.ReachDistanceF, NPCData.ReachDistanceE);
		for (int i = 0; i < amount; i++)
		{
			p = _repositories[ParticleData.PLAYER_ICE_ARROW_SHARD].Acquire();
			if (p != null)
			{
				(p as BaseSolidParticle).Launch(position, isPlayerface, ParticleData.BLOOD_START_Y_03, ParticleData.BLOOD_END_Y_03);
			}
		}
	}

	public virtual void AddFreezeGround(Vector3 position)
	{
		AddParticle(ParticleData.PLAYER_ICE_ARROW_SHARD);

		// position is a value copy, so raising y by NPCData.SightRange only moves the launch point
		// of these shards.
		position.y = position.y + NPCData.SightRange;

		int amount = (int)UnityEngine.Random.Range(NPCData.ReachDistanceF, NPCData.ReachDistanceE);
		for (int i = 0; i < amount; i++)
		{
			BaseParticle p = _repositories[ParticleData.PLAYER_ICE_ARROW_SHARD].Acquire();
			if (p != null)
			{
				bool isPlayerFace = false;
				if (!(UnityEngine.Random.value <= 0.5f)) isPlayerFace = true;
				(p as BaseSolidParticle).Launch(position, isPlayerFace, ParticleData.BLOOD_START_Y_01, ParticleData.BLOOD_END_Y_01);
			}
		}
	}

	public virtual void AddContainerExplodeEffect(Vector3 position)
	{
		AddParticle(ParticleData.CONTAINER_EXPLODE);
		AddParticle(ParticleData.PLAYER_WEAPON_EXPLODE);

		BaseParticle p = _repositories[ParticleData.CONTAINER_EXPLODE].Acquire();
		if (p != null)
		{
			ContainerExplodeEffectParticle _p = p as ContainerExplodeEffectParticle;
			// The blast sits at z - 10; the shards below start from the original z, but with y
			// raised by NPCData.SightRange.
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			_p.Activate(_position, true);

			position.y = position.y + NPCData.SightRange;
			int amount = (int)UnityEngine.Random.Range(NPCData.ReachDistanceH, NPCData.ReachDistanceG);
			for (int i = 0; i < amount; i++)
			{
				BaseSolidParticle _p2 = _repositories[ParticleData.PLAYER_WEAPON_EXPLODE].Acquire() as BaseSolidParticle;
				if (_p2 != null)
				{
					bool isPlayerFace = false;
					if (!(UnityEngine.Random.value <= 0.5f)) isPlayerFace = true;
					_p2.Launch(position, isPlayerFace, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_03);
				}
			}
		}
	}

	public virtual void AddBombEffect(Vector3 position)
	{
		AddParticle(ParticleData.PLAYER_BOMB);
		AddParticle(ParticleData.PLAYER_TESLA_BOMB);

		// The tesla flash is only shown when the blast itself was acquired.
		BaseParticle p = _repositories[ParticleData.PLAYER_BOMB].Acquire();
		if (p != null)
		{
			BombExplodeEffectParticle _p = p as BombExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 8);
			// Skin 2 at full scale for bombs; the induce and drop effects use skin 1 at smaller
			// scales.
			_p.SetExplodeSkin(2);
			_p.SetScale(1f);
			_p.Activate(_position, true);

			TeslaExplodeEffectParticle _p2 = _repositories[ParticleData.PLAYER_TESLA_BOMB].Acquire() as TeslaExplodeEffectParticle;
			if (_p2 != null)
			{
				// The blast sits at z - 8 and the tesla flash at z - 10, so the two layers never
				// share a depth.
				_position = new Vector3(position.x, position.y, position.z - 10);
				_p2.Activate(_position, true);
			}
		}
	}

	public virtual void AddInduceEffect(Vector3 position, string _skill)
	{
		AddParticle(ParticleData.PLAYER_BOMB);

		BaseParticle p = _repositories[ParticleData.PLAYER_BOMB].Acquire();
		if (p != null)
		{
			BombExplodeEffectParticle _p = p as BombExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 8);
			_p.SetExplodeSkin(1);
			_p.SetScale(0.3f);
			_p.Activate(_position, true);

			int particleIdx;
			// A skill outside the eight listed throws, but only after the blast above has been
			// activated, and only when a blast particle was acquired at all.
			switch (_skill)
			{
				case "induce_1":
					particleIdx = ParticleData.PLAYER_INDUCE_01;
					break;
				case "induce_2":
					particleIdx = ParticleData.PLAYER_INDUCE_02;
					break;
				case "induce_3":
					particleIdx = ParticleData.PLAYER_INDUCE_03;
					break;
				case "induce_4":
					particleIdx = ParticleData.PLAYER_INDUCE_04;
					break;
				case "induce_5":
					particleIdx = ParticleData.PLAYER_INDUCE_05;
					break;
				case "induce_6":
					particleIdx = ParticleData.PLAYER_INDUCE_06;
					break;
				case "induce_summon_1":
					particleIdx = ParticleData.PLAYER_INDUCE_SUMMON_01;
					break;
				case "induce_summon_2":
					particleIdx = ParticleData.PLAYER_INDUCE_SUMMON_02;
					break;
				default:
					throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			// Creates the chosen pool on demand; the constructor only preloads it when a weapon
			// with that attack method is equipped.
			AddParticle(particleIdx);
			// If the pool holds a particle type other than DummyExplodeEffectParticle, the as cast
			// gives null and no second layer is shown.
			DummyExplodeEffectParticle _p4 = _repositories[particleIdx].Acquire() as DummyExplodeEffectParticle;
			if (_p4 != null)
			{
				_position = new Vector3(position.x, position.y, position.z - 10);
				_p4.Activate(_position, true);
			}
		}
	}

	public virtual void AddWeaponDropEffect(Vector3 position)
	{
		AddParticle(ParticleData.PLAYER_BOMB);

		BaseParticle p = _repositories[ParticleData.PLAYER_BOMB].Acquire();
		if (p != null)
		{
			BombExplodeEffectParticle _p = p as BombExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 8);
			_p.SetExplodeSkin(1);
			_p.SetScale(0.4f);
			_p.Activate(_position, true);

			// The spark shower is a fresh instance on every call, outside the pools, placed 5
			// units lower in z than the blast.
			GameObject ps = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/NPCThrowExplodeParticle") as GameObject);
			ps.transform.position = _position + new Vector3(0, 0, -5);
			// Only the first material gets the effect queue; Renderer.materials returns instance
			// copies, so the shared asset is unchanged.
			ps.renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE_EFFECT;
		}
	}

	public virtual void AddBossWeaponDropEffect(Vector3 position)
	{
		AddParticle(ParticleData.NPC_BOMB_EXPLODE);
		AddParticle(ParticleData.NPC_BOMB_SHARD);
		AddParticle(ParticleData.NPC_BOMB_LIQUID);

		BaseParticle p = _repositories[ParticleData.NPC_BOMB_EXPLODE].Acquire();
		if (p != null)
		{
			NPCBombExplodeEffectParticle _p = p as NPCBombExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			// Variant 1 at 1.4 times the original scale; balloons use variant 2 at 1, and the boss
			// bird variant 3 at 1.4.
			_p.SetVariant(NPCBombExplodeEffectParticle.Variant1Id);
			_p.SetOriginalScale(1.4f);
			_p.Activate(_position, true);

			// The shard and liquid batches both start SightRange above the blast and draw their
			// counts from the same two NPCData bounds. Each particle picks its facing at random.
			position.y = position.y + NPCData.SightRange;
			int amount = (int)UnityEngine.Random.Range(NPCData.ReachDistanceH, NPCData.ReachDistanceG);
			int i;
			bool isPlayerFace;
			for (i = 0; i < amount; i++)
			{
				BaseSolidParticle _p2 = _repositories[ParticleData.NPC_BOMB_SHARD].Acquire() as BaseSolidParticle;
				if (_p2 != null)
				{
					isPlayerFace = false;
					if (!(UnityEngine.Random.value <= 0.5f)) isPlayerFace = true;
					_p2.Launch(position, isPlayerFace, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_03);
				}
			}

			int amount2 = (int)UnityEngine.Random.Range(NPCData.ReachDistanceH, NPCData.ReachDistanceG);
			for (i = 0; i < amount2; i++)
			{
				p = _repositories[ParticleData.NPC_BOMB_LIQUID].Acquire();
				if (p != null)
				{
					BaseLiquidParticle _p3 = p as BaseLiquidParticle;
					isPlayerFace = false;
					if (!(UnityEngine.Random.value <= 0.5f)) isPlayerFace = true;
					_p3.Activate(position, isPlayerFace, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_03);
				}
			}
		}
	}

	public virtual void AddBalloonExplodeEffect(Vector3 position)
	{
		AddParticle(ParticleData.NPC_BOMB_EXPLODE);

		BaseParticle p = _repositories[ParticleData.NPC_BOMB_EXPLODE].Acquire();
		if (p != null)
		{
			NPCBombExplodeEffectParticle _p = p as NPCBombExplodeEffectParticle;
			// The balloon blast is placed 60 units below the given y, at z - 10.
			Vector3 _position = new Vector3(position.x, position.y - 60, position.z - 10);
			_p.SetVariant(NPCBombExplodeEffectParticle.Variant2Id);
			_p.SetOriginalScale(1f);
			_p.Activate(_position, true);
		}
	}

	public virtual void AddBoissBirdExplodeEffect(Vector3 position)
	{
		AddParticle(ParticleData.NPC_BOMB_EXPLODE);

		BaseParticle p = _repositories[ParticleData.NPC_BOMB_EXPLODE].Acquire();
		if (p != null)
		{
			NPCBombExplodeEffectParticle _p = p as NPCBombExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			_p.SetVariant(NPCBombExplodeEffectParticle.Variant3Id);
			_p.SetOriginalScale(1.4f);
			_p.Activate(_position, true);
		}
	}

	/// <summary>
	/// Shorthand overloads: skin 3 or 4 for the numbered ones and skin 1 otherwise, with hideGround
	/// false and rate 1 unless given.
	/// </summary>
	public virtual void AddPlayerExplodeEffect03(Vector3 position) { AddPlayerExplodeEffect(position, false, 3, 1f); }
	public virtual void AddPlayerExplodeEffect04(Vector3 position) { AddPlayerExplodeEffect(position, false, 4, 1f); }
	public virtual void AddPlayerExplodeEffect(Vector3 position) { AddPlayerExplodeEffect(position, false, 1, 1f); }
	public virtual void AddPlayerExplodeEffect(Vector3 position, float rate) { AddPlayerExplodeEffect(position, false, 1, rate); }
	public virtual void AddPlayerExplodeEffect(Vector3 position, bool hideGround) { AddPlayerExplodeEffect(position, hideGround, 1, 1f); }
	/// <summary>
	/// Full explosion: a pooled blast with the chosen skin and scale, an unpooled smoke burst and a
	/// batch of weapon shards. The smoke and the shards only appear when a blast was acquired.
	/// </summary>
	public virtual void AddPlayerExplodeEffect(Vector3 position, bool hideGround, int materialIdx, float rate)
	{
		AddParticle(ParticleData.PLAYER_BOMB);
		AddParticle(ParticleData.PLAYER_WEAPON_EXPLODE);
		BaseParticle p = _repositories[ParticleData.PLAYER_BOMB].Acquire();
		if (p != null)
		{
			BombExplodeEffectParticle _p = p as BombExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			_p.SetExplodeSkin(materialIdx);
			_p.SetScale(rate);
			_p.Activate(_position, true);
			if (hideGround) _p.HideGround();

			// Transform.position returns a copy, so each change is read, edited and written back.
			// For a position of (0, 0, 100), the smoke ends at (0, 80, 70).
			GameObject ps = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/ContainerExplodeParticle") as GameObject);
			ps.transform.position = position;
			Vector3 psPosition = ps.transform.position;
			psPosition.z = ps.transform.position.z - 30;
			ps.transform.position = psPosition;
			psPosition = ps.transform.position;
			psPosition.y = ps.transform.position.y + 80;
			ps.transform.position = psPosition;
			ps.renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE_EFFECT;

			// Shards launch SightRange above the original position, the same rule as in the
			// container explosion.
			position.y = position.y + NPCData.SightRange;
			int amount = (int)UnityEngine.Random.Range(NPCData.ReachDistanceH, NPCData.ReachDistanceG);
			for (int i = 0; i < amount; i++)
			{
				BaseSolidParticle _p2 = _repositories[ParticleData.PLAYER_WEAPON_EXPLODE].Acquire() as BaseSolidParticle;
				if (_p2 != null)
				{
					bool isPlayerFace = false;
					if (!(UnityEngine.Random.value <= 0.5f)) isPlayerFace = true;
					_p2.Launch(position, isPlayerFace, ParticleData.BLOOD_START_Y_02, ParticleData.BLOOD_END_Y_03);
				}
			}
		}
	}

	public virtual void AddRPGSmokeEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_RPG_SMOKE);

		BaseParticle p = _repositories[ParticleData.PLAYER_RPG_SMOKE].Acquire();
		if (p != null)
		{
			RPGSmokeEffectParticle _p = p as RPGSmokeEffectParticle;
			// Smoke is set one unit higher in z than the shot point, the opposite direction to
			// most effects here.
			Vector3 _position = new Vector3(position.x, position.y, position.z + 1);
			_p.Activate(_position, isPlayerface);
		}
	}

	public virtual void AddAutogunBatteryEffect(Vector3 position, bool isPlayerface)
	{
		// The autogun battery reuses the freeze smoke pool; only the scale differs from
		// AddFreezeSmoke.
		AddParticle(ParticleData.PLAYER_FREEZE_SMOKE);

		BaseParticle p = _repositories[ParticleData.PLAYER_FREEZE_SMOKE].Acquire();
		if (p != null)
		{
			FreezeSmokeEffectParticle _p = p as FreezeSmokeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 1);
			Vector3 _scale = Vector3.one;
			// An x scale of 5 or -5 mirrors the smoke by facing, while y and z stay at 1.
			_scale.x = !isPlayerface ? -5f : 5f;
			_p.Activate(_position, isPlayerface, _scale);
		}
	}

	public virtual void AddFreezeSmoke(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_FREEZE_SMOKE);

		BaseParticle p = _repositories[ParticleData.PLAYER_FREEZE_SMOKE].Acquire();
		if (p != null)
		{
			FreezeSmokeEffectParticle _p = p as FreezeSmokeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 1);
			// Uniform scale of 1.3 for the plain freeze smoke.
			_p.Activate(_position, isPlayerface, Vector3.one * 1.3f);
		}
	}

	public virtual void AddBulletHit(Vector3 position, bool isPlayerface, Vector2 tileHeight, Vector2 tileRange, Vector2 tileOffset, Vector2 particleGravity, int width, int height)
	{
		AddParticle(ParticleData.PLAYER_WEAPON_HIT);

		BaseSolidParticle p = _repositories[ParticleData.PLAYER_WEAPON_HIT].Acquire() as BaseSolidParticle;
		// Facing is passed inverted, as in the freeze blast; the Vector2 pairs and sizes go to
		// Launch unchanged.
		if (p != null) p.Launch(position, !isPlayerface, tileHeight, tileRange, tileOffset, particleGravity, width, height);
	}

	public virtual void AddPlayerIceArrowEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_ICE_ARROW_EXPLODE);

		BaseParticle p = _repositories[ParticleData.PLAYER_ICE_ARROW_EXPLODE].Acquire();
		if (p != null)
		{
			FreezeExplodeEffectParticle _p = p as FreezeExplodeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			_p.SetOriginalScale(1f);
			_p.Activate(_position, isPlayerface);
		}
	}

	public virtual void AddSprayEffect(Vector3 position, bool isPlayerface, string type)
	{
		int particleIdx;
		// Unknown types fall back to the spray_1 smoke instead of throwing. spray_4 uses the
		// electric smoke pool, which the constructor never preloads, so that pool is created on
		// first use.
		switch (type)
		{
			case "spray_1":
				particleIdx = ParticleData.PLAYER_SMOKE_02;
				break;
			case "spray_2":
				particleIdx = ParticleData.PLAYER_SMOKE_03;
				break;
			case "spray_3":
				particleIdx = ParticleData.PLAYER_SMOKE_04;
				break;
			case "spray_4":
				particleIdx = ParticleData.PLAYER_ELECT_SMOKE;
				break;
			default:
				particleIdx = ParticleData.PLAYER_SMOKE_02;
				break;
		}
		AddParticle(particleIdx);
		BaseParticle p = _repositories[particleIdx].Acquire();
		if (p != null)
		{
			SpraySmokeEffectParticle _p = p as SpraySmokeEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 5);
			_p.Activate(_position, isPlayerface);
		}
	}

	/// <summary>
	/// Returns the effect so the caller can keep it, or null when none was acquired.
	/// </summary>
	public virtual BossSelfElectEffectParticle AddBossSelfElectEffect(Transform parentView, float leftTime)
	{
		AddParticle(ParticleData.BOSS_SELF_ELECT);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.BOSS_SELF_ELECT].Acquire();
		if (p != null)
		{
			BossSelfElectEffectParticle _p = p as BossSelfElectEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			// Facing is true when the parent's x scale is positive.
			_p.Activate(_position, (parentView.localScale.x > 0));
			_p.SetLeftTime(leftTime);

			// Copies the z scale into x, so x takes z's value and sign: (-2, 1, 2) becomes (2, 1,
			// 2).
			float scaleZ = p.GetTransform().localScale.z;
			Vector3 scale = p.GetTransform().localScale;
			scale.x = scaleZ;
			p.GetTransform().localScale = scale;
			// Parenting happens after activation, and assigning Transform.parent keeps the world
			// position set above. The parent view must have a BodyRoot child.
			p.GetTransform().parent = parentView.Find("BodyRoot").transform;
		}

		return p as BossSelfElectEffectParticle;
	}

	public virtual BossPlayerElectEffectParticle AddBossPlayerElectEffect(Transform parentView)
	{
		AddParticle(ParticleData.PLAYER_IMMOBILIZE);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.PLAYER_IMMOBILIZE].Acquire();
		if (p != null)
		{
			BossPlayerElectEffectParticle _p = p as BossPlayerElectEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			// Facing is true only when the parent's y euler angle parses to 0, so a parent turned
			// to 180 gives false.
			_p.Activate(_position, UnityScript.Lang.UnityBuiltins.parseInt(parentView.localEulerAngles.y) == 0);

			// Parented to the view itself, so the effect moves with it.
			p.GetTransform().parent = parentView;
		}

		return p as BossPlayerElectEffectParticle;
	}

	public virtual void AddBossSummon(Transform parentView)
	{
		AddParticle(ParticleData.BOSS_SUMMON);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.BOSS_SUMMON].Acquire();
		if (p != null)
		{
			BossSummonEffectParticle _p = p as BossSummonEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 5);
			// The boss summon, seal and transform effects share this pattern: z - 5, with facing
			// taken from the sign of the parent's x scale.
			_p.Activate(_position, (parentView.localScale.x > 0));
		}
	}

	public virtual void AddBossSeal(Transform parentView)
	{
		AddParticle(ParticleData.BOSS_SEAL);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.BOSS_SEAL].Acquire();
		if (p != null)
		{
			BossSealEffectParticle _p = p as BossSealEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 5);
			_p.Activate(_position, (parentView.localScale.x > 0));
		}
	}

	public virtual void AddBossTransformEffect(Transform parentView)
	{
		AddParticle(ParticleData.BOSS_TRANSFORM);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.BOSS_TRANSFORM].Acquire();
		if (p != null)
		{
			BossTransformEffectParticle _p = p as BossTransformEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 5);
			_p.Activate(_position, (parentView.localScale.x > 0));
		}
	}

	public virtual void AddElectSniperEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_ELECT_SHOT);

		BaseParticle p = _repositories[ParticleData.PLAYER_ELECT_SHOT].Acquire();
		if (p != null)
		{
			ElectSniperEffectParticle _p = p as ElectSniperEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 5);
			_p.Activate(_position, isPlayerface);
		}
	}

	public virtual NPCSummonedEffectParticle AddNPCSummonedEffect(Transform parentView)
	{
		AddParticle(ParticleData.PLAYER_SUMMON);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.PLAYER_SUMMON].Acquire();
		if (p != null)
		{
			NPCSummonedEffectParticle _p = p as NPCSummonedEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			// The scale shrinks as the parent's z scale grows: a parent z scale of 0.5 gives 0.27
			// / 0.5 = 0.54 on every axis.
			_p.Activate(_position, (parentView.localScale.x > 0), Vector3.one * (0.27f / parentView.localScale.z));
			p.GetTransform().parent = parentView;
		}

		return p as NPCSummonedEffectParticle;
	}

	public virtual NPCBlindEffectParticle AddNPCBlindEffect(Transform parentView)
	{
		AddParticle(ParticleData.PLAYER_BLIND);

		Vector3 position = parentView.position;
		BaseParticle p = _repositories[ParticleData.PLAYER_BLIND].Acquire();
		if (p != null)
		{
			NPCBlindEffectParticle _p = p as NPCBlindEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z - 10);
			// Same rule with 0.56: a parent z scale of 2 gives 0.28 on every axis.
			_p.Activate(_position, (parentView.localScale.x > 0), Vector3.one * (0.56f / parentView.localScale.z));
			p.GetTransform().parent = parentView;
		}

		return p as NPCBlindEffectParticle;
	}

	public virtual EvilKingEyeEffectParticle AddEvilKingEyeEffect(BaseNPC parent)
	{
		// Not pooled: a new eye effect is built on each call, with a destination scale of 0.36
		// divided by the NPC's collider scale value.
		EvilKingEyeEffectParticle p = new EvilKingEyeEffectParticle(parent);
		p.SetDestScale(Vector3.one * (0.36f / parent.GetColliderScaleValue()));
		return p;
	}

	public virtual DecapitateEffectParticle AddDecapitateEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_DECAPITATE);

		Vector3 _position = position;
		BaseParticle p = _repositories[ParticleData.PLAYER_DECAPITATE].Acquire();
		if (p != null)
		{
			DecapitateEffectParticle _p = p as DecapitateEffectParticle;
			Vector3 pos = new Vector3(_position.x, _position.y, _position.z - 10);
			_p.Activate(pos, isPlayerface);
		}

		// Returns the activated effect, or null when the pool gave none; the instant kill and
		// weapon die effects follow the same pattern.
		return p as DecapitateEffectParticle;
	}

	public virtual InstantKillEffectParticle AddInstantKillEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_INSTANT_KILL);

		Vector3 _position = position;
		BaseParticle p = _repositories[ParticleData.PLAYER_INSTANT_KILL].Acquire();
		if (p != null)
		{
			InstantKillEffectParticle _p = p as InstantKillEffectParticle;
			Vector3 pos = new Vector3(_position.x, _position.y, _position.z - 10);
			_p.Activate(pos, isPlayerface);
		}

		return p as InstantKillEffectParticle;
	}

	public virtual WeaponDieExplodeEffectParticle AddWeaponDieExplode(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.PLAYER_WEAPON_DIE_EXPLODE);

		Vector3 _position = position;
		BaseParticle p = _repositories[ParticleData.PLAYER_WEAPON_DIE_EXPLODE].Acquire();
		if (p != null)
		{
			WeaponDieExplodeEffectParticle _p = p as WeaponDieExplodeEffectParticle;
			// Weapon die explosions sit deeper, at z - 15, than the decapitate and instant kill
			// effects at z - 10.
			Vector3 pos = new Vector3(_position.x, _position.y, _position.z - 15);
			_p.Activate(pos, isPlayerface);
		}

		return p as WeaponDieExplodeEffectParticle;
	}

	public virtual void AddNPC270Fire(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.NPC_FIRE_SMOKE);

		BaseParticle p = _repositories[ParticleData.NPC_FIRE_SMOKE].Acquire();
		if (p != null)
		{
			NPC270FireSmokeParticle _p = p as NPC270FireSmokeParticle;
			// The fire smoke, sword, boss laser, spear and spring effects all sit one unit higher
			// in z than the given point.
			Vector3 _position = new Vector3(position.x, position.y, position.z + 1);
			_p.Activate(_position, isPlayerface);
		}
	}

	public virtual void AddNPC290Sword(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.NPC_SWORD);

		BaseParticle p = _repositories[ParticleData.NPC_SWORD].Acquire();
		if (p != null)
		{
			NPC290SwordEffectParticle _p = p as NPC290SwordEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z + 1);
			_p.Activate(_position, isPlayerface);
		}
	}

	public virtual BossLaserEffectParticle AddBossLaserEffect(Vector3 position, bool isPlayerface, Combat.IAttackerUnit owner)
	{
		AddParticle(ParticleData.BOSS_LASER);

		BaseParticle p = _repositories[ParticleData.BOSS_LASER].Acquire();
		if (p != null)
		{
			BossLaserEffectParticle _p = p as BossLaserEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z + 1);
			_p.Activate(_position, isPlayerface);
			// The owner is handed to the laser only after Activate, and only when a laser was
			// acquired.
			_p.SetOwner(owner);
		}

		return p as BossLaserEffectParticle;
	}

	public virtual void AddBossSpearEffect(Vector3 position, bool isPlayerface)
	{
		AddParticle(ParticleData.BOSS_SPEAR);

		BaseParticle p = _repositories[ParticleData.BOSS_SPEAR].Acquire();
		if (p != null)
		{
			BossSpearEffectParticle _p = p as BossSpearEffectParticle;
			Vector3 _position = new Vector3(position.x, position.y, position.z + 1);
			_p.Activate(_position, isPlayerface);
		}
	}

	public virtual Transform AddEngineParticle()
	{
		// Unpooled engine trail; nothing here keeps a reference to the returned transform.
		GameObject _particle = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/EngineParticle") as GameObject);
		_particle.name = "EngineParticle";
		_particle.transform.renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE_EFFECT;
		return _particle.transform;
	}

	public virtual Transform AddWideEngineParticle()
	{
		GameObject _particle = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/WideEngineParticle") as GameObject);
		// The wide trail gets the same name as the normal one, so a lookup by that name finds
		// either.
		_particle.name = "EngineParticle";
		_particle.transform.renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE_EFFECT;
		return _particle.transform;
	}

	public virtual void AddNPCSpringEffect(Vector3 position, Transform parentView)
	{
		AddParticle(ParticleData.NPC_SPRING);

		BaseParticle p = _repositories[ParticleData.NPC_SPRING].Acquire();
		if (p != null)
		{
			NPCSpringEffect _p = p as NPCSpringEffect;
			Vector3 _position = new Vector3(position.x, position.y, position.z + 1);
			_p.Activate(_position, true);
			// The NPC transform is handed to the spring after activation; facing is always true.
			_p.SetNpcTransform(parentView);
		}
	}

	public virtual NPCLaserEffect AddNPCLaserEffect(Vector3 position, bool isPlayerface, float width, Color _color)
	{
		AddParticle(ParticleData.NPC_LASER);

		BaseParticle p = _repositories[ParticleData.NPC_LASER].Acquire();
		if (p != null)
		{
			NPCLaserEffect _p = p as NPCLaserEffect;
			// The NPC laser keeps the exact given position, with no z offset.
			Vector3 _position = new Vector3(position.x, position.y, position.z);
			_p.Activate(_position, isPlayerface, width, _color);
		}

		return p as NPCLaserEffect;
	}

	public virtual void AddNPCDamageToPlayerEffect(Vector3 position)
	{
		AddParticle(ParticleData.NPC_REFLEX_DAMAGE);

		BaseParticle p = _repositories[ParticleData.NPC_REFLEX_DAMAGE].Acquire();
		if (p != null)
		{
			ReflexDamageEffectParticle _p = p as ReflexDamageEffectParticle;
			// Placed 100 units above the given y at z - 5, always facing false.
			Vector3 _position = new Vector3(position.x, position.y + 100, position.z - 5);
			_p.Activate(_position, false);
		}
	}

	/// <summary>
	/// Sets the render queue of every material under the object, children included.
	/// </summary>
	public virtual void SetRenderQueue(GameObject effect, int renderQueue)
	{
		// The true flag includes inactive children; Renderer.materials hands back per-renderer
		// copies, so only this object's materials change.
		Component[] renderers = effect.GetComponentsInChildren(typeof(Renderer), true);
		for (int i = 0; i < renderers.Length; i++)
		{
			Material[] materials = (renderers[i] as Renderer).materials;
			for (int j = 0; j < materials.Length; j++) materials[j].renderQueue = renderQueue;
		}
	}

	/// <summary>
	/// Shows or hides every renderer under the object, so an effect kept alive can be hidden
	/// without destroying it.
	/// </summary>
	public virtual void SetParticleVisible(GameObject effect, bool visible)
	{
		// Toggles only Renderer.enabled; the object stays active.
		Component[] renderers = effect.GetComponentsInChildren(typeof(Renderer), true);
		for (int i = 0; i < renderers.Length; i++)
		{
			(renderers[i] as Renderer).enabled = visible;
		}
	}

	/// <summary>
	/// The object is shown now and hidden again once the given number of frames has passed.
	/// </summary>
	public virtual void AddObjectToNotUpdatedObjectList(GameObject effect, int frames)
	{
		// The same object can be added twice: each entry gets its own countdown, and the first to
		// run out hides the object.
		SetParticleVisible(effect, true);
		_notUpdatedObjects.Add(effect);
		_notUpdatedFramesLeft.Add(frames);
	}

	private void UpdateNotUpdatedObjects()
	{
		for (int i = 0; i < _notUpdatedObjects.Count; i++)
		{
			// The count is decremented before the test, so frames of 1 or less hide the object on
			// the next Update. Frames of 3 keep it shown through two updates and hide it on the
			// third.
			_notUpdatedFramesLeft[i]--;
			// A destroyed object tests false and is dropped without being touched.
			if (!_notUpdatedObjects[i] || _notUpdatedFramesLeft[i] <= 0)
			{
				if (_notUpdatedObjects[i]) SetParticleVisible(_notUpdatedObjects[i], false);
				// Removing an entry shifts the later ones down by one, so i steps back to visit
				// the entry now at i.
				_notUpdatedObjects.RemoveAt(i);
				_notUpdatedFramesLeft.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Plays the pooled particle of a GameParticleData set at the position, facing the default
	/// way.
	/// </summary>
	public virtual void PlayParticleSetWithoutDirection(int setId, Vector3 position)
	{
		// A rate of 1 keeps the set's original scale.
		PlayParticleSetV2(setId, position, 1f);
	}

	/// <summary>
	/// Plays the pooled particle of a GameParticleData set at the position, scaled by rate.
	/// </summary>
	public virtual void PlayParticleSetV2(int setId, Vector3 position, float rate)
	{
		// The set id selects a particle type through GameParticleData.PARTICLE_SET_TYPE. That
		// type's pool must hold NPCBombExplodeEffectParticle objects; any other type casts to null
		// and nothing plays.
		int particleIdx = GameParticleData.PARTICLE_SET_TYPE[setId];
		AddParticle(particleIdx);
		NPCBombExplodeEffectParticle _p = _repositories[particleIdx].Acquire() as NPCBombExplodeEffectParticle;
		if (_p != null)
		{
			// Always variant 1, with rate as the original scale, placed at z - 10 and facing true.
			_p.SetVariant(NPCBombExplodeEffectParticle.Variant1Id);
			_p.SetOriginalScale(rate);
			_p.Activate(new Vector3(position.x, position.y, position.z - 10), true);
		}
	}

	/// <summary>
	/// A shock wave at the position: the bomb blast without its ground mark, scaled by force.
	/// </summary>
	public virtual void AddSubNPCShockWave(float force, Vector3 position)
	{
		AddParticle(ParticleData.PLAYER_BOMB);
		BombExplodeEffectParticle _p = _repositories[ParticleData.PLAYER_BOMB].Acquire() as BombExplodeEffectParticle;
		if (_p != null)
		{
			_p.SetExplodeSkin(1);
			// force goes straight into the blast scale, so a force of 0.5 gives a half-size blast;
			// the ground is hidden only after activation.
			_p.SetScale(force);
			_p.Activate(new Vector3(position.x, position.y, position.z - 8), true);
			_p.HideGround();
		}
	}

	/// <summary>
	/// Hands a particle that should sway in the scene wind to the wind of the current scene.
	/// </summary>
	public virtual void AddSceneObject(SceneWindObject windObject)
	{
		// Needs a running level, since the wind comes from MonoBasicLevel.levelManager.
		MonoBasicLevel.levelManager.GetSceneWind().AddTarget(windObject);
	}

	/// <summary>
	/// Spark of a blocked hit, in front of the blocker; it removes itself after a second.
	/// </summary>
	public virtual void ShowBlockEffect(Vector3 position)
	{
		GameObject ps = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BlockSparkParticle") as GameObject);
		ps.transform.position = new Vector3(position.x, position.y, position.z - 10);
		SetRenderQueue(ps, ParticleData.RENDER_QUEUE_EFFECT);
		// Destroy with a delay of 1 second removes the spark without any tracking here.
		Object.Destroy(ps, 1f);
	}

	/// <summary>
	/// The dark screen of a blinded player, over the player for the blind time.
	/// </summary>
	public virtual void OpenPlayerBlindedScreenEffect(float time)
	{
		GameObject ps = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/BlindScreenEffect") as GameObject);
		Vector3 position = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		// Placed 30 units lower in z than the player, on the front effect layer queue, and
		// destroyed after time seconds.
		ps.transform.position = new Vector3(position.x, position.y, position.z - 30);
		SetRenderQueue(ps, ParticleData.FRONT_EFFECT_PARTICLE_LAYER);
		Object.Destroy(ps, time);
	}

	/// <summary>
	/// The coloured flash of a flash bomb over the current player; it removes itself after a
	/// second.
	/// </summary>
	public virtual void ColorShieldMake()
	{
		GameObject ps = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/ColorShieldParticle") as GameObject);
		Vector3 position = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		// Placed like the blind screen, from the player's position at the moment of the call.
		ps.transform.position = new Vector3(position.x, position.y, position.z - 30);
		SetRenderQueue(ps, ParticleData.FRONT_EFFECT_PARTICLE_LAYER);
		Object.Destroy(ps, 1f);
	}

	/// <summary>
	/// Water trail under a jet-ski enemy; not pooled, the caller parents and destroys it.
	/// </summary>
	public virtual Transform getWaterStripParticleInstance()
	{
		GameObject _particle = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/WaterStripParticle") as GameObject);
		// Only the first material's queue is set, as with the engine trails.
		_particle.transform.renderer.materials[0].renderQueue = ParticleData.RENDER_QUEUE_EFFECT;
		return _particle.transform;
	}
}
