/*
 * Grants a player a freeze time-up value and circles one pooled ice particle around them until
 * they are no longer alive. ApplyEffect writes the value each frame and calls UpdateBalls. Release
 * zeroes the value and returns the particles. OnActivated returns the particles and forgets them,
 * so the next UpdateBalls spawns fresh ones.
 */
using UnityEngine;
using Combat;

[System.Serializable]
public class IceBlessingBuff : BasePlayerBuff
{
    protected SafeFloat _setFreezeTimeUp;

	private BaseShurikenParticle[] _particleEffect;
    private int _ballNumbers;

    public IceBlessingBuff(BasicPlayer player, float setFreezeTimeUp) : base (9999999, player, BuffData.BuffTypeId27)
    {
        _setFreezeTimeUp = new SafeFloat(0);

        _setFreezeTimeUp.value = setFreezeTimeUp;

        _ballNumbers = 1;

        _particleEffect = new BaseShurikenParticle[_ballNumbers];
    }

    protected override void ApplyEffect()
    {
        // Overwrites any existing value instead of combining with it, and repeats this every frame
        // until Release sets it to 0.
        _player.FREEZE_CNT_TIME_UP.value = _setFreezeTimeUp.value;

        UpdateBalls();

        if (!_player.IsAlive())
            ExpireNow();
    }

    public virtual void UpdateBalls()
    {
        for (int i = 0; i < _ballNumbers; i++)
        {
            BaseShurikenParticle tIceBlessingParticle = null;
            if (_particleEffect[i] == null)
            {
                Vector3 ballPos = _player.GetPosition();
                ballPos.y += 70;
                tIceBlessingParticle = MonoBasicLevel.levelManager.GetShurikenParticleManager().SpawnParticle(ShurikenParticleData.IceBlessingParticle, ballPos);
                _particleEffect[i] = tIceBlessingParticle;
            }

            tIceBlessingParticle = _particleEffect[i];
            if (tIceBlessingParticle == null)
                continue;

            float ballSpeed = Time.time * 0.5f;
            Vector3 eulerAngle = new Vector3();
            // Orbit of radius 120 whose angles grow with Time.time. At Time.time 1, ballSpeed is
            // 0.5, giving yaw 180 and roll 60, which turns (120,0,0) into about (-60,104,0). The y
            // is then scaled by 0.3 (about 31) and raised by 90, leaving the ball near (-60,121)
            // from the player.
            eulerAngle = (Quaternion.Euler(0, ((360 * ballSpeed) % 360), (120 * ballSpeed) % 360) * Vector3.right * (120));

            eulerAngle.y *= 0.3f;

            tIceBlessingParticle.GetTransform().position = _player.GetPosition() + eulerAngle;
            tIceBlessingParticle.GetTransform().position = tIceBlessingParticle.GetTransform().position.SetPosY(tIceBlessingParticle.GetTransform().position.y + 90);
        }
    }

    public override void Release()
    {
        _player.FREEZE_CNT_TIME_UP.value = (0);
        for (int i = 0; i < _ballNumbers; i++)
            if (_particleEffect[i] != null)
                _particleEffect[i].ReturnToPool();
    }

    public override void OnActivated()
    {
        for (int i = 0; i < _ballNumbers; i++)
            if (_particleEffect[i] != null)
            {
                _particleEffect[i].ReturnToPool();
                _particleEffect[i] = null;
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
