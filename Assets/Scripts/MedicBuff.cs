/*
 * Heals a player by their HPR_VALUE every 10 seconds, with the first heal 10 seconds after the
 * buff starts, and expires when the player dies.
 */
using UnityEngine;

[System.Serializable]
public class MedicBuff : BasePlayerBuff
{
    protected static float HealCooldown = 10f;
    protected SafeFloat _healCD;

    public MedicBuff(BasicPlayer player) : base (10000000f, player, BuffData.BuffTypeId01)
    {
        _healCD = new SafeFloat(HealCooldown);
    }

    protected override void ApplyEffect()
    {
        if (_player.IsDead2())
            ExpireNow();
        else
        {
            _healCD.value = _healCD.value - Time.deltaTime;

            // The test is strictly below zero, so the heal fires on the first frame the countdown
            // passes 0 and the countdown then refills to 10.
            if (_healCD.value < 0)
            {
                _healCD.value = HealCooldown;

                _player.OnGet_Healed(_player.HPR_VALUE.value, true);
                _player.PlayMedicEffect();
            }
        }
    }
}
