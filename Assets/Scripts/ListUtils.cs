using System;
using System.Collections.Generic;
using UnityScript.Lang;

/// <summary>
/// Conversions between lists and their text form in level data and packets.
/// </summary>
[Serializable]
public class ListUtils
{
	/// <summary>
	/// Parses comma-separated integers, such as a container's drop list "3,0,12". Empty entries are
	/// skipped, so an empty string gives an empty list.
	/// </summary>
	public static List<int> ConvertStringToList(string text)
	{
		List<int> result = new List<int>();
		if (string.IsNullOrEmpty(text))
		{
			return result;
		}
		string[] parts = text.Split(new char[] { GeneralLogicManagerV2.CommaSeparator[0] }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < parts.Length; i++)
		{
			result.Add(UnityBuiltins.parseInt(parts[i].Trim()));
		}
		return result;
	}
}
