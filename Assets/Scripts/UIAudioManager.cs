/*
 * Owns the menu's background music object and one AudioSource instance per sound clip, and applies
 * the stored music, sound and voice mute settings to them. The constructor reads the settings,
 * reuses or creates the music object named for audioID, and loads all clips. Music starts only
 * when PlayBackgroundMusic or an unmute call requests it. Clip indices from SoundIndex16 upward
 * follow the voice flag, and lower indices follow the sound flag.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UIAudioManager
{
  private bool _isMusicMute;
  
  private bool _isSoundMute;
  
  private bool _isCVMute;
  
  private int _backGroundMusicID;
  
  private GameObject _backGroundMusic;
  
  private AudioSource _backGroundMusicAudioSource;
  
  private AudioSource[] _soundList;

  public UIAudioManager(int audioID)
	{
		_backGroundMusicID = audioID;
		_isMusicMute = AudioGeneralLogicV2.IsMusicMuted();
		_isSoundMute = AudioGeneralLogicV2.IsSoundMuted();
		_isCVMute = AudioGeneralLogicV2.IsCvMuted();
		// ReservedIdA means there is no background music, so both music fields stay null and the
		// music methods do nothing.
		if (_backGroundMusicID != AudioData.ReservedIdA)
		{
			// If an object with the track's name already exists in the scene, for example one kept
			// by KeepMusicAlive, it is reused instead of creating a second copy.
			if(GameObject.Find(AudioData.BgmNames[_backGroundMusicID]))
				_backGroundMusic = GameObject.Find(AudioData.BgmNames[_backGroundMusicID]);
			else
			{
				_backGroundMusic = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BgmPaths[_backGroundMusicID]) as GameObject);
				_backGroundMusic.name = AudioData.BgmNames[_backGroundMusicID];
			}
			_backGroundMusicAudioSource = (AudioSource)_backGroundMusic.GetComponent(typeof(AudioSource));
			_backGroundMusicAudioSource.loop = true;
		}
		else
		{
			_backGroundMusic = null;
			_backGroundMusicAudioSource = null;
		}
		ReloadSoundList();
	}

	public virtual void RefreshMuteState()
	{
		_isMusicMute = AudioGeneralLogicV2.IsMusicMuted();
		_isSoundMute = AudioGeneralLogicV2.IsSoundMuted();
		_isCVMute = AudioGeneralLogicV2.IsCvMuted();
		if(_isMusicMute)
		{
			StopBackgroundMusic();
		}
		else
		{
			PlayBackgroundMusic();
		}
	}

	public virtual void ReloadSoundList()
	{
		int i;
		// Earlier clip objects are destroyed before the array is rebuilt, so reloading does not
		// leave duplicate objects.
		if(!(_soundList == null))
		{
			i = 0;
			for (; i<_soundList.Length; i ++)
			{
				UnityEngine.Object.Destroy(_soundList[i].gameObject);
			}
		}
		_soundList = new AudioSource[AudioData.TotalClipCount];
		i = 0;
		for (; i<AudioData.TotalClipCount; i ++)
		{
			_soundList[i] = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.AllSoundPaths[i]) as GameObject)).GetComponent(typeof(AudioSource));
			_soundList[i].loop = false;
		}
	}

	public virtual void PlayBackgroundMusic()
	{
		if(!_isMusicMute)
		{
			// A track that is already playing keeps running and is not restarted.
			if(_backGroundMusicAudioSource && !_backGroundMusicAudioSource.isPlaying)
			{
				_backGroundMusicAudioSource.Play();
			}
		}
	}

	public virtual void StopBackgroundMusic()
	{
		if(_backGroundMusicAudioSource)
		{
			if(_backGroundMusicAudioSource.isPlaying)
			{
				_backGroundMusicAudioSource.Stop();
			}
		}
	}

  /// <summary>
  /// idx must be a valid clip index, from 0 to TotalClipCount - 1.
  /// </summary>
  public virtual void StopSound(int idx)
	{
		if(_soundList[idx].isPlaying)
		{
			_soundList[idx].Stop();
		}
  }

	public virtual void PlaySound(int idx)
	{
		if(!(idx >= AudioData.SoundIndex16 ? _isCVMute : _isSoundMute))
		{
			// A clip that is already playing is not restarted, so rapid taps do not stack the same
			// sound.
			if(_soundList[idx] != null && !_soundList[idx].isPlaying)
			{
				_soundList[idx].Play();
			}
		}
	}

	public virtual void PlayPersistentSound(int idx)
	{
		if(!(idx >= AudioData.SoundIndex16 ? _isCVMute : _isSoundMute))
		{
			// Unlike PlaySound, this restarts the clip even when it is playing, and marks its
			// object to survive scene loads.
			_soundList[idx].Play();
			UnityEngine.Object.DontDestroyOnLoad(_soundList[idx].gameObject);
		}
	}

	public virtual void ApplyActivation()
	{
	}

	public virtual void SetMusicMute(bool tf)
	{
		_isMusicMute = tf;
		AudioGeneralLogicV2.SetMusicMute(_isMusicMute);
		if (_isMusicMute)
		{
			StopBackgroundMusic();
		}
		else
		{
			PlayBackgroundMusic();
		}
	}

	public virtual void SetSoundMute(bool tf)
	{
		_isSoundMute = tf;
		AudioGeneralLogicV2.SetSoundMute(_isSoundMute);
	}

	public virtual void SetVoiceMute(bool tf)
	{
		// Only the in-memory flag changes; unlike the music and sound setters, nothing is written
		// through AudioGeneralLogicV2.
		_isCVMute = tf;
	}

	public virtual void KeepMusicAlive()
	{
		if(_backGroundMusic)
		{
			UnityEngine.Object.DontDestroyOnLoad(_backGroundMusic);
		}
	}

	public virtual void ReleaseBackgroundMusic()
	{
		if(_backGroundMusicAudioSource)
		{
			if(_backGroundMusicAudioSource.isPlaying)
			{
				_backGroundMusicAudioSource.Stop();
			}
		}
		_backGroundMusicAudioSource = null;
		if(_backGroundMusic)
		{
			// Because the music object is destroyed, a later manager for the same track
			// instantiates a new one.
			UnityEngine.Object.Destroy(_backGroundMusic);
			_backGroundMusic = null;
		}
	}
}
