/*
 * Fixed-size pool of particles of one type. The constructor builds every particle up front,
 * Acquire hands out an inactive one, and UpdateParticles ticks active particles and releases
 * finished ones back to the pool. Pool size comes from ParticleData.fgs and the number of prefab
 * variants from ParticleData.fgt, both indexed by type id. _particleInUseNum counts particles
 * handed out and not yet released, and _particleStartIndex is a round-robin cursor that spreads
 * acquisitions across the slots. DisposeParticles tears the pool down for good, while Reset only
 * deactivates everything.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ParticleRepository
{
	private BaseParticle[] _particleList;

	/// <summary>
	/// Static, so every repository shares this counter and each particle built anywhere gets the
	/// next value, starting at 1.
	/// </summary>
	[NonSerialized]
	private static int _particleIdCounter;

	private int _particleInUseNum;

	private int _particleTypeID;

	private int _particleStartIndex;

	public ParticleRepository(int particleTypeId, GameObject container)
	{
		_particleTypeID = particleTypeId;
		_particleList = new BaseParticle[ParticleData.fgs[_particleTypeID]];
		_particleInUseNum = 0;
		_particleStartIndex = 0;
		int variant = 1;
		// Variants cycle from 1 to fgt and are written as an underscore plus at least two digits:
		// with a pool of 5 and 2 variants the slots get _01, _02, _01, _02, _01, and variant 12
		// gives _12.
		for (int i = 0; i < ParticleData.fgs[_particleTypeID]; i++)
		{
			string suffix = variant.ToString();
			while (suffix.Length < 2)
			{
				suffix = "0" + suffix;
			}
			suffix = "_" + suffix;
			_particleList[i] = CreateParticle(particleTypeId, container.transform, suffix, variant);
			variant++;
			if (variant > ParticleData.fgt[_particleTypeID])
			{
				variant = 1;
			}
		}
	}

	/// <summary>
	/// Maps the type id to a particle class and the transform it wraps. Numbered types wrap the
	/// child named by prefix plus suffix, a few wrap one fixed child, and most effect types get the
	/// container root itself and locate their own children. Several ids share
	/// DummyExplodeEffectParticle or SpraySmokeEffectParticle, and an id that matches none of the
	/// checks throws.
	/// </summary>
	private BaseParticle CreateParticle(int typeId, Transform root, string suffix, int variant)
	{
		if (typeId == ParticleData.feu)
		{
			return new BaseLiquidParticle(root.Find("SingleBlood" + suffix), _particleTypeID, ++_particleIdCounter, root.Find("FloorBlood"));
		}
		if (typeId == ParticleData.fev)
		{
			return new BasePreAnimatedParticle(root.Find("CenterBlood" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.few)
		{
			return new BasePreAnimatedParticle(root.Find("ShootBlood" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fex)
		{
			return new BaseLiquidParticle(root.Find("MeatBlood" + suffix), _particleTypeID, ++_particleIdCounter, root.Find("FloorMeatBlood"));
		}
		if (typeId == ParticleData.fey)
		{
			return new BaseSolidParticle(root.Find("SolidParticle" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fez)
		{
			return new BaseSolidParticle(root.Find("GroundParticle" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffa)
		{
			return new BornEffectParticle(root.Find("BornEffect"), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffb)
		{
			return new ContainerExplodeEffectParticle(root.Find("ExplodeEffect" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffc)
		{
			return new BombExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffd)
		{
			return new RPGSmokeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffe)
		{
			return new ShadowParticle(root.Find("Shadow"), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fff)
		{
			return new BaseSolidParticle(root.Find("BulletSheel" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffg)
		{
			return new BaseSolidParticle(root.Find("FreezeParticle" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffh)
		{
			return new FreezeSmokeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffi)
		{
			return new FreezeExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffj)
		{
			return new SpraySmokeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffk)
		{
			return new TeslaExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffl)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffm)
		{
			return new NPCBombExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffn)
		{
			return new BaseSolidParticle(root.Find("PosionParticle" + suffix), _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffo)
		{
			// The first poison variant pairs with the floor-blood child, and every other variant
			// pairs with the floor-meat-blood child.
			if (variant == 1)
			{
				return new BaseLiquidParticle(root.Find("PosionSingleBlood" + suffix), _particleTypeID, ++_particleIdCounter, root.Find("PosionFloorBlood"));
			}
			return new BaseLiquidParticle(root.Find("PosionSingleBlood" + suffix), _particleTypeID, ++_particleIdCounter, root.Find("PosionFloorMeatBlood"));
		}
		if (typeId == ParticleData.ffp)
		{
			return new BossSelfElectEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffq)
		{
			return new BossPlayerElectEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffr)
		{
			return new BossSummonEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffs)
		{
			return new BossSealEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fft)
		{
			return new BossTransformEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffu)
		{
			return new ElectSniperEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffv)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffw)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffx)
		{
			return new NPCSummonedEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffy)
		{
			return new NPCBlindEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.ffz)
		{
			return new InstantKillEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fga)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgb)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgm)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgn)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgo)
		{
			return new DummyExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgc)
		{
			return new WeaponDieExplodeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgd)
		{
			return new NPC270FireSmokeParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fge)
		{
			return new NPC290SwordEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgf)
		{
			return new BossLaserEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgg)
		{
			return new BossSpearEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgh)
		{
			return new DecapitateEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgi)
		{
			return new NPCSpringEffect(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgj)
		{
			return new NPCLaserEffect(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgk)
		{
			return new SpraySmokeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgl)
		{
			return new SpraySmokeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgp)
		{
			return new SpraySmokeEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		if (typeId == ParticleData.fgq)
		{
			return new ReflexDamageEffectParticle(root, _particleTypeID, ++_particleIdCounter);
		}
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public virtual void UpdateParticles()
	{
		// Ticking and release share one pass, so a particle that reports finished after its Tick
		// is released in the same call. Release deactivates only active particles and leaves
		// inactive slots untouched.
		for (int index = 0; index < ParticleData.fgs[_particleTypeID]; index++)
		{
			if (_particleList[index].IsActive())
			{
				_particleList[index].Tick();
			}
			if (_particleList[index].IsFinished())
			{
				Release(_particleList[index]);
			}
		}
	}

	public virtual void DisposeParticles()
	{
		// Each particle is disposed and dropped, and then the list itself is nulled; Reset checks
		// for this null list and does nothing.
		for (int index = 0; index < _particleList.Length; index++)
		{
			_particleList[index].Dispose();
			_particleList[index] = null;
		}
		_particleList = null;
	}

	/// <summary>
	/// Returns a slot but does not activate it. The caller must activate it before the next
	/// Acquire, because the scan picks the first inactive slot and could return the same one again
	/// while the in-use count still rises.
	/// </summary>
	public virtual BaseParticle Acquire()
	{
		// A full pool returns null rather than growing, so callers have to handle running out.
		if (_particleInUseNum >= ParticleData.fgs[_particleTypeID])
		{
			return null;
		}
		// Scans from the cursor to the end, then wraps round to the slots before it.
		for (int index = _particleStartIndex; index < ParticleData.fgs[_particleTypeID]; index++)
		{
			if (!_particleList[index].IsActive())
			{
				return TakeParticle(index);
			}
		}
		for (int index = 0; index < _particleStartIndex; index++)
		{
			if (!_particleList[index].IsActive())
			{
				return TakeParticle(index);
			}
		}
		// Reached only when the in-use count says a slot is free but every slot is active.
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// The cursor moves one past its old value, not past the chosen index, and wraps at pool size:
	/// with 4 slots and the cursor at 3, taking any slot sets it to 0.
	/// </summary>
	private BaseParticle TakeParticle(int index)
	{
		_particleInUseNum++;
		_particleStartIndex++;
		if (_particleStartIndex == ParticleData.fgs[_particleTypeID])
		{
			_particleStartIndex = 0;
		}
		return _particleList[index];
	}

	public virtual void Release(BaseParticle particle)
	{
		// A particle from another type's pool throws instead of being counted here.
		if (particle.GetTypeId() != _particleTypeID)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// The count drops only when an active particle is deactivated, so releasing the same
		// particle twice leaves the count unchanged.
		if (particle.IsActive())
		{
			particle.Deactivate();
			_particleInUseNum--;
		}
	}

	/// <summary>
	/// Deactivates every active particle directly, without Release, then zeroes the count and the
	/// cursor so the pool restarts from slot 0.
	/// </summary>
	public virtual void Reset()
	{
		if (_particleList != null)
		{
			for (int index = 0; index < _particleList.Length; index++)
			{
				if (_particleList[index].IsActive())
				{
					_particleList[index].Deactivate();
				}
			}
			_particleInUseNum = 0;
			_particleStartIndex = 0;
		}
	}
}
