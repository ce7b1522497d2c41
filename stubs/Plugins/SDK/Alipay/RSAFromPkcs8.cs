// Stand-in for the Alipay SDK's RSAFromPkcs8: signs a request string with an RSA private key
// given as base64 PKCS#8 (SHA1 with RSA, PKCS#1 padding), the signature as base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Com.Alipay
{
    public static class RSAFromPkcs8
    {
        public static string sign(string content, string privateKey, string input_charset)
        {
            byte[] data = Encoding.GetEncoding(input_charset).GetBytes(content);
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(privateKey), out _);
                return Convert.ToBase64String(rsa.SignData(data, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            }
        }
    }
}
