/*
 * Pulls an NPC towards a black hole's centre each frame while the NPC stays within the hole's
 * range. Each step moves at most MaxStepDistance per axis, keeps the depth inside the level's
 * bounds and derives height from depth. The step is then scaled by the pull strength. Construction
 * raises the adding player's stack count and Release lowers it again.
 */
using System;
using UnityEngine;
using Combat;
[Serializable]
public class NPCBlackHoleBuff : BaseNPCBuff
{
    [NonSerialized]
    public static float MaxStepDistance = 2f;

    private Vector3 _centerPosition;    //黑洞中心
    private float _blackHoleRange;      //黑洞效果范围
    /// <summary>
    /// Holds the position the previous pull placed the NPC at, and each step's limit is measured
    /// from it.
    /// </summary>
    private Vector3 _npcLastPosition;   //NPC上一帧的位置
    private float _pullPowerScale;    //拉力强度
    private BasicPlayer _buffAdder;

    public NPCBlackHoleBuff(BaseNPC npc, BlackHoleArea blackHole, float persistTime, float pullPowerScale)
        : base(persistTime, npc, BuffData.BuffTypeId20)
    {
        _centerPosition = blackHole.GetPosition();
        _blackHoleRange = blackHole.GetBlackholeRange();
        // Each pulled NPC adds one to the stack skill's count; Release takes it back off.
        _buffAdder = blackHole.GetNextCombo() as BasicPlayer;
        if (_buffAdder != null)
            if (_buffAdder.GetBlackHoleStackSkill() != null)
                _buffAdder.GetBlackHoleStackSkill()._stackNumber.value++;

        _npcLastPosition = npc.GetPosition();
        _pullPowerScale = pullPowerScale;
        // Clamps the pull strength to the range 0 to 1, so 1.5 becomes 1 and -0.2 becomes 0.
        if (_pullPowerScale > 1)
            _pullPowerScale = 1;
        else if (_pullPowerScale < 0)
            _pullPowerScale = 0;
    }

    public override void OnAdded()
    {
    }

    protected override void ApplyEffect()
    {
        if (_npc == null || _npc.IsKilled())
        {
            ExpireNow();  //如果NPC为空或者已经不是IsAlive状态则退出
            return;
        }

        // The distance is three-dimensional, so height counts towards the range as well.
        float distance = Vector3.Distance(_npc.GetPosition(), _centerPosition);
        if (distance > _blackHoleRange)
            ExpireNow();
        else
            PullToBlackHole();
    }

    //清除这个Buff的时候要把BlackHole的数量减一
    public override void Release()
    {
        if (_buffAdder != null)
            if (_buffAdder.GetBlackHoleStackSkill() != null)
            {
                _buffAdder.GetBlackHoleStackSkill()._stackNumber.value--;
                // The count never goes below zero, even if Release runs more times than the
                // constructor incremented it.
                if (_buffAdder.GetBlackHoleStackSkill()._stackNumber.value < 0)
                    _buffAdder.GetBlackHoleStackSkill()._stackNumber.value = 0;
            }
    }

    private void PullToBlackHole()
    {
        float tmpX = _centerPosition.x;
        // Despite the name, tmpY holds the z (depth) coordinate.
        float tmpY = _centerPosition.z;

        //NPC被黑洞拉走的速度有上限	
        if (Mathf.Abs(_centerPosition.x - _npcLastPosition.x) > MaxStepDistance)
            tmpX = _npcLastPosition.x + (_centerPosition.x > _npcLastPosition.x ? 1 : -1) * MaxStepDistance;

        if (Mathf.Abs(_centerPosition.z - _npcLastPosition.z) > MaxStepDistance)
            tmpY = _npcLastPosition.z + (_centerPosition.z > _npcLastPosition.z ? 1 : -1) * MaxStepDistance;

        if (tmpY > MonoBasicLevel.levelManager.GetUpperZ())
            tmpY = MonoBasicLevel.levelManager.GetUpperZ();
        else if (tmpY < MonoBasicLevel.levelManager.GetLowerZ())
            tmpY = MonoBasicLevel.levelManager.GetLowerZ();

        // Height is derived from depth times the field-of-view tangent, so the NPC stays on the
        // ground plane.
        _npcLastPosition = new Vector3(tmpX, tmpY * LevelConstants.FieldOfViewTangent, tmpY);

        Vector3 originPosition = _npc.GetPosition();

        if (_npc.GetMoveSpeed() != 0) //判断是否可以移动
            _npcLastPosition = originPosition + _pullPowerScale * (_npcLastPosition - originPosition);

        _npc.SetPosition(_npcLastPosition);
    }
}
