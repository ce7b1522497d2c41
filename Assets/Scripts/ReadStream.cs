using System.Net;
using System;

/// <summary>
/// Reads values back from a received buffer in the order WriteStream wrote them, checking each
/// read against the length given at construction; integers come in network (big-endian) byte order.
/// </summary>
[Serializable]
public class ReadStream
	{
		protected byte[] _mpBuffer;
		protected uint _miBufferLen;
		protected uint _miBufferPos;

		public ReadStream(byte[] pBuffer, uint pBufferLen)
		{
			this._mpBuffer = (byte[])pBuffer;
			this._miBufferLen = (uint)pBufferLen;
			this._miBufferPos = 0;
		}

		public virtual  void ResetPosition()
		{
			_miBufferPos = 0;
		}

		public virtual  byte[] GetBuffer()
		{
			return (byte[])_mpBuffer;
		}

		public virtual  uint GetPosition()
		{
			return (uint)_miBufferPos;
		}

		private void _doCheck(int size)
		{
			// Throws before reading, so a rejected read leaves the position unchanged.
			if (_miBufferPos + size > _miBufferLen || _miBufferPos + size > _mpBuffer.Length)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}

		public virtual  byte Read(byte pVar)
		{
			_doCheck(1);
			return _mpBuffer[_miBufferPos++];
		}

		/// <summary>
		/// A value above pMax means a damaged message.
		/// </summary>
		public virtual  byte Read(byte pVar, short pMax)
		{
			byte v = Read(pVar);
			if (v > pMax)
			{
				throw new Exception(MoleExceptions.DATA_OVER_RANGE_EXCEPTION);
			}
			return v;
		}

		public virtual  short Read(short pVar)
		{
			_doCheck(2);
			short v = BitConverter.ToInt16(_mpBuffer, (int)_miBufferPos);
			_miBufferPos += 2;
			return IPAddress.NetworkToHostOrder(v);
		}

		public virtual  short Read(short pVar, short pMax)
		{
			short v = Read(pVar);
			if (v > pMax)
			{
				throw new Exception(MoleExceptions.DATA_OVER_RANGE_EXCEPTION);
			}
			return v;
		}

		public virtual  int Read(int pVar)
		{
			_doCheck(4);
			int v = BitConverter.ToInt32(_mpBuffer, (int)_miBufferPos);
			_miBufferPos += 4;
			return IPAddress.NetworkToHostOrder(v);
		}

		public virtual  long Read(long pVar)
		{
			_doCheck(8);
			long v = BitConverter.ToInt64(_mpBuffer, (int)_miBufferPos);
			_miBufferPos += 8;
			return IPAddress.NetworkToHostOrder(v);
		}

		/// <summary>
		/// 读取长度固定的字符串: a short length, then that many bytes, at most pVar.SIZE.
		/// </summary>
		public virtual  DATA_STRING Read(DATA_STRING pVar)
		{
			short uLen = Read(pVar.m_uLen);
			if (uLen < 0 || uLen > pVar.SIZE)
			{
				throw new Exception(MoleExceptions.DATA_OVER_RANGE_EXCEPTION);
			}
			_doCheck(uLen);
			byte[] data = new byte[uLen];
			System.Array.Copy(_mpBuffer, _miBufferPos, data, 0, uLen);
			_miBufferPos += (uint)uLen;
			pVar.SetData(data, uLen);
			return pVar;
		}

		/// <summary>
		/// 读取变长的字符串: a short length, then that many bytes.
		/// </summary>
		public virtual  VAR_DATA_STRING Read(VAR_DATA_STRING pVar)
		{
			short uLen = Read(pVar.m_uLen);
			if (uLen < 0)
			{
				throw new Exception(MoleExceptions.DATA_OVER_RANGE_EXCEPTION);
			}
			_doCheck(uLen);
			byte[] data = new byte[uLen];
			System.Array.Copy(_mpBuffer, _miBufferPos, data, 0, uLen);
			_miBufferPos += (uint)uLen;
			pVar.SetData(data, uLen);
			return pVar;
		}
	}
