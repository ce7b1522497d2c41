using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives flying NPCs a shadow drawn on the ground under them. Shadows come from the level's
/// particle manager; the ones handed out are kept so the finished ones can be dropped.
/// </summary>
[Serializable]
public class ScreenSpaceShadowManager
{
    private List<ShadowParticle> _shadows;

    public ScreenSpaceShadowManager()
    {
        _shadows = new List<ShadowParticle>();
    }

    /// <summary>A shadow under owner, scaled by rate; turnWithOwner mirrors it when the owner turns.</summary>
    public virtual ShadowParticle _CreateSpriteShadow(Transform owner, float rate, bool turnWithOwner)
    {
        _shadows.RemoveAll(s => s == null || s.IsFinished());
        ShadowParticle shadow = MonoBasicLevel.levelManager.GetParticleManager().AddShadow(owner, rate, turnWithOwner);
        _shadows.Add(shadow);
        return shadow;
    }
}
