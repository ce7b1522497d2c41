using System;

/// <summary>
/// Turns a user id into the invite code players share and back: the id in base 34 (digits and
/// capital letters without I and O, which read like 1 and 0), optionally followed by a check
/// character.
/// </summary>
[Serializable]
public class ParseUID2EncodedID
{
	[NonSerialized]
	public static string Digits = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";

	/// <summary>
	/// The code of a user id; with withCheck, the last character is the sum of the other digits
	/// modulo 34.
	/// </summary>
	public static string parse_10_34(int uid, bool withCheck)
	{
		int b = Digits.Length;
		long value = uid < 0 ? 0 : uid;
		string code = string.Empty;
		int sum = 0;
		do
		{
			int digit = (int)(value % b);
			code = Digits[digit] + code;
			sum += digit;
			value /= b;
		} while (value > 0);
		return withCheck ? code + Digits[sum % b] : code;
	}

	/// <summary>
	/// The user id of a code, or 0 when the code holds a character outside the digits, fails its
	/// check character or is too long.
	/// </summary>
	public static int parse_34_10(string code, bool withCheck)
	{
		int b = Digits.Length;
		if (string.IsNullOrEmpty(code) || (withCheck && code.Length < 2))
		{
			return 0;
		}
		int end = withCheck ? code.Length - 1 : code.Length;
		long value = 0;
		int sum = 0;
		for (int i = 0; i < end; i++)
		{
			int digit = Digits.IndexOf(code[i]);
			if (digit < 0)
			{
				return 0;
			}
			value = value * b + digit;
			sum += digit;
			if (value > int.MaxValue)
			{
				return 0;
			}
		}
		if (withCheck && Digits.IndexOf(code[end]) != sum % b)
		{
			return 0;
		}
		return (int)value;
	}
}
