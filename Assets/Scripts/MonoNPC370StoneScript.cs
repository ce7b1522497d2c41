using System;
using UnityEngine;

/// <summary>
/// Sits on the fox stone's view and passes the animation events of its clips on to the stone.
/// Init must run before any event arrives.
/// </summary>
[System.Serializable]
public class MonoNPC370StoneScript : MonoBehaviour
{
    [NonSerialized]
    private NPC370Stone _boss;

    public virtual void Init(NPC370Stone boss)
    {
        _boss = boss;
    }

    public virtual void OnLand()
    {
        _boss.PlayLandSound();
    }

    public virtual void OnHeartSpeed(float value)
    {
        _boss.HeartSoundSpeed(value);
    }

    public virtual void OnTransState(int tag)
    {
        _boss.TransState(tag);
    }

    public virtual void OnDestroyMark()
    {
        _boss.MarkForDestroy();
    }
}
