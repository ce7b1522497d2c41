/*
 * Carries everything needed to spawn one NPC at a set level time: type, spawn X and Z, skip flag,
 * runtime and unique IDs, mirror flag, and lists of elite types, drops and equipment. Every value
 * is set once by the constructor and only read back through virtual getters. CompareByCreateTime
 * lets a list of these entries be sorted so spawns come out in ascending time order.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ToCreateNPCMeta
{
    #region 字段

    // 创建时间：关卡运行到此时刻时创建怪物
    private float _createTime;

    // 此次出现的怪物是哪一类型的怪物, NPC的ID
    private int _typeID;

    // 此次出现的怪物所在的X位置信息
    private float _bornX;

    // 此次出现的怪物所在的Z位置信息
    private float _bornZ;

    // 此次出现怪物的时候, 不用生成
    private bool _skipBorn;

    // 精英怪物的类型列表
    private List<int> _eliteTypeList;

    // 掉落物品ID的列表
    private List<int> _dropList;

    // 是否为镜像敌人
    private bool _isMirror;

    // 唯一ID标识
    private int _uniqueID;

    // 装备类型列表
    private List<int> _equipTypeList;

    // 装备ID
    private List<int> _equipIDList;

    // 装备等级
    private List<int> _equipLevelList;

    // 此次出现怪物的 runtimeID
    private int _runtimeID;

    #endregion

    #region 构造函数 类构造器

    /// <summary>
    /// The five lists are stored by reference, not copied, so later changes made by the caller or
    /// through the getters show up in this entry; the three equipment lists are kept exactly as
    /// given, with no length check between them.
    /// </summary>
    public ToCreateNPCMeta(float createTime, int typeID, float bornX, float bornZ, bool skipBorn, int runtimeID
                           , List<int> eliteTypeList, List<int> dropList, List<int> equipTypeList, List<int> equipIDList, List<int> equipLevelList, bool isMirror, int id)
    {
        _createTime = createTime;
        _typeID = typeID;
        _bornX = bornX;
        _bornZ = bornZ;
        _skipBorn = skipBorn;
        _runtimeID = runtimeID;
        _eliteTypeList = eliteTypeList;
        _dropList = dropList;
        _equipTypeList = equipTypeList;
        _equipIDList = equipIDList;
        _equipLevelList = equipLevelList;
        _isMirror = isMirror;
        _uniqueID = id;
    }

    // 优先级排序规则
    public static int CompareByCreateTime(ToCreateNPCMeta T_a, ToCreateNPCMeta T_b)
    {
        // The exact create times are compared, so sorting keeps entries in exact time order.
        return T_a.GetCreateTime().CompareTo(T_b.GetCreateTime());
    }
    #endregion

    #region 方法
    // 返回的创建时间——当等到关卡运行到此时刻时，开始自动创建怪物
    public virtual float GetCreateTime()
    {
        return this._createTime;
    }

    public virtual int GetTypeID()
    {
        return this._typeID;
    }

    // 返回出怪点的 X 值
    public virtual float GetBornX()
    {
        return this._bornX;
    }

    // 返回出怪点的 Z 值
    public virtual float GetBornZ()
    {
        return this._bornZ;
    }

    // 新手关卡使用的，默认为false
    public virtual bool IsSkipBorn()
    {
        return this._skipBorn;
    }

    public virtual int GetRuntimeID()
    {
        return this._runtimeID;
    }

    // 获得精英类型列表
    public virtual List<int> GetEliteTypeList()
    {
        // Returns the stored list itself, so edits made through it change this entry.
        return this._eliteTypeList;
    }

    // 获得掉落物品ID的列表
    public virtual List<int> GetDropList()
    {
        return this._dropList;
    }

    // 获得装备类型列表
    public virtual List<int> GetEquipTypeList()
    {
        return this._equipTypeList;
    }

    // 获得装备ID列表
    public virtual List<int> GetEquipIDList()
    {
        return this._equipIDList;
    }

    // 获得装备等级列表
    public virtual List<int> GetEquipLevelList()
    {
        return this._equipLevelList;
    }

    // 是否为镜像敌人
    public virtual bool IsMirror()
    {
        return this._isMirror;
    }

    // 获得唯一ID标识
    public virtual int GetUniqueID()
    {
        return this._uniqueID;
    }

    #endregion
}
