/*
 * Loads up to two sound prefabs named in the inspector, parents them to this object in Awake, and
 * plays them on request unless sound is muted.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class MonoSoundContainer : MonoBehaviour
{
    public String SoundPrefabPath1;
    public bool Loop1;
    public String SoundPrefabPath2;
    public bool Loop2;

    private AudioSource _audioSource1;
    private AudioSource _audioSource2;

    public MonoSoundContainer()
    {
    }

    public virtual void Awake()
    {
        GameObject soundObject = null;

        // A null or empty path skips the slot and leaves its AudioSource null, so Play1 or Play2
        // must only be called for a configured slot.
        if (SoundPrefabPath1 != null)
            if (SoundPrefabPath1.Length > 0)
            {
                soundObject = ((Instantiate((AssetBundleDataV2.LoadAsset(SoundPrefabPath1) as GameObject))) as GameObject);
                soundObject.transform.parent = transform;
                _audioSource1 = (soundObject.GetComponent(typeof(AudioSource)) as AudioSource);
                // Loop flags are applied once here; changing them later has no effect on the
                // source.
                _audioSource1.loop = Loop1;
            }

        if (SoundPrefabPath2 != null)
            if (SoundPrefabPath2.Length > 0)
            {
                soundObject = ((Instantiate((AssetBundleDataV2.LoadAsset(SoundPrefabPath2) as GameObject))) as GameObject);
                soundObject.transform.parent = transform;
                _audioSource2 = (soundObject.GetComponent(typeof(AudioSource)) as AudioSource);
                _audioSource2.loop = Loop2;
            }
    }

    public virtual void Play1()
    {
        // Mute is read on each call, so toggling it takes effect on the next play.
        if (!(AudioGeneralLogicV2.IsSoundMuted()))
            _audioSource1.Play();
    }

    public virtual void Play2()
    {
        if (!(AudioGeneralLogicV2.IsSoundMuted()))
            _audioSource2.Play();
    }
}
