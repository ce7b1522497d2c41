using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The power-up event the server announced: its type, its parameter (the bonus in percent) and
/// the Unix time it ends. Type 0 means no event.
/// </summary>
[Serializable]
public class PowerUpEventGeneralLogic
{
	/// <summary>Texts of the event types 1 (more experience) and 2 (more success); "#1" is the bonus.</summary>
	[NonSerialized]
	public static int[] EventNameTextIds = new int[] { 0, 10921, 10922 };

	/// <summary>Short header text of the event types, for the power-up button.</summary>
	[NonSerialized]
	public static int[] EventHeaderTextIds = new int[] { 0, 10923, 10924 };

	[NonSerialized]
	private static int _eventType;
	[NonSerialized]
	private static int _eventParam;
	[NonSerialized]
	private static int _endTime;

	public static void Init()
	{
		_eventType = 0;
		_eventParam = 0;
		_endTime = 0;
	}

	public static void SetEvent(int eventType, int eventParam, int endTime)
	{
		_eventType = eventType;
		_eventParam = eventParam;
		_endTime = endTime;
	}

	/// <summary>An event of a known type is set and has not ended.</summary>
	public static bool IsEventActive() => _eventType > 0 && _eventType < EventNameTextIds.Length && GlobalVars.GetUnixTimeNow() < _endTime;

	public static bool GetIsEventExistence() => IsEventActive();

	public static string GetName() => Fill(EventNameTextIds[_eventType]);

	public static string GetEventText() => Fill(EventHeaderTextIds[_eventType]);

	private static string Fill(int textId)
	{
		string text = LocalizationGeneralLogicData.GetText(textId);
		return new Regex("#1").Replace(text, string.Empty + _eventParam);
	}
}
