/*
 * Shows a pooled pumpkin particle beside a player for as long as the player is alive. ApplyEffect
 * spawns the particle on first use and repositions it every frame, and Release or OnActivated hand
 * it back to the pool.
 */
using UnityEngine;
using Combat;

[System.Serializable]
public class HalloweenPumpkinBuff : BasePlayerBuff
{
    private BaseShurikenParticle _particleEffect;

    /// <summary>
    /// The base lifetime is 9999999, so expiry comes from the alive check in ApplyEffect.
    /// </summary>
    public HalloweenPumpkinBuff(BasicPlayer player) : base (9999999, player, BuffData.BuffTypeId35)
    {
    }

    protected override void ApplyEffect()
    {
        if (_particleEffect == null)
            _particleEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.HalloweenPumpkinParticle, _player.GetPosition());

        // The particle sits 150 above the player, 80 to the right when IsPlayer() is true and 80
        // to the left otherwise; a player at (0,0) puts it at (80,150).
        _particleEffect.GetTransform().position = _player.GetPosition();
        _particleEffect.GetTransform().position = _particleEffect.GetTransform().position.SetPosY(_particleEffect.GetTransform().position.y + 150);
        _particleEffect.GetTransform().position = _particleEffect.GetTransform().position.SetPosX(_particleEffect.GetTransform().position.x + (_player.IsPlayer() ? 80 : -80));

        // Expires once the player is not alive, so the particle only stays while IsAlive() is true.
        if (!_player.IsAlive())
            ExpireNow();
    }

    public override void Release()
    {
        if (_particleEffect != null)
        {
            // Nulling after the return stops later calls from moving or returning a particle the
            // pool now owns.
            _particleEffect.ReturnToPool();
            _particleEffect = null;
        }
    }

    public override void OnActivated()
    {
        if (_particleEffect != null)
        {
            _particleEffect.ReturnToPool();
            _particleEffect = null;
        }
    }

    public override void OnPause()
    {
    } 

    public override void OnResume()
    {
    }

    public virtual IComboChain GetDamageSource() => _player as IComboChain;
}
