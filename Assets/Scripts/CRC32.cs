using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using Object = System.Object;

/// <summary>
    /// Computes CRC-32 hash for the input data using managed code
    /// <remarks>
    /// The CRC-32 algorithm is parameterized - you can set the polynomial and their initial values.
    /// </remarks>
    /// </summary>
    public class CRC32
    {
        /// <summary>
        /// Default polynomial
        /// </summary>
        public const uint DefaultPolynomial = 0xedb88321u;
        
		/// <summary>
		/// Default seed
		/// </summary>
        public const uint DefaultSeed = 0xffffffffu;
		
		
		/// <summary>
		/// AndroidJavaClass needs the Android player, so the native overloads work only there.
		/// </summary>
		private static UnityEngine.AndroidJavaClass tCAgent = null;
		
		public static void Init()
		{
			if(tCAgent == null)
			{
				tCAgent = new UnityEngine.AndroidJavaClass("com.lanrara.security.ZSAgent");
				UnityEngine.AndroidJavaClass unityClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				UnityEngine.AndroidJavaObject context = unityClass.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
        		tCAgent.CallStatic("CRC32_init",context);
				SuperDebug.Log(SuperDebug.DEFAULT,"CRC32 Init SUCCESS!");
			}
		}
		
		
		public static uint Compute(byte[] buffer,int length)
		{
			if(tCAgent == null)
				Init();
			// Convert.ToUInt32 throws OverflowException if the returned long is negative or above
			// uint.MaxValue.
			long result = tCAgent.CallStatic<long>("CRC32_internal", buffer,length);
       		return Convert.ToUInt32(result);
		}
		
		public static uint GetKey()
		{
			return 0x5E0600BE;
		}
		
		#region 基础函数
		
        /// <summary>
        /// Only the default-polynomial table is cached. Any other polynomial rebuilds its 256
        /// entries on every call.
        /// </summary>
        private static uint[] defaultTable = null;
		
        /// <summary>
        /// Computes hash value for incremental using mode 
        /// </summary>
        /// <param name="seed">The start seed</param>
        /// <param name="buffer">The data to compute</param>
        /// <param name="length">The length of buffer to compute</param>
        /// <returns>Computed CRC-32 value</returns>
        public static uint Compute(uint seed, byte[] buffer,int length)
        {
            return Compute(DefaultPolynomial, seed, buffer, length);
        }

        /// <summary>
        /// Computes hash value for incremental using mode
        /// </summary>
        /// <param name="polynomial">Polynomial to calculate hash</param>
        /// <param name="seed">The start seed</param>
        /// <param name="buffer">The data to compute</param>
        /// <param name="length">The length of buffer to compute</param>
        /// <returns>Computed CRC-32 value</returns>
        public static uint Compute(uint polynomial, uint seed, byte[] buffer,int length)
        { 
            // The result is complemented but the seed is not, so pass ~previousResult as the seed
            // to continue a running CRC. Zero length returns ~seed, which is 0 for DefaultSeed.
            return ~CalculateHash(InitializeTable(polynomial), seed, buffer, 0, length);
        }
		

        /// <summary>
        /// Computes hash value for incremental using mode
        /// </summary>
        /// <param name="buffer">The data to compute</param>
        /// <param name="length">The length of buffer to compute</param>
        /// <param name="start">Start position to compute</param>
        /// <returns>Computed CRC-32 value</returns>
		public static uint Compute(byte[] buffer,int length,int start)
        { 
            return ~CalculateHash(InitializeTable(DefaultPolynomial), DefaultSeed, buffer, start, length);
        }



        /// <summary>
        /// Initializes hash table by specified polynomial
        /// </summary>
        /// <param name="polynomial">Polynomial number</param>
        /// <returns>Computed hash table</returns>
        private static uint[] InitializeTable(uint polynomial)
        {
            if (polynomial == DefaultPolynomial && defaultTable != null)
                return defaultTable;

            // Each byte value is shifted right eight times, XORing the polynomial whenever the low
            // bit was 1. For i = 128 the single set bit drops out on the last step, so the entry
            // equals the polynomial.
            var createTable = new uint[256];
            for (var i = 0; i < 256; i++)
            {
                var entry = (uint)i;
                for (var j = 0; j < 8; j++)
                    if ((entry & 1) == 1)
                        entry = (entry >> 1) ^ polynomial;
                    else
                        entry = entry >> 1;

                createTable[i] = entry;
            }

            if (polynomial == DefaultPolynomial)
                defaultTable = createTable;

            return createTable;
        }

        private static uint CalculateHash(uint[] table, uint seed, IList<byte> buffer, int start, int size)
		{
			var crc = seed;
			for (var i = start; i < start + size; i++)
				crc = (crc >> 8) ^ table[buffer[i] ^ crc & 0xff];
			return crc;
		}
		
		#endregion
    }
