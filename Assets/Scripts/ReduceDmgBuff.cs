/*
 * Holds the player's damage-reduction ratio at no less than this buff's value on each apply, and
 * clears it to 0 on release.
 */
using System;
using UnityEngine;


[Serializable]
public class ReduceDmgBuff : BasePlayerBuff
{
    private SafeFloat _reduceDmgRatio;

    public ReduceDmgBuff(BasicPlayer player, float mReduceDmgRatio, float mBuffLifetime)
        : base(mBuffLifetime, player, BuffData.BuffTypeId25) => _reduceDmgRatio = new SafeFloat(mReduceDmgRatio);

    /// <summary>
    /// Example: a player ratio of 0.3 with a buff ratio of 0.2 stays at 0.3.
    /// </summary>
    protected override void ApplyEffect() => _player.REDUCE_DMG_RATIO.value = Mathf.Max(_reduceDmgRatio.value, _player.REDUCE_DMG_RATIO.value);

    public override void Release() => _player.REDUCE_DMG_RATIO.value = 0;
}
