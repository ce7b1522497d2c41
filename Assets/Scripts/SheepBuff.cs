/*
 * Turns a character into a sheep for the buff's lifetime. OnAdded spawns a sheep model and a
 * sound, and sets the player's y scale to 0. ApplyEffect slows the player, keeps the sheep on it,
 * and feeds it a random offset that changes every 1 to 1.5 seconds. Release restores the player
 * and destroys both spawned objects, and a dead player ends the buff at once.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


[Serializable]
public class SheepBuff : BasePlayerBuff
{
    // 位置
    public Vector3 _randPosition;

    // 位置变化间隔
    public float _changePositionTime;

    // 羊模型
    protected Transform _sheepShape;

    protected AudioSource _audioSource;

    protected float _playSoundTimeLeft;

    protected float _scale;

    public SheepBuff(BasicPlayer player, float mBuffLifeTime)
        : base(mBuffLifeTime, player, BuffData.BuffTypeId12) => _scale = 1f;

    public override void OnAdded()
    {
        _player.UpdateCurrentWeapon();
        _sheepShape = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/SheepNPC"))).transform;
        _sheepShape.position = _player.GetPosition();
        var tempScale = _sheepShape.localScale.z;
        var temp = _sheepShape.localScale;
        // The sheep's scale is made uniform from its z scale, then multiplied by _scale, which is
        // 1.
        temp.y = temp.x = temp.z = tempScale;
        _sheepShape.localScale = temp;
        _sheepShape.localScale *= _scale;
        var x = 0;
        var y = _player.GetTransform().localScale;
        y.y = x;
        _player.GetTransform().localScale = y;
        _changePositionTime = 0;
        // Each offset component is drawn from -100 to 100.
        _randPosition = new Vector3(Random.value * 200 - 100, Random.value * 200 - 100, Random.value * 200 - 100);
        _audioSource = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.SheepSound) as GameObject)).GetComponent(typeof(AudioSource));
        _audioSource.loop = false;
        // The sound waits a random 0 to 1 seconds before playing.
        _playSoundTimeLeft = Random.value;
    }

    protected override void ApplyEffect()
    {
        if (_player.IsDead2())
        {
            _sheepShape.localScale = Vector3.zero;
            ExpireNow();
        }
        else
        {
            _player.BUFF_SHEEP_SLOW_RATIO.value = 0.5f;
            _sheepShape.position = _player.GetPosition();
            // Non-player characters get a negative x scale, mirroring the sheep.
            float tempNum = !_player.IsPlayer() ? -_sheepShape.localScale.z : _sheepShape.localScale.z;
            var leftPos = _sheepShape.localScale;
            leftPos.x = tempNum;
            _sheepShape.localScale = leftPos;
            _changePositionTime -= Time.deltaTime;
            if (_changePositionTime < (0))
            {
                // Example: a Random.value of 0.4 schedules the next offset change in 1.2 seconds.
                _changePositionTime = (1) + Random.value / 2;
                _randPosition = new Vector3(Random.value * 200 - 100, Random.value * 200 - 100, Random.value * 200 - 100);
            }
            _player.SetRandomPosition(_randPosition);
            // The sound gets only one attempt. Once the timer drops below zero, this outer check
            // fails, so a sound that is muted or already playing at that moment is not retried.
            if (_playSoundTimeLeft >= (0))
                if ((_playSoundTimeLeft -= Time.deltaTime) < (0))
                    if (!_audioSource.isPlaying)
                        if (!AudioGeneralLogicV2.IsSoundMuted())
                            _audioSource.Play();
        }
    }

    public override void Release()
    {
        MonoBasicLevel.levelManager.GetParticleManager().AddBornEffect(_player.GetPosition(), false);

        _player.BUFF_SHEEP_SLOW_RATIO.value = 0;
        float faceDir = _player.GetTransform().localScale.z;
        var tempPos = _player.GetTransform().localScale;
        // The player's y scale, zeroed in OnAdded, is restored from its z scale.
        tempPos.y = faceDir;
        _player.GetTransform().localScale = tempPos;
        _player.SetRandomPosition(Vector3.zero);
        var tempNum = 0;
        var tempScale = _sheepShape.localScale;
        tempScale.y = tempNum;
        _sheepShape.localScale = tempScale;
        tempScale = _sheepShape.localScale;
        tempScale.x = tempNum;
        _sheepShape.localScale = tempScale;
        UnityEngine.Object.Destroy(_sheepShape.gameObject);
        UnityEngine.Object.Destroy(_audioSource.gameObject);
    }
}
