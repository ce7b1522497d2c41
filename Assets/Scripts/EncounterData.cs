/// <summary>
/// Reads encounter records from a ReadStream: a short encounter id, a byte count, then that many
/// rare drops, each a type byte, an id short and a level byte, read in that order. CopyFrom builds
/// new drop objects, so a copy shares none with its source.
/// </summary>
[System.Serializable]
public class EncounterRareDrop 
{
	public byte rareDropType;
	public short rareDropID;
	public byte rareDropLevel;
	
	
	public virtual void Read(ReadStream stream)
	{
		rareDropType = stream.Read(rareDropType);
		rareDropID = stream.Read(rareDropID);
		rareDropLevel = stream.Read(rareDropLevel);
	}
	
	public override string ToString()
	{
		return string.Format("({0}, {1}, {2})", rareDropType, rareDropID, rareDropLevel);
	}
	
	public virtual void CopyFrom(EncounterRareDrop from)
	{
		this.rareDropType = from.rareDropType;
		this.rareDropID = from.rareDropID;
		this.rareDropLevel = from.rareDropLevel;
	}
	
}



[System.Serializable]
public class EncounterData 
{
	public short encounterID;
	public EncounterRareDrop[] rareDrops;
	
	
	
	public virtual void Read(ReadStream stream)
	{
		encounterID = stream.Read(encounterID);
		
		byte rareDropNum = default(byte);
		rareDropNum = stream.Read(rareDropNum);
		// The count is a byte, so at most 255 drops; zero gives an empty array.
		rareDrops = new EncounterRareDrop[rareDropNum];
		for(int i=0; i<rareDropNum; ++i) 
		{
			rareDrops[i] = new EncounterRareDrop();
			rareDrops[i].Read(stream);
		}
	}
	public override string ToString()
	{
		string ret = "encounterID: " + encounterID + " drops: ";
		for(int i=0; i<rareDrops.Length; ++i) 
		{
			// Drops are appended with no separator between them.
			ret += rareDrops[i].ToString();
		}
		return ret;
	}
	
	public virtual void CopyFrom(EncounterData from) 
	{
		this.encounterID = from.encounterID;
		// The source's rareDrops must be non-null.
		this.rareDrops = new EncounterRareDrop[from.rareDrops.Length];
		for(int i=0; i<this.rareDrops.Length; ++i) 
		{
			this.rareDrops[i] = new EncounterRareDrop();
			this.rareDrops[i].CopyFrom(from.rareDrops[i]);
		}
	}
}
