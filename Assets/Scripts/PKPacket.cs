/*
 * Two serializable records that are written to a WriteStream and read from a ReadStream field by
 * field. In each class, Serialize and Deserialize handle the same fields in the same order, and
 * they must stay in step for data to round-trip.
 */
using System;

[Serializable]
public class PKHistoryEventItem
{
	private long _ufromUID;

	private long _utoUID;

	private int _utime;

	private byte _ures;

	/// <summary>
	/// Every field starts at zero until Deserialize fills it.
	/// </summary>
	public PKHistoryEventItem()
	{
		_ufromUID = 0L;
		_utoUID = 0L;
		_utime = 0;
		_ures = 0;
	}

	public virtual void Serialize(WriteStream X)
	{
		X.Write(_ufromUID);
		X.Write(_utoUID);
		X.Write(_utime);
		X.Write(_ures);
	}

	/// <summary>
	/// Reads in Serialize's order; each call passes the current field, whose static type picks the
	/// Read overload, and stores the returned value.
	/// </summary>
	public virtual void Deserialize(ReadStream X)
	{
		_ufromUID = X.Read(_ufromUID);
		_utoUID = X.Read(_utoUID);
		_utime = X.Read(_utime);
		_ures = X.Read(_ures);
	}

	public virtual long GetFromUID()
	{
		return _ufromUID;
	}

	public virtual long GetToUID()
	{
		return _utoUID;
	}

	public virtual int GetTime()
	{
		return _utime;
	}

	public virtual byte GetResult()
	{
		return _ures;
	}
}

[Serializable]
public class PKInfoEventItem
{
	public int uUserId;

	public int uRank;

	public short uExpLevel;

	public short uStamina;

	public VAR_DATA_STRING vCostumeStat;

	public VAR_DATA_STRING vPossiveStat;

	public VAR_DATA_STRING vPossiveGrade;

	public VAR_DATA_STRING vWeaponStat;

	public VAR_DATA_STRING vWeaponGrade;

	public PKInfoEventItem()
	{
		uUserId = 0;
		// Rank starts at -1, while the other numeric fields start at 0.
		uRank = -1;
		uExpLevel = 0;
		uStamina = 0;
		vCostumeStat = new VAR_DATA_STRING();
		vPossiveStat = new VAR_DATA_STRING();
		vPossiveGrade = new VAR_DATA_STRING();
		vWeaponStat = new VAR_DATA_STRING();
		vWeaponGrade = new VAR_DATA_STRING();
	}

	/// <summary>
	/// Writes the four numbers and then the five VAR_DATA_STRING fields; Deserialize must read them
	/// in this same order.
	/// </summary>
	public virtual void Serialize(WriteStream X)
	{
		X.Write(uUserId);
		X.Write(uRank);
		X.Write(uExpLevel);
		X.Write(uStamina);
		X.Write(vCostumeStat);
		X.Write(vPossiveStat);
		X.Write(vPossiveGrade);
		X.Write(vWeaponStat);
		X.Write(vWeaponGrade);
	}

	public virtual void Deserialize(ReadStream X)
	{
		uUserId = X.Read(uUserId);
		uRank = X.Read(uRank);
		uExpLevel = X.Read(uExpLevel);
		uStamina = X.Read(uStamina);
		vCostumeStat = X.Read(vCostumeStat);
		vPossiveStat = X.Read(vPossiveStat);
		vPossiveGrade = X.Read(vPossiveGrade);
		vWeaponStat = X.Read(vWeaponStat);
		vWeaponGrade = X.Read(vWeaponGrade);
	}
}
