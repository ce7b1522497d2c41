/*
 * Keeps a fixed pool of Shuriken particles of one type, sized by
 * ShurikenParticleData.particleNumOnScene, and creates all of them up front. GetFreeParticle hands
 * out inactive ones in round-robin order, UpdateParticles ticks active ones and returns finished
 * ones, and ReleaseAll resets the pool. _particleInUseNum must match the number of active
 * particles, because GetFreeParticle trusts it to decide whether a free slot exists.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class ShurikenParticleRepository
{
	private BaseShurikenParticle[] _particleList;
	/// <summary>
	/// The counter is shared by every repository, so IDs stay unique across particle types and
	/// start at 1.
	/// </summary>
	[NonSerialized]
	private static int GameObjectIDGenerator;
	
	private int _particleInUseNum;
	private int _particleTypeID;
	private int _particleStartIndex;
	
	public ShurikenParticleRepository(int particleTypeID, GameObject gameObject)
	{
		_particleTypeID = particleTypeID;
		_particleList = new  BaseShurikenParticle[ShurikenParticleData.particleNumOnScene[_particleTypeID]];
		_particleInUseNum = 0;
		_particleStartIndex = 0;
		
		for (var i = 0; i<ShurikenParticleData.particleNumOnScene[_particleTypeID];i++)
			_particleList[i] = new BaseShurikenParticle(gameObject.transform, _particleTypeID, ++GameObjectIDGenerator);
	}
	
	public virtual void UpdateParticles()
	{
		for (var i = 0; i<ShurikenParticleData.particleNumOnScene[_particleTypeID]; i++)
		{
			if (_particleList[i].IsActive())
				_particleList[i].Tick();
			// Finished particles are released in the same pass, which frees their slots for the
			// next request.
			if (_particleList[i].IsFinished() == true)
				ReleaseParticle(_particleList[i]);
		}
	}
	
	public virtual void Destroy()
    {
        for (var i = 0; i<_particleList.Length; i++)
        {
            _particleList[i].Dispose();
            _particleList[i] = null;
        }
        _particleList = null;
    }
	
	/// <summary>
	/// The search starts at _particleStartIndex and wraps around. The index moves forward by one
	/// per handout, not to the slot found: with four slots, a start of 3, slot 3 active and slot 0
	/// free, slot 0 is returned and the index wraps from 4 to 0.
	/// </summary>
	public virtual BaseShurikenParticle GetFreeParticle()
	{
		if (_particleInUseNum >= ShurikenParticleData.particleNumOnScene[_particleTypeID])
			return null;
		
		for (var i = _particleStartIndex; i < ShurikenParticleData.particleNumOnScene[_particleTypeID]; i++)
		{
			if (!_particleList[i].IsActive())
			{
				_particleInUseNum++;
				_particleStartIndex++;
				if (_particleStartIndex == ShurikenParticleData.particleNumOnScene[_particleTypeID])
					_particleStartIndex = 0;
				return _particleList[i];
			}
		}
		for (var i = 0; i < _particleStartIndex; i++)
		{
			if (!_particleList[i].IsActive())
			{
				_particleInUseNum++;
				_particleStartIndex++;
				if (_particleStartIndex == ShurikenParticleData.particleNumOnScene[_particleTypeID])
					_particleStartIndex = 0;
				return _particleList[i];
			}
		}
		// Reached only when the counter claims a free slot but every particle is active.
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public virtual void ReleaseParticle(BaseShurikenParticle baseParticle)
	{
		if (baseParticle.GetTypeId() != _particleTypeID)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// The count drops only for active particles, so releasing a particle twice leaves the
		// count unchanged.
		if (baseParticle.IsActive())
		{
			baseParticle.Deactivate();
			_particleInUseNum--;
		}
	}
	
	public virtual void ReleaseAll()
	{
		if (_particleList != null)
		{
			for (var i = 0; i < _particleList.Length; i++)
			{
				if ((_particleList[i].IsActive()))
				{
					_particleList[i].Deactivate();
				}
			}
			// Both counters are reset directly because every particle is now inactive.
			_particleInUseNum = 0;
			_particleStartIndex = 0;
		}
	}
}
