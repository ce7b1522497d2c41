using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The signatures the game sends with its requests and packets: the lowercase hexadecimal MD5 of
/// the UTF-8 text, 32 characters, which the server rebuilds from the same values.
/// </summary>
[Serializable]
public class EncryptedPlayerPrefsV2
{
	/// <summary>
	/// The digest of a text, for example "uuid=abc&amp;uid=7" signed in the data request.
	/// </summary>
	public static string Encrypt(string text)
	{
		MD5 md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// The sign of the web view requests (region, uid, coins, timestamp and key joined).
	/// </summary>
	public static string Hash(string text)
	{
		return Encrypt(text);
	}

	public static string ComputeSignature(string text)
	{
		return Encrypt(text);
	}

	/// <summary>
	/// The sign of a PvP result, for example over "uid=7&amp;pkUID=9&amp;result=100".
	/// </summary>
	public static string ltk(string text)
	{
		return Encrypt(text);
	}
}
