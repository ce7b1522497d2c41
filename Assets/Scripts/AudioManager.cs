using System;
using UnityEngine;

/// <summary>
/// The sound of a level: its background music, chosen by the level design, and one audio source
/// per clip for the level's sound effects. The mute settings are re-read every frame, so a
/// change made in the pause dialog is heard at once.
/// </summary>
[Serializable]
public class AudioManager
{
	private bool _isMusicMute;

	private bool _isSoundMute;

	private bool _isCVMute;

	private int _backGroundMusicID;

	private GameObject _backGroundMusic;

	private AudioSource _backGroundMusicAudioSource;

	private AudioSource[] _soundList;

	public AudioManager(int audioID)
	{
		_backGroundMusicID = audioID;
		_isMusicMute = AudioGeneralLogicV2.IsMusicMuted();
		_isSoundMute = AudioGeneralLogicV2.IsSoundMuted();
		_isCVMute = AudioGeneralLogicV2.IsCvMuted();
		// ReservedIdA means the level has no background music.
		if (_backGroundMusicID != AudioData.ReservedIdA)
		{
			_backGroundMusic = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.BgmPaths[_backGroundMusicID]) as GameObject);
			_backGroundMusic.name = AudioData.BgmNames[_backGroundMusicID];
			_backGroundMusicAudioSource = (AudioSource)_backGroundMusic.GetComponent(typeof(AudioSource));
			_backGroundMusicAudioSource.loop = true;
		}
		_soundList = new AudioSource[AudioData.TotalClipCount];
		for (int i = 0; i < AudioData.TotalClipCount; i++)
			_soundList[i] = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.AllSoundPaths[i]) as GameObject)).GetComponent(typeof(AudioSource));
	}

	/// <summary>The level starts: its music begins unless music is muted.</summary>
	public virtual void __ndbc1b4c900ffe48d575b5da5()
	{
		if (!_isMusicMute && _backGroundMusicAudioSource != null && !_backGroundMusicAudioSource.isPlaying)
			_backGroundMusicAudioSource.Play();
	}

	/// <summary>Each frame of play: the mute settings are applied to the music.</summary>
	public virtual void __n36a9e7f1c95b82ffb99743e0()
	{
		_isMusicMute = AudioGeneralLogicV2.IsMusicMuted();
		_isSoundMute = AudioGeneralLogicV2.IsSoundMuted();
		_isCVMute = AudioGeneralLogicV2.IsCvMuted();
		if (_backGroundMusicAudioSource == null) return;
		if (_isMusicMute && _backGroundMusicAudioSource.isPlaying)
			_backGroundMusicAudioSource.Pause();
		else if (!_isMusicMute && !_backGroundMusicAudioSource.isPlaying)
			_backGroundMusicAudioSource.Play();
	}

	/// <summary>Clips from SoundIndex16 on are voices, muted with the voice setting.</summary>
	public virtual void PlaySound(int idx)
	{
		if (idx < 0 || idx >= _soundList.Length || _soundList[idx] == null) return;
		if (!(idx >= AudioData.SoundIndex16 ? _isCVMute : _isSoundMute))
			_soundList[idx].Play();
	}

	public virtual void PlayAudioByClipId(int clipId)
	{
		PlaySound(clipId);
	}
}
