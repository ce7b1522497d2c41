/*
 * Serialises values one after another into a caller-supplied fixed-size buffer, tracking a write
 * position. Multi-byte integers are converted to network byte order before they are copied in, and
 * strings are written as a length prefix followed by their bytes. Every write first checks the
 * remaining space against the length given to the constructor and throws INVALID_STATE_EXCEPTION
 * if the value would not fit. The filled bytes are read back through GetBuffer up to GetPosition.
 */
using System.Net;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class WriteStream
	{
		protected byte[] _mpBuffer;
		/// <summary>
		/// This is the limit used by every bounds check; it comes from the constructor argument,
		/// not from the array's Length.
		/// </summary>
		protected uint _miBufferLen;
		/// <summary>
		/// Offset of the next write. Each Write advances it by the number of bytes written, and
		/// only ResetPosition moves it back.
		/// </summary>
		protected uint _miBufferPos;

		public WriteStream(byte[] pBuffer, uint pBufferLen)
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

		private void _doPrintCommon(byte pVar)
		{
			// Marshal.SizeOf of a byte is 1, so this throws once the position has reached the
			// length.
			if (_miBufferPos + System.Runtime.InteropServices.Marshal.SizeOf(pVar) > _miBufferLen)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			
			_mpBuffer.SetValue(pVar, _miBufferPos);
			_miBufferPos += (uint)System.Runtime.InteropServices.Marshal.SizeOf(pVar);

		}

		public virtual  void Write(byte pVar)
		{
			_doPrintCommon((byte)pVar);
		}

		/// <summary>
		/// Clamps only from above: 200 with a max of 100 writes 100, while values at or under the
		/// max are written unchanged.
		/// </summary>
		public virtual  void Write(byte pVar, byte pMax)
		{
			if (pVar > pMax)
			{
				pVar = pMax;
			}

			_doPrintCommon((byte)pVar);
		}

		private void _doPrintCommon(short pVar)
		{
			if (_miBufferPos + System.Runtime.InteropServices.Marshal.SizeOf(pVar) > _miBufferLen)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			
			System.Array.Copy(System.BitConverter.GetBytes(pVar), 0, _mpBuffer, _miBufferPos, System.Runtime.InteropServices.Marshal.SizeOf(pVar));
			_miBufferPos += (uint)System.Runtime.InteropServices.Marshal.SizeOf(pVar);

		}

		public virtual  void Write(short pVar)
		{
			// BitConverter.GetBytes emits host order, so swapping to network order first yields
			// big-endian bytes. On a little-endian host, 0x0102 becomes 0x0201 and is stored as 01
			// 02.
			var pDest =  IPAddress.HostToNetworkOrder(pVar);
			
			_doPrintCommon((short)pDest);

		}

		public virtual  void Write(short pVar, short pMax)
		{
			if (pVar > pMax)
			{
				pVar = pMax;
			}
			
			var pDest =   IPAddress.HostToNetworkOrder(pVar);
			_doPrintCommon((short)pDest);

		}

		private void _doPrintCommon(int pVar)
		{
			if (_miBufferPos + System.Runtime.InteropServices.Marshal.SizeOf(pVar) > _miBufferLen)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			
			System.Array.Copy(System.BitConverter.GetBytes(pVar), 0, _mpBuffer, _miBufferPos, System.Runtime.InteropServices.Marshal.SizeOf(pVar));
			_miBufferPos += (uint)System.Runtime.InteropServices.Marshal.SizeOf(pVar);
		}

		public virtual  void Write(int pVar)
		{
			var pDest =IPAddress.HostToNetworkOrder(pVar);
			_doPrintCommon((int)pDest);
		}

		public virtual  void Write(int pVar, int pMax)
		{
			if (pVar > pMax)
			{
				pVar = pMax;
			}
			
			var pDest =  IPAddress.HostToNetworkOrder(pVar);
			_doPrintCommon((int)pDest);
		}

		private void _doPrintCommon(long pVar)
		{
			if (_miBufferPos + System.Runtime.InteropServices.Marshal.SizeOf(pVar) > _miBufferLen)
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			
			System.Array.Copy(System.BitConverter.GetBytes(pVar), 0, _mpBuffer, _miBufferPos, System.Runtime.InteropServices.Marshal.SizeOf(pVar));
			_miBufferPos += (uint)System.Runtime.InteropServices.Marshal.SizeOf(pVar);

		}

		public virtual  void Write(long pVar)
		{
			var pDest =  IPAddress.HostToNetworkOrder(pVar);
			_doPrintCommon((long)pDest);
		}

		/// <summary>
		/// 输入长度固定的字符串
		/// </summary>
		public virtual  void Write(DATA_STRING pVar)
		{
			// The length prefix takes the same network-order path as the integers, and its width
			// follows the type of m_uLen. It is written before the payload check, so on overflow
			// the position has already moved past the prefix.
			var uNetLen = IPAddress.HostToNetworkOrder(pVar.m_uLen);


			_doPrintCommon(uNetLen);


			if (_miBufferPos + pVar.m_uLen > _miBufferLen)
			{
			    throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}

			System.Array.Copy(pVar.m_pData, 0, _mpBuffer, _miBufferPos, pVar.m_uLen);
			_miBufferPos += (uint)pVar.m_uLen;


		}

		/// <summary>
		/// 输入变长的字符串
		/// </summary>
		public virtual  void Write(VAR_DATA_STRING pVar)
		{
			var uNetLen = IPAddress.HostToNetworkOrder(pVar.m_uLen);


			_doPrintCommon(uNetLen);


			// A zero length writes only the prefix and returns before m_pData is read.
			if (pVar.m_uLen == 0)
			{
				return;
			}

			if (_miBufferPos + pVar.m_uLen > _miBufferLen)
			{
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
              
			}

			System.Array.Copy(pVar.m_pData, 0, _mpBuffer, _miBufferPos, pVar.m_uLen);
			_miBufferPos += (uint)(pVar.m_uLen);



		}


		/// <summary>
		/// Copies the raw bytes with no length prefix and no byte-order change.
		/// </summary>
		public virtual  void Write(byte[] pVar)
		{

			if (_miBufferPos + pVar.Length > _miBufferLen)
			{
			    throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}

			System.Array.Copy(pVar, 0, _mpBuffer, _miBufferPos, pVar.Length);
			_miBufferPos += (uint)(pVar.Length);
		}

		public static uint GetSize(byte[] pBuf)
		{


			// Null gives 0. Otherwise the result is the array length plus the size of a short plus
			// 1; for example, a 10-byte array gives 13.
			return (uint) ( (!RuntimeServices.op_Equality(null, pBuf)) ? ( pBuf.Length + System.Runtime.InteropServices.Marshal.SizeOf(typeof(short)) + 1 ) : 0 );
		}

	
	}
