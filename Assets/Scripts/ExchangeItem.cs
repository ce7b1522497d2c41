/// <summary>
/// Holds seven integer values for one exchange entry, each wrapped in a SafeInt at construction and
/// read back through a virtual getter; there are no setters, so values stay as constructed.
/// </summary>
[System.Serializable]
public class ExchangeItem
{
    private SafeInt _id;
    private SafeInt _equipID;
    private SafeInt _equipLevel;
    private SafeInt _coin;
    private SafeInt _num;
    private SafeInt _star;
    private SafeInt _awardType;

    /// <summary>
    /// Arguments map one-to-one onto the fields, in order.
    /// </summary>
    public ExchangeItem(int id, int equipID, int equipLevel, int coin, int num, int star, int awardType)
    {
        _id = new SafeInt(id);
        _equipID = new SafeInt(equipID);
        _equipLevel = new SafeInt(equipLevel);
        _coin = new SafeInt(coin);
        _num = new SafeInt(num);
        _star = new SafeInt(star);
        _awardType = new SafeInt(awardType);
    }

    /// <summary>
    /// Getters are virtual, so a subclass may override what is returned.
    /// </summary>
    public virtual int GetId()
    {
        return _id.value;
    }

    public virtual int GetEquipId()
    {
        return _equipID.value;
    }

    public virtual int GetEquipLevel()
    {
        return _equipLevel.value;
    }

    public virtual int GetCoin()
    {
        return _coin.value;
    }

    public virtual int GetNum()
    {
        return _num.value;
    }

    public virtual int GetStar()
    {
        return _star.value;
    }

    public virtual int GetAwardType()
    {
        return _awardType.value;
    }
}
