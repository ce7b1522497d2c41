// Stand-in for Unity's player: UnityEngine.SystemInfo. The device id is a stable hash of this
// machine's name (40 hex digits, like Unity's); the host may set the device model.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string s_id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_id;
            }
        }

        public static string deviceModel { get; set; } = "Headless Player";
    }
}
