using System;

/// <summary>
/// The community of the player; id 0 and an empty record when the player has none.
/// </summary>
[Serializable]
public class SyncCommunityIDPacket : BaseNormalPacket
{
	private int _communityId;

	private byte _openLightAwardCount;

	private CommunityItem _community;

	public SyncCommunityIDPacket()
		: base(CommandType.CommandCode112)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_communityId = stream.Read(_communityId);
		_openLightAwardCount = stream.Read(_openLightAwardCount);
		_community = SearchCommunityReadPacket.ReadCommunity(stream);
	}

	public virtual int GetCommunityId()
	{
		return _communityId;
	}

	public virtual int GetOpenLightAwardCount()
	{
		return _openLightAwardCount;
	}

	public virtual CommunityItem GetCommunity()
	{
		return _community;
	}
}
