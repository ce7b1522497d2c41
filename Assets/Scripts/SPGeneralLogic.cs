using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The switches the server sends in SPReadPacket (id and value pairs): which features are on, and
/// the lowest versions it accepts. An id the server has not sent keeps its default.
/// </summary>
[Serializable]
public class SPGeneralLogic
{
	[NonSerialized]
	public static string CONSTANT_FILE_PATH_MD5_LOG = "md5_log.txt";

	// Switch ids.
	[NonSerialized]
	public static int SpChat = 1;
	[NonSerialized]
	public static int SpBonus = 2;
	[NonSerialized]
	public static int SpInviteCode = 3;
	[NonSerialized]
	public static int SpOldInviteCode = 4;
	[NonSerialized]
	public static int SpRealNameRegistration = 5;
	[NonSerialized]
	public static int SpBlood = 6;
	[NonSerialized]
	public static int SpAdQuery = 7;
	[NonSerialized]
	public static int SpStandardEdition = 8;
	[NonSerialized]
	public static int SpRestrictContentVersion = 9;
	[NonSerialized]
	public static int SpRestrictGameVersion = 10;
	[NonSerialized]
	public static int SpKeepStoryUnset = 11;

	/// <summary>Defaults of the switches, indexed by id.</summary>
	[NonSerialized]
	private static short[] _defaults = new short[] { 0, 1, 1, 1, 0, 0, 1, 1, 1, 0, 0, 0 };

	[NonSerialized]
	private static Dictionary<int, short> _values = new Dictionary<int, short>();

	/// <summary>While false (the debug code "COFF"), the server's values are ignored.</summary>
	[NonSerialized]
	private static bool _useCondition = true;

	[NonSerialized]
	private static bool _initialized;

	public static void Init()
	{
		_values = new Dictionary<int, short>();
		_initialized = true;
	}

	public static void SetSpValue(int id, short value) => _values[id] = value;

	public static void UseCondition(bool use) => _useCondition = use;

	private static int Get(int id)
	{
		short value;
		if (_useCondition && _values.TryGetValue(id, out value)) return value;
		return id < _defaults.Length ? _defaults[id] : 0;
	}

	/// <summary>The game logic is set up, so the index may go on to fetch the game data.</summary>
	public static bool FetchingGameData() => _initialized;

	public static bool IsChatEnabled() => Get(SpChat) != 0;
	public static bool IsBonusEnabled() => Get(SpBonus) != 0;
	public static bool IsInviteCodeEnabled() => Get(SpInviteCode) != 0;
	public static bool IsOldInviteCode() => Get(SpOldInviteCode) != 0;
	public static bool IsRealNameRegistrationEnabled() => Get(SpRealNameRegistration) != 0;
	public static bool IsSinglePlayerV2() => Get(SpBlood) != 0;
	public static bool rga() => Get(SpBlood) != 0;
	public static bool IsSpQueryable() => Get(SpAdQuery) != 0;
	public static bool IsStandardEdition() => Get(SpStandardEdition) != 0;
	public static bool ksz() => Get(SpKeepStoryUnset) != 0;
	public static int GetRestrictContentVersion() => Get(SpRestrictContentVersion);
	public static int GetRestrictGameVersion() => Get(SpRestrictGameVersion);

	/// <summary>The server accepts only builds from its restrict version on.</summary>
	public static bool IsLevelTooLow() => GlobalVars.GetVersionCode() < GetRestrictGameVersion();

	/// <summary>A build too old to play closes after the notice.</summary>
	public static void OnLevelLowConfirm() => GeneralLogicManagerV2.QuitApplication();

	public static void OpenReviewPage() => Application.OpenURL("market://details?id=" + GlobalVars.BundleIdentifier);

	/// <summary>Writes a text file under the persistent data folder.</summary>
	public static void putTextToFile(string fileName, string text)
	{
		File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), text);
	}
}
