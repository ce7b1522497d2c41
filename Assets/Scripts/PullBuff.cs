/*
 * Drags a player toward a fixed point on every apply until the player dies or is gone. ProcessPull
 * caps each move to a box around the last applied position and keeps z inside the level's bounds.
 * It then derives y from z and moves the player only the fraction of the way given by the clamped
 * pull scale.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class PullBuff : BasePlayerBuff
{
    private Vector3 _centerPosition;

    private float _blackHoleRange;

    private Vector3 _playerLastPosition;

    private float _pullPowerScale;

    public float PULL_GRAVITY_DEFULT;

    private BasicPlayer _buffAdder;

    public PullBuff(BasicPlayer player, float mBuffLifetime, float scale, Vector3 centerPosition, float pullGravityDefult)
        : base(mBuffLifetime, player, BuffData.BuffTypeId33)
    {
        {
            PULL_GRAVITY_DEFULT = 2.0f;
            _pullPowerScale = scale;
            _centerPosition = centerPosition;
            PULL_GRAVITY_DEFULT = pullGravityDefult;
            _playerLastPosition = _player.GetPosition();
            // The pull scale is clamped to 0..1, where 0 leaves the player in place and 1 takes
            // the full capped step.
            if (_pullPowerScale > 1.0f)
                _pullPowerScale = 1.0f;
            else if (_pullPowerScale < (0))
                _pullPowerScale = 0;
        }
    }

    public override void OnAdded()
    {
    }

    protected override void ApplyEffect()
    {
        if (_player == null || _player.IsDead2())
        {
            ExpireNow();
            return;
        }

        ProcessPull();
    }

    public override void Release()
    {
    }

    private void ProcessPull()
    {
        float calCenterX = _centerPosition.x;
        float calCenterZ = _centerPosition.z;
        // Example: with PULL_GRAVITY_DEFULT 2, center x 10 and last x 0, the target x is 2. With
        // scale 0.5 and the player at x 0, the player ends at x 1.
        if (!(Mathf.Abs(_centerPosition.x - _playerLastPosition.x) <= PULL_GRAVITY_DEFULT))
            calCenterX = _playerLastPosition.x + ((_centerPosition.x <= _playerLastPosition.x) ? -PULL_GRAVITY_DEFULT : PULL_GRAVITY_DEFULT);
        if (!(Mathf.Abs(_centerPosition.z - _playerLastPosition.z) <= PULL_GRAVITY_DEFULT))
            calCenterZ = _playerLastPosition.z + ((_centerPosition.z <= _playerLastPosition.z) ? -PULL_GRAVITY_DEFULT : PULL_GRAVITY_DEFULT);
        if (calCenterZ > MonoBasicLevel.levelManager.GetUpperZ())
            calCenterZ = MonoBasicLevel.levelManager.GetUpperZ();
        else if (calCenterZ < MonoBasicLevel.levelManager.GetLowerZ())
            calCenterZ = MonoBasicLevel.levelManager.GetLowerZ();
        // Height follows depth through LevelConstants.FieldOfViewTangent, and the applied position
        // becomes the reference for the next call.
        _playerLastPosition = new Vector3(calCenterX, calCenterZ * LevelConstants.FieldOfViewTangent, calCenterZ);
        Vector3 playerPos = _player.GetPosition();
        _playerLastPosition = playerPos + (_pullPowerScale * (_playerLastPosition - playerPos));
        _player.SetPosition(_playerLastPosition);
    }
}
