/*
 * Collects per-run loss figures for a weapon and costume pair and appends them to a text file as
 * one tab-separated line. RecordLoss adds one entry to each of three parallel lists. WriteLossLog
 * writes the player losses of the first _NPC_NUM records followed by the NPC losses of the rest,
 * while WriteNormalLossLog writes every NPC loss.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TestWeapon
{
	[NonSerialized]
	private static string _testFileName = "Assets/Resources/Data/Levels/TestWeapon/testweapon.txt";
	[NonSerialized]
	private static string _testNormalFileName = "Assets/Resources/Data/Levels/TestWeapon/testweaponNormal.txt";
	[NonSerialized]
	private static int _NPC_NUM = 2;
	[NonSerialized]
	private static int _NPC_LIST = 16;
	private int _weaponID;
	private int _costumeID;
	private List<int> _npcLossHPs;
	private List<int> _npcLossShields;
	private List<int> _playerLossHPs;

	public TestWeapon(int weaponID, int costumeID)
	{
		_weaponID = weaponID;
		_costumeID = costumeID;
		_npcLossHPs = new List<int>();
		_npcLossShields = new List<int>();
		_playerLossHPs = new List<int>();
	}

	/// <summary>
	/// Call once per NPC; record order decides which column each value lands in.
	/// </summary>
	public virtual void RecordLoss(int aliveNpcLossHP, int aliveNpcLossShield, int igonNpcLossHP)
	{
		_npcLossHPs.Add(aliveNpcLossHP);
		_npcLossShields.Add(aliveNpcLossShield);
		_playerLossHPs.Add(igonNpcLossHP);
	}

	public virtual void WriteLossLog()
	{
		int i = 0;
		string output = null;
		// Needs at least _NPC_NUM records or indexing throws. output starts null, which string
		// concatenation treats as empty.
		for (i = 0; i < TestWeapon._NPC_NUM; i++)
		{
			SuperDebug.Log(10, "AliveNPCLOSSHP: " + _npcLossHPs[i]);
			output += "\t" + _playerLossHPs[i];
		}
		for (i = TestWeapon._NPC_NUM; i < _npcLossHPs.Count; i++)
		{
			output += "\t" + _npcLossHPs[i];
		}
		// Weapon 3 and costume 7 with records (10, 0, 4), (12, 0, 5) and (20, 1, 0) give 3, 7, 4,
		// 5, 20 separated by tabs.
		this._output(_testFileName, _weaponID + "\t" + _costumeID + output + "\n");
	}

	public virtual void WriteNormalLossLog()
	{
		int i = 0;
		string output = null;
		for (i = 0; i < _npcLossHPs.Count; i++)
		{
			output += "\t" + _npcLossHPs[i];
		}
		this._output(_testNormalFileName, _weaponID + "\t" + _costumeID + output + "\n");
	}

	/// <summary>
	/// Creates the file on the first write and appends afterwards; the writer is closed after each
	/// line.
	/// </summary>
	private void _output(string path, string output)
	{
		System.IO.StreamWriter sw = null;
		System.IO.FileInfo t = new System.IO.FileInfo(path);
		if (!t.Exists)
		{
			sw = t.CreateText();
		}
		else
		{
			sw = t.AppendText();
		}
		sw.WriteLine(output);
		sw.Close();
		sw.Dispose();
	}
}
