/*
 * Builds the login request from a device UUID, device type, game version, device model and
 * timestamp. It reads back the UUID the server returns. The sending constructor encodes both
 * strings as UTF-8 into fields of 50 bytes, cutting the device model to 50 bytes first. On the
 * reply, Deserialize keeps the raw receive buffer so GetRecvId can take the ID from the header
 * instead of the body.
 */
using System;
using System.Text;

[Serializable]
public class PlayerLoginPacket : BaseNormalPacket
{
	private DATA_STRING _strUUID;

	private DATA_STRING _strDeviceModel;

	private byte _uDeviceType;

	private short _uGameVer;

	private int _tokenTimeStamp;

	private byte[] _recvBuff;

	private DATA_STRING _recvUUID;

	private string _recvUUIDStr;

	/// <summary>
	/// Both limits are set in each constructor behind _limitsInitialized. That flag is an instance
	/// field, so it is false at construction and the values are set every time.
	/// </summary>
	private int LIMIT_MAX_TOKEN_LEN;

	private int LIMIT_MAX_DEVICE_MODEL_LEN;

	private bool _limitsInitialized;

	public PlayerLoginPacket(string uuid, byte device_type, short version, string device_model, int time)
		: base(CommandType.CommandCode1)
	{
		if (!_limitsInitialized)
		{
			LIMIT_MAX_TOKEN_LEN = 50;
			LIMIT_MAX_DEVICE_MODEL_LEN = 50;
			_limitsInitialized = true;
		}
		UTF8Encoding u = new UTF8Encoding();
		// The UUID bytes are passed at their full length without the trimming the model gets.
		byte[] u_array = u.GetBytes(uuid);
		_strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_LEN);
		_strUUID.SetData(u_array, (short)u_array.Length);
		u_array = u.GetBytes(device_model);
		// Only the first 50 bytes are kept; for example, a 60-byte model name loses its last 10
		// bytes. The cut is by byte, not by character.
		if (u_array.Length > LIMIT_MAX_DEVICE_MODEL_LEN)
		{
			byte[] temp = u_array;
			u_array = new byte[LIMIT_MAX_DEVICE_MODEL_LEN];
			for (int i = 0; i < LIMIT_MAX_DEVICE_MODEL_LEN; i++)
			{
				u_array[i] = temp[i];
			}
		}
		_strDeviceModel = new DATA_STRING(LIMIT_MAX_DEVICE_MODEL_LEN);
		_strDeviceModel.SetData(u_array, (short)u_array.Length);
		_uDeviceType = device_type;
		_uGameVer = version;
		_tokenTimeStamp = time;
	}

	public PlayerLoginPacket()
		: base(CommandType.CommandCode1)
	{
		if (!_limitsInitialized)
		{
			LIMIT_MAX_TOKEN_LEN = 50;
			LIMIT_MAX_DEVICE_MODEL_LEN = 50;
			_limitsInitialized = true;
		}
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_strUUID);
		stream.Write(_uDeviceType);
		stream.Write(_uGameVer);
		stream.Write(_strDeviceModel);
		stream.Write(_tokenTimeStamp);
	}

	/// <summary>
	/// The answer carries the player id in its header and the account uuid in its body.
	/// </summary>
	public override void Deserialize(ReadStream stream)
	{
		// Stored before the body is read so GetRecvId can parse the header later from the same
		// bytes.
		_recvBuff = stream.GetBuffer();
		_recvUUID = stream.Read(new DATA_STRING(LIMIT_MAX_TOKEN_LEN));
		_recvUUIDStr = ToText(_recvUUID);
	}

	public override long GetRecvId()
	{
		// Reads the 8-byte field at ProtocolHead.IdOffset of the stored buffer. It gives a result
		// only after Deserialize has stored the buffer.
		return ProtocolHead.ReadId(_recvBuff);
	}

	public virtual string GetRecvUuid()
	{
		return _recvUUIDStr;
	}
}
