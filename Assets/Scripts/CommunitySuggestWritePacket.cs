/*
 * Outgoing packet under command 125 that declares no fields of its own.
 */
using System;

[Serializable]
public class CommunitySuggestWritePacket : BaseNormalPacket
{
	public CommunitySuggestWritePacket()
		: base(CommandType.CommandCode125)
	{
	}
}
