using System;

/// <summary>
/// One game server of the server list: its id, and whether it is the recommended default.
/// </summary>
[Serializable]
public class ServerItem
{
	private int _serverId;

	private bool _isDefault;

	public ServerItem(int serverId, bool isDefault)
	{
		_serverId = serverId;
		_isDefault = isDefault;
	}

	public virtual int GetServerId()
	{
		return _serverId;
	}

	public virtual bool IsDefault()
	{
		return _isDefault;
	}
}
