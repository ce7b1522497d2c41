/*
 * Plays short character voice lines for game events. Each event draws from its own group of
 * AudioSource instances, created once in the constructor from asset bundle prefabs. Every event
 * method first applies its own gates: a per-group cooldown measured against Time.time, and for
 * some events a random chance. It then goes through PlayAudio, where the shared _mutex timer lets
 * only one line start until the previous clip's length has run out. TickPlaybackTimer must be
 * called every frame to run that timer down. If voice is muted at construction, no sources are
 * loaded and nothing is ever played, stopped, paused or resumed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CVManager
{
	#region fields
	
	/// <summary>
	/// Read only once, in the constructor, so a later change to the mute setting has no effect on
	/// an existing instance.
	/// </summary>
	protected bool _isMute;
	
	protected List<AudioSource> _firstHitSoundList;
	protected float _lastFirstHitTime;
	
	protected List<AudioSource> _hitSoundList;
	protected float _lastHitTime;
	
	protected List<AudioSource> _dieSoundList;
	
	protected List<AudioSource> _winSoundList;
	
	protected List<AudioSource> _newNPCSoundList;
	protected float _lastNewNPCTime;
	
	protected List<AudioSource> _newNPCCrowdSoundList;
	protected float _lastNewNPCCrowdTime;
	
	protected List<AudioSource> _comboSoundList;
	protected float _lastComboTime;
	
	protected List<AudioSource> _ammoEmptySoundList;
	protected float _lastAmmoEmptyTime;
	
	protected List<AudioSource> _ammoChargeSoundList;
	protected float _lastAmmoChargeTime;
	
	protected List<AudioSource> _HPChargeSoundList;
	protected float _lastHPChargeTime;
	
	protected List<AudioSource> _pickMoneySoundList;
	protected float _lastPickMoneyTime;
	
	protected List<AudioSource> _switchWeaponSoundList;
	protected float _lastSwitchWeaponTime;
	
	/// <summary>
	/// Holds every group in load order, filled by LoadSoundList, so that stop, pause and resume can
	/// sweep all sources at once.
	/// </summary>
	protected List<List<AudioSource>> _allSoundList;
	
	protected bool _isPause;
	
	/// <summary>
	/// Seconds during which PlayAudio rerolls a random event rather than replaying the source it
	/// played last.
	/// </summary>
	[NonSerialized]
	protected static float AudioEffectCooldown = 15.0f;
	/// <summary>
	/// Seconds left before another line may start. PlayAudio sets it to the clip length,
	/// TickPlaybackTimer lowers it, and a value of zero or below means free.
	/// </summary>
	protected float _mutex;
	/// <summary>
	/// Last source played. PlayAudio compares against it to avoid repeating the same line.
	/// </summary>
	protected AudioSource _lastAudioSource;
	protected float _lastAudioEffectTime;
	
	#endregion
	
	#region methods
	
	public CVManager()
	{
		_isMute = AudioGeneralLogicV2.IsCvMuted();
		if (_isMute) return;
		
		// Created only on the unmuted path; the sweep methods rely on their own mute check to
		// avoid touching it.
		_allSoundList = new List<List<AudioSource>>();
		
		_firstHitSoundList = LoadSoundList(AudioData.ClipGroup5Count, AudioData.ClipGroup5Paths);
		// Backdating by the group's duration puts the cooldown window exactly at its end, so the
		// first call after time advances passes the <= check.
		_lastFirstHitTime = Time.time - AudioData.ClipGroup5Duration;
		
		_hitSoundList = LoadSoundList(AudioData.ClipGroup6Count, AudioData.ClipGroup6Paths);
		_lastHitTime = Time.time - AudioData.ClipGroup6Duration;
		
		_dieSoundList = LoadSoundList(AudioData.ClipGroup7Count, AudioData.ClipGroup7Paths);
		
		_winSoundList = LoadSoundList(AudioData.ClipGroup8Count, AudioData.ClipGroup8Paths);
		
		_newNPCSoundList = LoadSoundList(AudioData.ClipGroup2Count, AudioData.ClipGroup2Paths);
		_lastNewNPCTime = Time.time - AudioData.ClipGroup2Duration;
		
		_newNPCCrowdSoundList = LoadSoundList(AudioData.ClipGroup3Count, AudioData.ClipGroup3Paths);
		_lastNewNPCCrowdTime = Time.time - AudioData.ClipGroup3Duration;
		
		_comboSoundList = LoadSoundList(AudioData.ClipGroup4Count, AudioData.ClipGroup4Paths);
		_lastComboTime = Time.time - AudioData.ClipGroup4Duration;
		
		_ammoEmptySoundList = LoadSoundList(AudioData.ClipGroup9Count, AudioData.ClipGroup9Paths);
		_lastAmmoEmptyTime = Time.time - AudioData.ClipGroup9Duration;
		
		_ammoChargeSoundList = LoadSoundList(AudioData.ClipGroup10Count, AudioData.ClipGroup10Paths);
		_lastAmmoChargeTime = Time.time - AudioData.ClipGroup10Duration;
		
		_HPChargeSoundList = LoadSoundList(AudioData.ClipGroup11Count, AudioData.ClipGroup11Paths);
		_lastHPChargeTime = Time.time - AudioData.ClipGroup11Duration;
		
		_pickMoneySoundList = LoadSoundList(AudioData.ClipGroup12Count, AudioData.ClipGroup12Paths);
		_lastPickMoneyTime = Time.time - AudioData.ClipGroup12Duration;
		
		_switchWeaponSoundList = LoadSoundList(AudioData.ClipGroup13Count, AudioData.ClipGroup13Paths);
		_lastSwitchWeaponTime = Time.time - AudioData.ClipGroup13Duration;
		
		_isPause = false;
		_mutex = 0;
		// The extra 0.1 s puts the strict < cooldown test in PlayAudio already past, so the first
		// random line is never rerolled.
		_lastAudioEffectTime = Time.time - AudioEffectCooldown - 0.1f;
		_lastAudioSource = null;
	}
	
	/// <summary>
	/// Uses the first count entries of paths, so paths must have at least that many. Each prefab is
	/// instantiated and its AudioSource taken with looping off.
	/// </summary>
	private List<AudioSource> LoadSoundList(int count, string[] paths)
	{
		List<AudioSource> soundList = new List<AudioSource>();
		for (int i=0; i<count; i++)
		{
			GameObject soundObject = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(paths[i]) as GameObject) as GameObject;
			AudioSource source = soundObject.GetComponent(typeof(AudioSource)) as AudioSource;
			source.loop = false;
			soundList.Add(source);
		}
		// Registers the group in _allSoundList as a side effect; the constructor relies on this
		// for the sweep methods.
		_allSoundList.Add(soundList);
		return soundList;
	}
	
	virtual public void TickPlaybackTimer()
	{
		// Called per frame; once _mutex drops to zero or below, PlayAudio accepts the next line.
		_mutex -= Time.deltaTime;
	}

	virtual public void PlayDieSound()
	{
		// Stopping first resets _mutex to -1, so the death line plays at once even if another clip
		// is still running.
		StopAllSounds();
		int index = UnityEngine.Random.Range(0, AudioData.ClipGroup7Count);
		PlayAudio(_dieSoundList, index);
	}
	
	virtual public void PlayWinSound()
	{
		StopAllSounds();
		int index = UnityEngine.Random.Range(0, AudioData.ClipGroup8Count);
		PlayAudio(_winSoundList, index);
	}
	
	virtual public void StopAllSounds()
	{
		if (_isMute) return;
		for (int i=0; i<_allSoundList.Count; i++)
		{
			for (int j=0; j<_allSoundList[i].Count; j++)
			{
				if (_allSoundList[i][j].isPlaying) _allSoundList[i][j].Stop();
			}
		}
		// Resets the repeat tracking and frees the _mutex gate, so the next line after a stop
		// starts without waiting.
		_lastAudioEffectTime = Time.time - AudioEffectCooldown - 0.1f;
		_lastAudioSource = null;
		_mutex = -1;
	}
	
	virtual public void PauseAllSounds()
	{
		if (_isMute) return;
		for (int i=0; i<_allSoundList.Count; i++)
		{
			for (int j=0; j<_allSoundList[i].Count; j++)
			{
				if (_allSoundList[i][j].isPlaying) _allSoundList[i][j].Pause();
			}
		}
		_isPause = true;
	}
	
	virtual public void PlayFirstHitSound()
	{
		// First-hit and hit lines block each other: either one's window still being open
		// suppresses both.
		if (Time.time - _lastFirstHitTime <= AudioData.ClipGroup5Duration) return;
		if (Time.time - _lastHitTime <= AudioData.ClipGroup6Duration) return;
		
		int index = UnityEngine.Random.Range(0, AudioData.ClipGroup5Count);
		if (PlayAudio(_firstHitSoundList, index, PlayFirstHitSound)) _lastFirstHitTime = Time.time;
	}
	
	virtual public void PlayHitSound()
	{
		if (Time.time - _lastHitTime <= AudioData.ClipGroup6Duration) return;
		if (Time.time - _lastFirstHitTime <= AudioData.ClipGroup5Duration) return;
		
		int index = UnityEngine.Random.Range(0, AudioData.ClipGroup6Count);
		if (PlayAudio(_hitSoundList, index, PlayHitSound)) _lastHitTime = Time.time;
	}
	
	virtual public void ResumeAllSounds()
	{
		if (_isMute) return;
		for (int i=0; i<_allSoundList.Count; i++)
		{
			for (int j=0; j<_allSoundList[i].Count; j++)
			{
				// A paused source keeps a non-zero playback position. Each one goes back through
				// PlayAudio, so the _mutex gate applies and the timer restarts at that clip's
				// length.
				if (_allSoundList[i][j].time != 0) PlayAudio(_allSoundList[i], j);
			}
		}
		_isPause = false;
	}
	
	private bool PlayAudio(List<AudioSource> sourceList, int index, Action recursiveMethod)
	{
		if (_isMute) return false;
		// Only one voice line may start at a time; while _mutex is positive the request is dropped
		// and false is returned.
		if (_mutex <= 0)
		{
			if (recursiveMethod != null)
			{
				// When the random pick repeats the previous source within the cooldown and the
				// group has more than one clip, the caller is invoked again. That rerun redoes its
				// own gates and a fresh random pick. The result is reported as true regardless of
				// what the rerun did.
				if (_lastAudioSource == sourceList[index])
				{
					if (Time.time - _lastAudioEffectTime < AudioEffectCooldown)
					{
						if (sourceList.Count > 1)
						{
							recursiveMethod();
							return true;
						}
					}
				}
			}
			
			sourceList[index].Play();
			// Blocks further lines for the full clip length, for example 2.5 s for a 2.5 s clip,
			// counted down by TickPlaybackTimer.
			_mutex = sourceList[index].clip.length;
			_lastAudioEffectTime = Time.time;
			_lastAudioSource = sourceList[index];
			
			return true;
		}
		
		return false;
	}
	
	private bool PlayAudio(List<AudioSource> sourceList, int index)
	{
		return PlayAudio(sourceList, index, null);
	}
	
	virtual public bool IsPaused()
	{
		return _isPause;
	}
	
	virtual public void PlayNewNPCSound()
	{
		// Random.value lies in [0, 1], so the line is attempted only when it is below
		// ClipGroup2Delay. A value of 0.3 gives about a 30% chance per call.
		if (UnityEngine.Random.value >= AudioData.ClipGroup2Delay) return;
		if (Time.time - _lastNewNPCTime <= AudioData.ClipGroup2Duration) return;
		
		int index = UnityEngine.Random.Range(0, AudioData.ClipGroup2Count);
		if (PlayAudio(_newNPCSoundList, index, PlayNewNPCSound)) _lastNewNPCTime = Time.time;
	}
	
	virtual public void PlayNewNPCCrowdSound()
	{
		if (UnityEngine.Random.value >= AudioData.ClipGroup3Delay) return;
		if (Time.time - _lastNewNPCCrowdTime <= AudioData.ClipGroup3Duration) return;
		
		int index = UnityEngine.Random.Range(0, AudioData.ClipGroup3Count);
		if (PlayAudio(_newNPCCrowdSoundList, index, PlayNewNPCCrowdSound)) _lastNewNPCCrowdTime = Time.time;
	}
	
	virtual public void PlayComboSound(int comboNum)
	{
		if (Time.time - _lastComboTime <= AudioData.ClipGroup4Duration) return;
		
		// Only combo counts 3, 6, 10 and 15 have lines, at indices 0 to 3. Any other count plays
		// nothing and leaves the cooldown untouched.
		switch (comboNum)
		{
			case 3 : if (PlayAudio(_comboSoundList, 0)) _lastComboTime = Time.time; break;
			case 6 : if (PlayAudio(_comboSoundList, 1)) _lastComboTime = Time.time; break;
			case 10 : if (PlayAudio(_comboSoundList, 2)) _lastComboTime = Time.time; break;
			case 15 : if (PlayAudio(_comboSoundList, 3)) _lastComboTime = Time.time; break;
			default : break;
		}
	}
	
	virtual public void PlayAmmoEmptySound()
	{
		if (Time.time - _lastAmmoEmptyTime <= AudioData.ClipGroup9Duration) return;
		
		if (PlayAudio(_ammoEmptySoundList, 0)) _lastAmmoEmptyTime = Time.time;
	}
	
	virtual public void PlayAmmoChargeSound()
	{
		if (Time.time - _lastAmmoChargeTime <= AudioData.ClipGroup10Duration) return;
		
		if (PlayAudio(_ammoChargeSoundList, 0)) _lastAmmoChargeTime = Time.time;
	}
	
	virtual public void PlayHPChargeSound(bool isMax)
	{
		if (Time.time - _lastHPChargeTime <= AudioData.ClipGroup11Duration) return;
		
		int index = 0;
		// Index 0 is used when isMax is true, index 1 otherwise.
		if (!isMax) index = 1;
		
		if (PlayAudio(_HPChargeSoundList, index)) _lastHPChargeTime = Time.time;
	}
	
	virtual public void PlayPickMoneySound()
	{
		if (UnityEngine.Random.value >= AudioData.ClipGroup12Delay) return;
		if (Time.time - _lastPickMoneyTime <= AudioData.ClipGroup12Duration) return;
		
		if (PlayAudio(_pickMoneySoundList, 0)) _lastPickMoneyTime = Time.time;
	}
	
	virtual public void PlaySwitchWeaponSound()
	{
		if (UnityEngine.Random.value >= AudioData.ClipGroup13Delay) return;
		if (Time.time - _lastSwitchWeaponTime <= AudioData.ClipGroup13Duration) return;
		
		if (PlayAudio(_switchWeaponSoundList, 0)) _lastSwitchWeaponTime = Time.time;
	}
	
	/// <summary>
	/// A boss starts attacking: the crowd line may play once, at the start of the fight.
	/// </summary>
	virtual public void BattleBoss()
	{
		// The flag limits the crowd line to one attempt per fight until QuitBoss clears it. That
		// attempt can still fail its random chance or cooldown.
		if (_inBossBattle) return;
		_inBossBattle = true;
		PlayNewNPCCrowdSound();
	}
	
	virtual public void QuitBoss()
	{
		_inBossBattle = false;
	}
	
	virtual public void __n084fed08b978af4d7d196a74() { PlayWinSound(); }
	
	virtual public void __ndbc1b4c900ffe48d575b5da5() { PlayDieSound(); }
	
	protected bool _inBossBattle;
	
	#endregion
}
