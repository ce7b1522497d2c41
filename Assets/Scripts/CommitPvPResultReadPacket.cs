/*
 * Incoming packet under command 169 that declares no fields of its own.
 */
using System;

[Serializable]
public class CommitPvPResultReadPacket : BaseNormalPacket
{
	public CommitPvPResultReadPacket()
		: base((short)CommandType.CommandCode169)
	{
	}
}
