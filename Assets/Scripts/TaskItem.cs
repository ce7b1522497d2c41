/*
 * A task record that holds progress toward a target depth, a status, reward amounts, text and icon
 * IDs, a subtype, three props and an optional RewardTaskProp. The end time arrives as a Unix
 * timestamp and is stored as local time. A timestamp of 0 maps to UnixEpoch, which marks a task
 * with no end time, and GetLeftTimeText then returns empty. Both progress getters clamp progress
 * to the depth.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TaskItem
{
	private int _id;

	private int _progress;

	private int _depth;

	private int _status;

	private int _equip;

	private int _equipStar;

	private int _equipLevel;

	private int _hardCoin;

	private int _stamina;

	private int _exp;

	private int _softCoin;

	private int _nameTextID;

	private int _despTextID;

	private int _iconID;

	/// <summary>
	/// Equals UnixEpoch when the task has no end time. GetLeftTimeText tests for exactly that
	/// value.
	/// </summary>
	private DateTime _endTime;

	private int _subtype;

	private int _prop1;

	private int _prop2;

	private string _prop3;

	/// <summary>
	/// Stays null until SetRewardTask is called.
	/// </summary>
	private RewardTaskProp _rewardTask;

	[NonSerialized]
	private static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);

	/// <summary>
	/// Localization IDs for the days-left, hours-left and ending-soon texts.
	/// </summary>
	[NonSerialized]
	private static int DaysLeftTextId = 22500;

	[NonSerialized]
	private static int HoursLeftTextId = 22501;

	[NonSerialized]
	private static int EndingSoonTextId = 22502;

	public TaskItem(int ID, int progress, int depth, int status, int equip, int equipStar, int equipLevel, int hardCoin, int stamina, int exp, int softCoin, int nameTextID, int despTextID, int iconID, int endTime, int subtype, int prop1, int prop2, string prop3)
	{
		_id = ID;
		_progress = progress;
		_depth = depth;
		_status = status;
		_equip = equip;
		_equipStar = equipStar;
		_equipLevel = equipLevel;
		_hardCoin = hardCoin;
		_stamina = stamina;
		_exp = exp;
		_softCoin = softCoin;
		_nameTextID = nameTextID;
		_despTextID = despTextID;
		_iconID = iconID;
		_subtype = subtype;
		_prop1 = prop1;
		_prop2 = prop2;
		_prop3 = prop3;
		_rewardTask = null;
		// Runs last, so the int timestamp is converted through the same path that later updates
		// use.
		SetEndTime(endTime);
	}

	/// <summary>
	/// Progress is clamped to the depth, and a depth of 0 returns 0 instead of dividing by zero.
	/// For example, 3 of 4 gives 0.75, and 7 of 5 gives 1.0.
	/// </summary>
	public virtual float GetProgressRatio()
	{
		return (_depth != 0) ? ((float)Mathf.Min(_progress, _depth) * 1f / (float)_depth) : 0f;
	}

	public virtual int GetId()
	{
		return _id;
	}

	public virtual int GetEquipId()
	{
		return _equip;
	}

	public virtual int GetEquipStar()
	{
		return _equipStar;
	}

	public virtual int GetEquipLevel()
	{
		return _equipLevel;
	}

	public virtual int GetHardCoin()
	{
		return _hardCoin;
	}

	public virtual int GetStamina()
	{
		return _stamina;
	}

	public virtual int GetExp()
	{
		return _exp;
	}

	public virtual int GetSoftCoin()
	{
		return _softCoin;
	}

	public virtual int GetNameTextId()
	{
		return _nameTextID;
	}

	public virtual int GetDespTextId()
	{
		return _despTextID;
	}

	public virtual int GetIconId()
	{
		return _iconID;
	}

	public virtual void SetProgress(int progress)
	{
		_progress = progress;
	}

	/// <summary>
	/// Caps progress at the depth, so a progress of 7 with a depth of 5 returns 5. There is no
	/// lower bound.
	/// </summary>
	public virtual int GetClampedProgress()
	{
		return Mathf.Min(_progress, _depth);
	}

	public virtual int GetDepth()
	{
		return _depth;
	}

	public virtual void SetStatus(int status)
	{
		_status = status;
	}

	public virtual int GetStatus()
	{
		return _status;
	}

	/// <summary>
	/// A nonzero timestamp is converted with GlobalVars.FromUnixTimestamp and then to local time. A
	/// timestamp of 0 stores UnixEpoch.
	/// </summary>
	public virtual void SetEndTime(int endTime)
	{
		DateTime dateTime;
		if (endTime != 0)
		{
			dateTime = GlobalVars.FromUnixTimestamp(endTime).ToLocalTime();
		}
		else
		{
			dateTime = UnixEpoch;
		}
		_endTime = dateTime;
	}

	/// <summary>
	/// Uses the whole-day component first. For example, 2 days and 5 hours left fills "#1" with 2.
	/// With 0 days and 5 hours left, the hours text gets 5. Under an hour left, or an end time
	/// already past (negative components), gives the ending-soon text. Every occurrence of "#1" is
	/// replaced.
	/// </summary>
	public virtual string GetLeftTimeText()
	{
		string result = string.Empty;
		if (!_endTime.Equals(UnixEpoch))
		{
			Regex regex = new Regex("#1");
			TimeSpan timeSpan = _endTime.Subtract(DateTime.Now);
			if (timeSpan.Days > 0)
			{
				result = LocalizationGeneralLogicData.GetText(DaysLeftTextId);
				if (regex.IsMatch(result))
				{
					result = regex.Replace(result, RuntimeServices.op_Addition(string.Empty, timeSpan.Days));
				}
			}
			else if (timeSpan.Hours > 0)
			{
				result = LocalizationGeneralLogicData.GetText(HoursLeftTextId);
				if (regex.IsMatch(result))
				{
					result = regex.Replace(result, RuntimeServices.op_Addition(string.Empty, timeSpan.Hours));
				}
			}
			else
			{
				result = LocalizationGeneralLogicData.GetText(EndingSoonTextId);
			}
		}
		return result;
	}

	public virtual int GetSubtype()
	{
		return _subtype;
	}

	public virtual int GetProp1()
	{
		return _prop1;
	}

	public virtual int GetProp2()
	{
		return _prop2;
	}

	public virtual string GetProp3()
	{
		return _prop3;
	}

	public virtual void SetRewardTask(RewardTaskProp rewardTask)
	{
		_rewardTask = rewardTask;
	}

	public virtual RewardTaskProp GetRewardTask()
	{
		return _rewardTask;
	}
}
