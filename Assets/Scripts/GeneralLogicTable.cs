using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// A tab-separated table read from a TextAsset: the first line names the columns, row N is line N
/// (row 0 unused), and counting stops at the first empty line. Columns are read by name.
/// </summary>
[Serializable]
public class GeneralLogicTable
{
	public int Count;

	private string[] _header;

	private string[][] _rows;

	public GeneralLogicTable(string path)
	{
		TextAsset data = AssetBundleData.LoadAsset(path) as TextAsset;
		string[] lines = data.text.Split(new char[] { GlobalVars.NewlineToken[0] });
		int i = 0;
		while (i < lines.Length && lines[i].Trim(GlobalVars.CarriageReturnToken[0]).Length > 0) i++;
		Count = i - 1;
		_header = lines[0].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
		_rows = new string[Count + 1][];
		for (i = 1; i <= Count; i++)
		{
			_rows[i] = lines[i].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
		}
	}

	/// <summary>The first column of each row as a number.</summary>
	public int Id(int row) => UnityBuiltins.parseInt(_rows[row][0]);

	public string[] Str(string name)
	{
		int c = System.Array.IndexOf(_header, name);
		if (c < 0) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		string[] r = new string[Count + 1];
		r[0] = string.Empty;
		for (int i = 1; i <= Count; i++) r[i] = c < _rows[i].Length ? _rows[i][c] : string.Empty;
		return r;
	}

	public SafeList<int> Int(string name)
	{
		string[] s = Str(name);
		SafeList<int> r = new SafeList<int>(Count + 1);
		for (int i = 1; i <= Count; i++) r[i] = UnityBuiltins.parseInt(s[i]);
		return r;
	}

	public SafeList<float> Float(string name)
	{
		string[] s = Str(name);
		SafeList<float> r = new SafeList<float>(Count + 1);
		for (int i = 1; i <= Count; i++) r[i] = UnityBuiltins.parseFloat(s[i]);
		return r;
	}

	/// <summary>
	/// The skills of each row: column "skills" holds the ids separated by ';'; column "skillValues"
	/// holds each skill's six numbers (three bases, then the three per-level growths), skills
	/// separated by ';'. The special attributes are the same ids as a list.
	/// </summary>
	public void ReadSkills(out int[][] ids, out float[][][] values, out SafeList<int> counts, out List<int>[] specialAttributes)
	{
		string[] skillCol = Str("skills");
		string[] valueCol = Str("skillValues");
		ids = new int[Count + 1][];
		values = new float[Count + 1][][];
		specialAttributes = new List<int>[Count + 1];
		counts = new SafeList<int>(Count + 1);
		ids[0] = new int[0];
		values[0] = new float[0][];
		specialAttributes[0] = new List<int>();
		for (int i = 1; i <= Count; i++)
		{
			string[] rowIds = skillCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			string[] rowValues = valueCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			ids[i] = new int[rowIds.Length];
			values[i] = new float[rowIds.Length][];
			for (int k = 0; k < rowIds.Length; k++)
			{
				ids[i][k] = UnityBuiltins.parseInt(rowIds[k]);
				values[i][k] = new float[6];
				string[] parts = k < rowValues.Length ? rowValues[k].Split(',') : new string[0];
				for (int o = 0; o < 6 && o < parts.Length; o++) values[i][k][o] = UnityBuiltins.parseFloat(parts[o]);
			}
			counts[i] = rowIds.Length;
			specialAttributes[i] = new List<int>(ids[i]);
		}
	}
}
