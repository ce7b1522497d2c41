/*
 * Keeps one pooled music particle pinned 80 units above the player and moves it there every frame
 * in ApplyEffect; Release and OnActivated both return it to the pool and null the field.
 */
using UnityEngine;
using Combat;

/// <summary>
/// Music visual 80 units above the player; lasts until expired.
/// </summary>
[System.Serializable]
public class LiveMusicBuff : BasePlayerBuff
{
    private BaseShurikenParticle _particleEffect;

    public LiveMusicBuff(BasicPlayer player) : base (9999999, player, BuffData.BuffTypeId29)
    {
    }

    protected override void ApplyEffect()
    {
        // Spawned lazily, so the first frame, and any frame after OnActivated has cleared the
        // field, takes a new particle from the pool.
        if (_particleEffect == null)
            _particleEffect = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.LiveMusicParticle, _player.GetPosition());

        _particleEffect.GetTransform().position = _player.GetPosition();
        _particleEffect.GetTransform().position = _particleEffect.GetTransform().position.SetPosY(_particleEffect.GetTransform().position.y + 80);

        // Same rule as the pumpkin: expires once the player is no longer alive.
        if (!_player.IsAlive())
            ExpireNow();
    }

    public override void Release()
    {
        if (_particleEffect != null)
        {
            _particleEffect.ReturnToPool();
            // Nulling the field stops a later Release or OnActivated from returning the same
            // particle to the pool twice.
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
