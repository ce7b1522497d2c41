/*
 * Pairs a Boo callable with the distance at which it belongs, so that a list of such pairs can be
 * sorted by distance.
 */
using System;
using Boo.Lang;

[Serializable]
public class ToCreatePatternMeta
{
    #region 字段

    // 此次的模式处理在哪一距离开始
    private float _createDistance;

    // 模式的具体调用信息
    private ICallable _patternCallBack;
    #endregion

    #region 构造函数 类构造器

    /// <summary>
    /// The createTime argument is stored as the create distance.
    /// </summary>
    public ToCreatePatternMeta(float createTime, ICallable patternCallBack)
    {
        _createDistance = createTime;
        _patternCallBack = patternCallBack;
    }

    // 按创建距离排序的比较规则
    public static int CompareByCreateDistance(ToCreatePatternMeta T_a, ToCreatePatternMeta T_b)
    {
        // Compares the exact distances: 10.4 sorts before 10.9, so close entries keep their
        // distance order.
        return T_a.GetCreateDistance().CompareTo(T_b.GetCreateDistance());
    }
    #endregion

    #region 方法

    public virtual float GetCreateDistance()
    {
        return this._createDistance;
    }

    /// <summary>
    /// Returns the stored callable as given; it is not invoked here.
    /// </summary>
    public virtual ICallable GetPatternCallBack()
    {
        return this._patternCallBack;
    }

    #endregion
}
