/*
 * Holds one buff as a type code and a float ratio, both set by the constructor and read back
 * through virtual getters; the static codes one to five are the type values a caller can pass in.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class InfiniteBuffMeta
{
    // 无限制假死
    [NonSerialized]
    public static int BuffTypeOne = 1;

    // 无限制攻击力增益
    [NonSerialized]
    public static int BuffTypeTwo = 2;

    // OnceABDef 一次绝对防御
    [NonSerialized]
    public static int BuffTypeThree = 3;

    // 减速
    [NonSerialized]
    public static int BuffTypeFour = 4;

    // 无限制NG
    [NonSerialized]
    public static int BuffTypeFive = 5;

    protected float _ratio;

    protected int _type;

    public InfiniteBuffMeta(int type, float ratio)
    {
        this._type = type;
        this._ratio = ratio;
    }

    #region 方法

    // Buff类型
    public virtual int GetBuffType()
    {
        return this._type;
    }


    public virtual float GetRatio()
    {
        return this._ratio;
    }

    // 显示出内容
    public virtual void LogBuff()
    {
        // Builds the text with Boo runtime concatenation, so type 2 with ratio 1.5 logs "Type: 2 ,
        // Ratio: 1.5", passing 9 as SuperDebug.Log's first argument.
        SuperDebug.Log(9, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Type: ", this._type), " , Ratio: "), this._ratio));
    }
    #endregion

}
