/*
 * Each second, deals damage to a player equal to DE_HPR_RATIO times their max HP until they die; a
 * ratio of 0.02 and max HP of 1000 give 20 per tick before modifiers.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBleedBuff : BasePlayerBuff
{
    protected static float BleedInterval = 1f;
    protected float _bleedCD ;

    public PlayerBleedBuff(BasicPlayer player) : base (10000000f, player, BuffData.BuffTypeId19)
    {
        _bleedCD = BleedInterval;
    }

    protected override void ApplyEffect()
    {
        if (_player.IsDead2())
            ExpireNow();
        else
        {
            _bleedCD -= Time.deltaTime;

            if (_bleedCD < 0)
            {
                _bleedCD = BleedInterval;

                // No combo source is passed, and the modified attack goes to the player's own
                // IsValid with this buff as source.
                bool isCriticalMiss = _player.IsValid(this, DataLogicV2.ApplyAttackModifiers(new AttackData(null, _player.DE_HPR_RATIO.value * _player.GetMaxHp(), !_player.IsPlayer(), false, 0, 0, 0, 1, 15, 2, 0, 0)));
            }
        }
    }
}
