/*
 * Holds process-wide settings as public static fields, with static helpers that read them: screen
 * aspect classification and scaling, number padding, device identity, Unix-time conversion,
 * version encoding, share-platform key lookup, NPC UV remapping, Android package hash reporting
 * and launching shell commands. There is no instance state, so a value changed by one caller is
 * seen by every other caller. Several static initializers copy fields declared above them, so the
 * order of declarations decides their values. CheckNpcUvLayout sets RemoteHpBarMode before it
 * rotates any UVs, and that value stops later calls from rotating the same arrays again.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[Serializable()]
public class GlobalVars
{
    /// <summary>
    /// Plain integer constants whose values equal their numeric suffix, 1 through 31. Some of them
    /// seed the derived defaults further down.
    /// </summary>
    [NonSerialized()]
    public static int SequenceStep01 = 1;
    [NonSerialized()]
    public static int SequenceStep02 = 2;
    [NonSerialized()]
    public static int SequenceStep03 = 3;
    [NonSerialized()]
    public static int SequenceStep04 = 4;
    [NonSerialized()]
    public static int SequenceStep05 = 5;
    [NonSerialized()]
    public static int SequenceStep06 = 6;
    [NonSerialized()]
    public static int SequenceStep07 = 7;
    [NonSerialized()]
    public static int SequenceStep08 = 8;
    [NonSerialized()]
    public static int SequenceStep09 = 9;
    [NonSerialized()]
    public static int SequenceStep10 = 10;
    [NonSerialized()]
    public static int SequenceStep11 = 11;
    [NonSerialized()]
    public static int SequenceStep12 = 12;
    [NonSerialized()]
    public static int SequenceStep13 = 13;
    [NonSerialized()]
    public static int SequenceStep14 = 14;
    [NonSerialized()]
    public static int SequenceStep15 = 15;
    [NonSerialized()]
    public static int SequenceStep16 = 16;
    [NonSerialized()]
    public static int SequenceStep17 = 17;
    [NonSerialized()]
    public static int SequenceStep18 = 18;
    [NonSerialized()]
    public static int SequenceStep19 = 19;
    [NonSerialized()]
    public static int SequenceStep20 = 20;
    [NonSerialized()]
    public static int SequenceStep21 = 21;
    [NonSerialized()]
    public static int SequenceStep22 = 22;
    [NonSerialized()]
    public static int SequenceStep23 = 23;
    [NonSerialized()]
    public static int SequenceStep24 = 24;
    [NonSerialized()]
    public static int SequenceStep25 = 25;
    [NonSerialized()]
    public static int SequenceStep26 = 26;
    [NonSerialized()]
    public static int SequenceStep27 = 27;
    [NonSerialized()]
    public static int SequenceStep28 = 28;
    [NonSerialized()]
    public static int SequenceStep29 = 29;
    [NonSerialized()]
    public static int SequenceStep30 = 30;
    [NonSerialized()]
    public static int SequenceStep31 = 31;
    /// <summary>
    /// Each event code equals its suffix. The reserved code has no initializer, so it holds the int
    /// default of 0.
    /// </summary>
    [NonSerialized()]
    public static int SpecialEventCode40 = 40;
    [NonSerialized()]
    public static int SpecialEventCode41 = 41;
    [NonSerialized()]
    public static int SpecialEventCode42 = 42;
    [NonSerialized()]
    public static int SpecialEventCode43 = 43;
    [NonSerialized()]
    public static int SpecialEventCode44 = 44;
    [NonSerialized()]
    public static int SpecialEventCode201 = 201;
    [NonSerialized()]
    public static int SpecialEventCodeReserved;
    /// <summary>
    /// Option levels run from 1 to 8, each equal to its suffix.
    /// </summary>
    [NonSerialized()]
    public static int OptionLevel1 = 1;
    [NonSerialized()]
    public static int OptionLevel2 = 2;
    [NonSerialized()]
    public static int OptionLevel3 = 3;
    [NonSerialized()]
    public static int OptionLevel4 = 4;
    [NonSerialized()]
    public static int OptionLevel5 = 5;
    [NonSerialized()]
    public static int OptionLevel6 = 6;
    [NonSerialized()]
    public static int OptionLevel7 = 7;
    [NonSerialized()]
    public static int OptionLevel8 = 8;
    /// <summary>
    /// Each rank value equals its suffix. The series has gaps, such as no 16 and nothing between 44
    /// and 50, so look a value up by its name and not by its position in the list. RankValue42 also
    /// becomes VersionPatch.
    /// </summary>
    [NonSerialized()]
    public static int RankValue14 = 14;
    [NonSerialized()]
    public static int RankValue15 = 15;
    [NonSerialized()]
    public static int RankValue17 = 17;
    [NonSerialized()]
    public static int RankValue18 = 18;
    [NonSerialized()]
    public static int RankValue19 = 19;
    [NonSerialized()]
    public static int RankValue20 = 20;
    [NonSerialized()]
    public static int RankValue21 = 21;
    [NonSerialized()]
    public static int RankValue22 = 22;
    [NonSerialized()]
    public static int RankValue23 = 23;
    [NonSerialized()]
    public static int RankValue24 = 24;
    [NonSerialized()]
    public static int RankValue25 = 25;
    [NonSerialized()]
    public static int RankValue26 = 26;
    [NonSerialized()]
    public static int RankValue27 = 27;
    [NonSerialized()]
    public static int RankValue28 = 28;
    [NonSerialized()]
    public static int RankValue29 = 29;
    [NonSerialized()]
    public static int RankValue30 = 30;
    [NonSerialized()]
    public static int RankValue31 = 31;
    [NonSerialized()]
    public static int RankValue32 = 32;
    [NonSerialized()]
    public static int RankValue33 = 33;
    [NonSerialized()]
    public static int RankValue34 = 34;
    [NonSerialized()]
    public static int RankValue35 = 35;
    [NonSerialized()]
    public static int RankValue36 = 36;
    [NonSerialized()]
    public static int RankValue37 = 37;
    [NonSerialized()]
    public static int RankValue38 = 38;
    [NonSerialized()]
    public static int RankValue39 = 39;
    [NonSerialized()]
    public static int RankValue40 = 40;
    [NonSerialized()]
    public static int RankValue41 = 41;
    [NonSerialized()]
    public static int RankValue42 = 42;
    [NonSerialized()]
    public static int RankValue43 = 43;
    [NonSerialized()]
    public static int RankValue44 = 44;
    [NonSerialized()]
    public static int RankValue50 = 50;
    [NonSerialized()]
    public static int RankValue51 = 51;
    [NonSerialized()]
    public static int RankValue52 = 52;
    [NonSerialized()]
    public static int RankValue60 = 60;
    [NonSerialized()]
    public static int RankValue65 = 65;
    [NonSerialized()]
    public static int RankValue66 = 66;
    /// <summary>
    /// Message codes 101 to 106 and 201 to 202 equal their suffixes. MessageCodeReserved is left at
    /// 0.
    /// </summary>
    [NonSerialized()]
    public static int MessageCode101 = 101;
    [NonSerialized()]
    public static int MessageCode102 = 102;
    [NonSerialized()]
    public static int MessageCode103 = 103;
    [NonSerialized()]
    public static int MessageCode104 = 104;
    [NonSerialized()]
    public static int MessageCode105 = 105;
    [NonSerialized()]
    public static int MessageCode106 = 106;
    [NonSerialized()]
    public static int MessageCode201 = 201;
    [NonSerialized()]
    public static int MessageCode202 = 202;
    [NonSerialized()]
    public static int MessageCodeReserved;
    /// <summary>
    /// State indices 1 to 25 equal their suffixes. StateIndex23 seeds DefaultRetryCount and
    /// StateIndexReserved is 0.
    /// </summary>
    [NonSerialized()]
    public static int StateIndex1 = 1;
    [NonSerialized()]
    public static int StateIndex2 = 2;
    [NonSerialized()]
    public static int StateIndex3 = 3;
    [NonSerialized()]
    public static int StateIndex4 = 4;
    [NonSerialized()]
    public static int StateIndex5 = 5;
    [NonSerialized()]
    public static int StateIndex6 = 6;
    [NonSerialized()]
    public static int StateIndex7 = 7;
    [NonSerialized()]
    public static int StateIndex8 = 8;
    [NonSerialized()]
    public static int StateIndex9 = 9;
    [NonSerialized()]
    public static int StateIndex10 = 10;
    [NonSerialized()]
    public static int StateIndex11 = 11;
    [NonSerialized()]
    public static int StateIndex12 = 12;
    [NonSerialized()]
    public static int StateIndex13 = 13;
    [NonSerialized()]
    public static int StateIndex14 = 14;
    [NonSerialized()]
    public static int StateIndex15 = 15;
    [NonSerialized()]
    public static int StateIndex16 = 16;
    [NonSerialized()]
    public static int StateIndex17 = 17;
    [NonSerialized()]
    public static int StateIndex18 = 18;
    [NonSerialized()]
    public static int StateIndex19 = 19;
    [NonSerialized()]
    public static int StateIndex20 = 20;
    [NonSerialized()]
    public static int StateIndex21 = 21;
    [NonSerialized()]
    public static int StateIndex22 = 22;
    [NonSerialized()]
    public static int StateIndex23 = 23;
    [NonSerialized()]
    public static int StateIndex24 = 24;
    [NonSerialized()]
    public static int StateIndex25 = 25;
    [NonSerialized()]
    public static int StateIndexReserved;
    /// <summary>
    /// ModeIndex0 has no initializer and is therefore 0. The others equal their suffix up to 32,
    /// and ModeIndex29 seeds DefaultPortNumber.
    /// </summary>
    [NonSerialized()]
    public static int ModeIndex0;
    [NonSerialized()]
    public static int ModeIndex1 = 1;
    [NonSerialized()]
    public static int ModeIndex2 = 2;
    [NonSerialized()]
    public static int ModeIndex3 = 3;
    [NonSerialized()]
    public static int ModeIndex4 = 4;
    [NonSerialized()]
    public static int ModeIndex5 = 5;
    [NonSerialized()]
    public static int ModeIndex6 = 6;
    [NonSerialized()]
    public static int ModeIndex7 = 7;
    [NonSerialized()]
    public static int ModeIndex8 = 8;
    [NonSerialized()]
    public static int ModeIndex9 = 9;
    [NonSerialized()]
    public static int ModeIndex10 = 10;
    [NonSerialized()]
    public static int ModeIndex11 = 11;
    [NonSerialized()]
    public static int ModeIndex12 = 12;
    [NonSerialized()]
    public static int ModeIndex13 = 13;
    [NonSerialized()]
    public static int ModeIndex14 = 14;
    [NonSerialized()]
    public static int ModeIndex15 = 15;
    [NonSerialized()]
    public static int ModeIndex16 = 16;
    [NonSerialized()]
    public static int ModeIndex17 = 17;
    [NonSerialized()]
    public static int ModeIndex18 = 18;
    [NonSerialized()]
    public static int ModeIndex19 = 19;
    [NonSerialized()]
    public static int ModeIndex20 = 20;
    [NonSerialized()]
    public static int ModeIndex21 = 21;
    [NonSerialized()]
    public static int ModeIndex22 = 22;
    [NonSerialized()]
    public static int ModeIndex23 = 23;
    [NonSerialized()]
    public static int ModeIndex24 = 24;
    [NonSerialized()]
    public static int ModeIndex25 = 25;
    [NonSerialized()]
    public static int ModeIndex26 = 26;
    [NonSerialized()]
    public static int ModeIndex27 = 27;
    [NonSerialized()]
    public static int ModeIndex28 = 28;
    [NonSerialized()]
    public static int ModeIndex29 = 29;
    [NonSerialized()]
    public static int ModeIndex30 = 30;
    [NonSerialized()]
    public static int ModeIndex31 = 31;
    [NonSerialized()]
    public static int ModeIndex32 = 32;
    /// <summary>
    /// ChannelIndexDefault is 0 by default and is copied into DefaultServerIndex. The numbered
    /// channels are 1 to 4.
    /// </summary>
    [NonSerialized()]
    public static int ChannelIndexDefault;
    [NonSerialized()]
    public static int ChannelIndex1 = 1;
    [NonSerialized()]
    public static int ChannelIndex2 = 2;
    [NonSerialized()]
    public static int ChannelIndex3 = 3;
    [NonSerialized()]
    public static int ChannelIndex4 = 4;
    /// <summary>
    /// Major, minor and VersionPatch are packed into one short by GetVersionCode and printed by
    /// GetVersionString.
    /// </summary>
    [NonSerialized()]
    public static int VersionMajor = 1;
    [NonSerialized()]
    public static int VersionMinor = 7;
    [NonSerialized()]
    public static int BuildNumber = 3;
    /// <summary>
    /// When true, GetVersionCode ignores the version fields and returns 32767.
    /// </summary>
    [NonSerialized()]
    public static bool UseFixedVersionCode;
    [NonSerialized()]
    public static bool IsDebugBuild = true;
    [NonSerialized()]
    public static byte XorKeyByte = (byte)165;
    [NonSerialized()]
    public static bool IsAnalyticsEnabled = true;
    /// <summary>
    /// Static initializers run in textual order, so these copies read fields that are already set:
    /// 13, 42, 23, 29 and 0. If one of them were moved above its source field, it would copy that
    /// field's default of 0.
    /// </summary>
    [NonSerialized()]
    public static int DefaultTimeoutSeconds = GlobalVars.SequenceStep13;
    [NonSerialized()]
    public static int VersionPatch = GlobalVars.RankValue42;
    [NonSerialized()]
    public static int DefaultRetryCount = GlobalVars.StateIndex23;
    [NonSerialized()]
    public static int DefaultPortNumber = GlobalVars.ModeIndex29;
    [NonSerialized()]
    public static int DefaultServerIndex = GlobalVars.ChannelIndexDefault;
    /// <summary>
    /// BundleName feeds ShortBundleName and BundleNameStripped below, so it must stay declared
    /// above them.
    /// </summary>
    [NonSerialized()]
    public static string BundleName = "com.selrivik.gg.us";
    [NonSerialized()]
    public static bool IsTutorialEnabled;
    [NonSerialized()]
    public static bool IsRetryEnabled;
    [NonSerialized()]
    public static bool IsCacheEnabled = true;
    [NonSerialized()]
    public static bool IsLoggingEnabled = true;
    [NonSerialized()]
    public static bool IsSignatureLogEnabled;
    [NonSerialized()]
    public static bool IsOfflineMode;
    [NonSerialized()]
    public static int ClientModeA = 1;
    [NonSerialized()]
    public static int ClientModeB = 1;
    [NonSerialized()]
    public static bool IsRemoteHpBarChecked = true;
    [NonSerialized()]
    public static int ProtocolVersion = 3;
    [NonSerialized()]
    public static int DeviceClass = 2;
    [NonSerialized()]
    public static int CountryCode = 3;
    [NonSerialized()]
    public static int LanguageCode = 1;
    /// <summary>
    /// These app keys, channel codes and share credentials are returned as they stand by
    /// GetShareAppId, GetShareSecret and GetShareUrl, which choose one by share platform.
    /// </summary>
    [NonSerialized()]
    public static string PrimaryAppKey = "YOUR_PRIMARY_APP_KEY";
    [NonSerialized()]
    public static string ChannelCodeA = "1";
    [NonSerialized()]
    public static string ChannelCodeB = "1";
    [NonSerialized()]
    public static string ChannelCodeC = "1";
    [NonSerialized()]
    public static string SecondaryAppKey = "YOUR_SECONDARY_APP_KEY";
    [NonSerialized()]
    public static string ShareAppIdPrimary = "YOUR_SHARE_APP_ID";
    [NonSerialized()]
    public static string ShareSecretPrimary = "YOUR_SHARE_SECRET";
    [NonSerialized()]
    public static string ShareUrlPrimary = "http://share.example";
    [NonSerialized()]
    public static string WeChatAppId = "YOUR_WECHAT_APP_ID";
    [NonSerialized()]
    public static string WeChatSecret = "YOUR_WECHAT_SECRET";
    [NonSerialized()]
    public static string ShareKeyWeChat = "YOUR_SHARE_KEY";
    [NonSerialized()]
    public static string ShareKeyAlternate = "YOUR_SHARE_KEY_SECRET";
    [NonSerialized()]
    public static string ShareUrlAlternate = "http://share.example";
    [NonSerialized()]
    public static string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
    [NonSerialized()]
    public static string FacebookSecret = "YOUR_FACEBOOK_SECRET";
    [NonSerialized()]
    public static string FacebookUrl = "https://www.facebook.com/";
    [NonSerialized()]
    public static string AnalyticsKey = "YOUR_ANALYTICS_KEY";
    [NonSerialized()]
    public static string BundleIdentifier = "com.selrivik.gg.us";
    [NonSerialized()]
    public static string ServerCodeA = "YOUR_SERVER_CODE_A";
    [NonSerialized()]
    public static string ServerHashA = "YOUR_SERVER_HASH_A";
    [NonSerialized()]
    public static string ServerCodeB = "YOUR_SERVER_CODE_B";
    [NonSerialized()]
    public static string ServerTokenB = "YOUR_SERVER_TOKEN_B";
    [NonSerialized()]
    public static string ServerNumberA = "YOUR_SERVER_NUMBER_A";
    /// <summary>
    /// Limits the name to 32 characters. BundleName has 18 characters, so it is kept whole.
    /// </summary>
    [NonSerialized()]
    public static string ShortBundleName = GlobalVars.BundleName.Length <= 32 ? GlobalVars.BundleName : GlobalVars.BundleName.Substring(0, 32);
    /// <summary>
    /// Removes every occurrence of the given substring. BundleName does not contain it, so the
    /// result equals BundleName.
    /// </summary>
    [NonSerialized()]
    public static string BundleNameStripped = GlobalVars.BundleName.Replace("com.lanraRa.HSoDv2", string.Empty);
    [NonSerialized()]
    public static string ServerHashB = "YOUR_SERVER_HASH_B";
    [NonSerialized()]
    public static string ServerNumberB = "YOUR_SERVER_NUMBER_B";
    [NonSerialized()]
    public static bool IsHdEnabled;
    [NonSerialized()]
    public static bool IsShadowEnabled;
    [NonSerialized()]
    public static bool IsVsyncEnabled;
    [NonSerialized()]
    public static bool IsPcCompatibilityMode = true;
    /// <summary>
    /// GetDeviceIdentifier branches on this flag. While it is true, the cached SystemInfo device
    /// identifier is returned.
    /// </summary>
    [NonSerialized()]
    public static bool UseEncryptedPlayerPrefs = true;
    [NonSerialized()]
    public static bool IsSoundEnabled;
    [NonSerialized()]
    public static bool IsVibrationEnabled;
    /// <summary>
    /// Z layer defaults. Near and mid are both -1300, and far is 100 units further out at -1400.
    /// </summary>
    [NonSerialized()]
    public static int DefaultZLayerNear = -1300;
    [NonSerialized()]
    public static int DefaultZLayerFar = -1400;
    [NonSerialized()]
    public static int DefaultZLayerMid = -1300;
    [NonSerialized()]
    public static int MaxRenderDistance = 5000;
    [NonSerialized()]
    public static int MinCameraHeight = -10000;
    [NonSerialized()]
    public static float UiScaleFactor = 0.9f;
    [NonSerialized()]
    public static float DefaultBrightness;
    [NonSerialized()]
    public static int MaxSaveSlots = 100;
    [NonSerialized()]
    public static float SmoothingFactor;
    [NonSerialized()]
    public static float CameraDistance = 20f;
    [NonSerialized()]
    public static float AnimationSpeedA = 3.78085f;
    [NonSerialized()]
    public static float AnimationSpeedB = 4.25346f;
    [NonSerialized()]
    public static float AnimationSpeedC = 3.1901f;
    [NonSerialized()]
    public static float AnimationSpeedD = 5.67128f;
    [NonSerialized()]
    public static float NoTargetId = -1f;
    [NonSerialized()]
    public static float DragCoefficient = -0.02f;
    [NonSerialized()]
    public static float UnsetValue = -1f;
    [NonSerialized()]
    public static float DefaultVolume;
    [NonSerialized()]
    public static bool IsAutoSaveEnabled = true;
    [NonSerialized()]
    public static bool IsTouchInputEnabled = true;
    [NonSerialized()]
    public static int MaxFrameRate;
    [NonSerialized()]
    public static int QualityLevelLow = 1;
    [NonSerialized()]
    public static int QualityLevelMedium = 2;
    /// <summary>
    /// Each screen category pairs with a private design resolution: Wide 960x640 (ratio 1.5),
    /// Standard 1024x768 (about 1.333) and UltraWide 1136x640 (1.775).
    /// </summary>
    [NonSerialized()]
    public static int ScreenCategoryWide = 1;
    [NonSerialized()]
    private static int DesignWidthWide = 960;
    [NonSerialized()]
    private static int DesignHeightWide = 640;
    [NonSerialized()]
    public static int ScreenCategoryStandard = 2;
    [NonSerialized()]
    private static int DesignWidthStandard = 1024;
    [NonSerialized()]
    private static int DesignHeightStandard = 768;
    [NonSerialized()]
    public static int ScreenCategoryUltraWide = 3;
    [NonSerialized()]
    private static int DesignWidthUltraWide = 1136;
    [NonSerialized()]
    private static int DesignHeightUltraWide = 640;
    [NonSerialized()]
    public static int TargetFrameRate = 60;
    [NonSerialized()]
    public static int MaxConcurrentDownloads = 10;
    [NonSerialized()]
    public static int RetryLimitA = 1;
    [NonSerialized()]
    public static int RetryLimitB = 2;
    [NonSerialized()]
    public static int RetryLimitC = 3;
    /// <summary>
    /// Separator strings kept as fields so callers can split or join text without literals.
    /// </summary>
    [NonSerialized()]
    public static string NewlineToken = "\n";
    [NonSerialized()]
    public static string CarriageReturnToken = "\r";
    [NonSerialized()]
    public static string CommaToken = ",";
    [NonSerialized()]
    public static string TabToken = "\t";
    /// <summary>
    /// 0 means the HP bar layout has not been detected yet. CheckNpcUvLayout replaces it with
    /// HpBarModeSmall or HpBarModeLarge, and only runs its detection while it is still 0.
    /// </summary>
    [NonSerialized()]
    public static int RemoteHpBarMode;
    [NonSerialized()]
    public static int HpBarModeSmall = 1;
    [NonSerialized()]
    public static int HpBarModeLarge = 2;
    [NonSerialized()]
    public static int SessionCounter;
    [NonSerialized()]
    public static int DefaultProfileId = 1;
    [NonSerialized()]
    public static byte ColorBitDepth = (byte)8;
    /// <summary>
    /// Filled on first use by GetCachedDeviceId. Null means the identifier has not been read yet.
    /// </summary>
    [NonSerialized()]
    private static string cachedDeviceId;
    /// <summary>
    /// The minimum digit count used by FormatWithLeadingZeros.
    /// </summary>
    [NonSerialized()]
    public static int ZeroPadWidth = 3;
    /// <summary>
    /// Indexed by weekday, Monday = 1 through Sunday = 7. Slot 0 holds 0 and is not selected by
    /// GetWeekdayLabel. The entries are passed to the localization lookup as text ids.
    /// </summary>
    [NonSerialized()]
    public static int[] WeekdayIdTable = new int[] {0, 10828, 10829, 10830, 10831, 10832, 10833, 10834};

    /// <summary>
    /// Classifies the current screen by width divided by height. Above 1.76 it is UltraWide, above
    /// 1.49 up to 1.76 it is Wide, and 1.49 or less is Standard. For example, 1920x1080 (1.778) is
    /// UltraWide, 1280x800 (1.6) is Wide and 1024x768 (1.333) is Standard.
    /// </summary>
    public static int GetAspectCategory()
    {
        float screenWidth = (float)Screen.width;
        float screenHeight = (float)Screen.height;
        // The outer test catches only ratios above 1.76. The inner test then splits the rest at
        // 1.49, and a ratio of exactly 1.49 counts as Standard.
        if (screenWidth / screenHeight <= 1.76f)
        {
            if (screenWidth / screenHeight <= 1.49f)
            {
                return GlobalVars.ScreenCategoryStandard;
            }
            else
            {
                return GlobalVars.ScreenCategoryWide;
            }
        }
        else
        {
            return GlobalVars.ScreenCategoryUltraWide;
        }
    }

    /// <summary>
    /// Returns the design aspect of the current category divided by the real screen aspect. For
    /// 1280x800, the Wide design gives 1.5 / 1.6 = 0.9375. For 1920x1080, it gives 1.775 / 1.778,
    /// about 0.998. A value below 1 means the screen is wider than the design.
    /// </summary>
    public static float ComputeScreenScale()
    {
        float screenWidth = (float)Screen.width;
        float screenHeight = (float)Screen.height;
        // Each helper calls GetAspectCategory again and reads Screen again. If the screen size
        // changes between these reads, the width and height could come from different categories.
        float width = (float)GlobalVars.GetScreenWidthForAspect();
        float height = (float)GlobalVars.GetScreenHeightForAspect();
        return width / height / (screenWidth / screenHeight);
    }

    /// <summary>
    /// Returns the design width of the current category. The category is computed twice in the
    /// worst case, once per comparison, and any value that is neither Standard nor UltraWide falls
    /// through to the Wide width.
    /// </summary>
    public static int GetScreenWidthForAspect()
    {
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            return GlobalVars.DesignWidthStandard;
        }
        else
        {
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            {
                return GlobalVars.DesignWidthUltraWide;
            }
            else
            {
                return GlobalVars.DesignWidthWide;
            }
        }
    }

    /// <summary>
    /// Mirrors GetScreenWidthForAspect and returns the matching design height, so the two together
    /// form one design resolution.
    /// </summary>
    public static int GetScreenHeightForAspect()
    {
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            return GlobalVars.DesignHeightStandard;
        }
        else
        {
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
            {
                return GlobalVars.DesignHeightUltraWide;
            }
            else
            {
                return GlobalVars.DesignHeightWide;
            }
        }
    }

    /// <summary>
    /// Prepends "0" until the string reaches ZeroPadWidth characters. With width 3, 7 becomes
    /// "007", 42 becomes "042" and 1234 stays "1234". For negative input the zeros go before the
    /// minus sign, so -5 becomes "0-5".
    /// </summary>
    public static string FormatWithLeadingZeros(int targetNum)
    {
        string retString = string.Empty + targetNum;
        while (retString.Length < GlobalVars.ZeroPadWidth)
        {
            retString = "0" + retString;
        }
        return retString;
    }

    /// <summary>
    /// Reads SystemInfo.deviceUniqueIdentifier once and keeps it in cachedDeviceId. Every later
    /// call returns that same string without querying Unity again.
    /// </summary>
    private static string GetCachedDeviceId()
    {
        if (GlobalVars.cachedDeviceId == null)
        {
            GlobalVars.cachedDeviceId = SystemInfo.deviceUniqueIdentifier;
        }
        return GlobalVars.cachedDeviceId;
    }

    /// <summary>
    /// With UseEncryptedPlayerPrefs true (the default), returns the cached device identifier.
    /// Otherwise it returns the Wi-Fi MAC address passed through EncryptedPlayerPrefsV2.Encrypt,
    /// which only works where the Android calls in GetWifiMacAddress succeed.
    /// </summary>
    public static string GetDeviceIdentifier()
    {
        if (!GlobalVars.UseEncryptedPlayerPrefs)
        {
            return EncryptedPlayerPrefsV2.Encrypt(GlobalVars.GetWifiMacAddress());
        }
        return GlobalVars.GetCachedDeviceId();
    }

    /// <summary>
    /// Goes through Unity's Android bridge: it takes the current activity from UnityPlayer, asks it
    /// for the "wifi" system service, and reads the MAC string from that service's current
    /// connection info. This runs only on an Android player.
    /// </summary>
    public static string GetWifiMacAddress()
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject wifiManager = activity.Call<AndroidJavaObject>("getSystemService", new object[] {"wifi"});
        return wifiManager.Call<AndroidJavaObject>("getConnectionInfo", new object[] {}).Call<string>("getMacAddress", new object[] {});
    }

    /// <summary>
    /// Counts whole seconds since 1970-01-01 00:00 UTC by subtracting the epoch from UtcNow. The
    /// int cast drops fractional seconds. The result stops fitting an int once the count passes
    /// 2,147,483,647.
    /// </summary>
    public static int GetUnixTimeNow()
    {
        DateTime dt = System.DateTime.UtcNow;
        DateTime UtcZero = new System.DateTime(1970, 1, 1, 0, 0, 0);
        TimeSpan intevalTime = dt - UtcZero;
        return (int)intevalTime.TotalSeconds;
    }

    /// <summary>
    /// The inverse of GetUnixTimeNow, with the result marked as UTC. For example, 86400 gives
    /// midnight one day after the epoch, and a negative value gives a time before the epoch.
    /// </summary>
    public static DateTime FromUnixTimestamp(int time)
    {
        DateTime timeConvertor = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return timeConvertor.AddSeconds(time);
    }

    /// <summary>
    /// Maps the date's DayOfWeek to slot 1 to 7 of WeekdayIdTable, Monday first, then returns the
    /// localized text for that id. All seven days are matched, so dayTextType is always replaced
    /// for a valid DayOfWeek.
    /// </summary>
    public static string GetWeekdayLabel(DateTime date)
    {
        int dayTextType = 0;
        DayOfWeek dayOfWeek = date.DayOfWeek;
        if (dayOfWeek == DayOfWeek.Monday)
        {
            dayTextType = GlobalVars.WeekdayIdTable[1];
        }
        else
        {
            if (dayOfWeek == DayOfWeek.Tuesday)
            {
                dayTextType = GlobalVars.WeekdayIdTable[2];
            }
            else
            {
                if (dayOfWeek == DayOfWeek.Wednesday)
                {
                    dayTextType = GlobalVars.WeekdayIdTable[3];
                }
                else
                {
                    if (dayOfWeek == DayOfWeek.Thursday)
                    {
                        dayTextType = GlobalVars.WeekdayIdTable[4];
                    }
                    else
                    {
                        if (dayOfWeek == DayOfWeek.Friday)
                        {
                            dayTextType = GlobalVars.WeekdayIdTable[5];
                        }
                        else
                        {
                            if (dayOfWeek == DayOfWeek.Saturday)
                            {
                                dayTextType = GlobalVars.WeekdayIdTable[6];
                            }
                            else
                            {
                                if (dayOfWeek == DayOfWeek.Sunday)
                                {
                                    dayTextType = GlobalVars.WeekdayIdTable[7];
                                }
                            }
                        }
                    }
                }
            }
        }
        return LocalizationGeneralLogicData.GetText(dayTextType);
    }

    /// <summary>
    /// Truncates the current UTC time to midnight of the same day, then converts it to seconds
    /// since the epoch. For example, a current value of 129600 seconds (a day and a half) returns
    /// 86400.
    /// </summary>
    public static int GetUtcDayStartUnixTime()
    {
        DateTime dt = System.DateTime.UtcNow;
        dt = new System.DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        DateTime UtcZero = new System.DateTime(1970, 1, 1, 0, 0, 0);
        TimeSpan intevalTime = dt - UtcZero;
        return (int)intevalTime.TotalSeconds;
    }

    /// <summary>
    /// Returns the fixed value 127 and reads no settings.
    /// </summary>
    public static int GetDefaultLimit()
    {
        return 127;
    }

    /// <summary>
    /// Packs the version as major &lt;&lt; 13 | minor &lt;&lt; 8 | patch. With 1, 7 and 42 that is
    /// 8192 | 1792 | 42 = 10026. Patch must stay below 256 and minor below 32, or the fields
    /// overlap. With a major of 4 or more, the cast to short wraps to a negative number.
    /// </summary>
    public static short GetVersionCode()
    {
        if (UseFixedVersionCode == true)
        {
            return (short)32767;
        }
        return (short)(VersionMajor << 13 | VersionMinor << 8 | VersionPatch);
    }

    /// <summary>
    /// Builds text such as "V_1.7.42_10026" from the same fields that feed GetVersionCode, so the
    /// two always agree unless UseFixedVersionCode is set, in which case the suffix is 32767.
    /// </summary>
    public static string GetVersionString()
    {
        return "V_" + VersionMajor + "." + VersionMinor + "." + VersionPatch + "_" + GetVersionCode();
    }

    /// <summary>
    /// Detects which UV layout the remote player HP bar prefab uses, then adapts the NPC UV tables
    /// to it. A clone of the prefab is created only to read its inner mesh UVs, and is destroyed
    /// right after.
    /// </summary>
    public static void CheckNpcUvLayout()
    {
        // Rotation changes the arrays in place, and a second rotation would change them again.
        // Returning once a mode has been recorded keeps the work to a single pass.
        if (RemoteHpBarMode != 0)
        {
            return;
        }
        GameObject originalObj = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Player/RemotePlayerHPBar") as GameObject) as GameObject;
        Vector2[] uv = (originalObj.transform.Find("RemotePlayerHPBarInner").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.uv;
        // The x coordinate of the third UV vertex decides the layout: above 0.3 counts as the
        // large layout. The inner mesh must have at least three UVs for this index to exist.
        if (uv[2].x > 0.3f)
        {
            RemoteHpBarMode = HpBarModeLarge;
        }
        else
        {
            RemoteHpBarMode = HpBarModeSmall;
        }
        // The mode is recorded before this point, so a later call returns at the first check even
        // if this one is interrupted during rotation.
        UnityEngine.Object.Destroy(originalObj);
        // The small layout keeps the NPC UVs as they are loaded. Only the large layout needs them
        // reordered.
        if (RemoteHpBarMode == HpBarModeSmall)
        {
            return;
        }
        // Every listed NPC array is rotated once, in place, so any code holding these arrays sees
        // the new vertex order.
        RotateQuadUvs(NPC_01_Data.IdleUvs);
        RotateQuadUvs(NPC_01_Data.AttackUvs);
        RotateQuadUvs(NPC_01_Data.WalkUvs);
        RotateQuadUvs(NPC_01_Data.HitUvs);
        RotateQuadUvs(NPC_10_Data.SpriteUvs);
        RotateQuadUvs(NPC_10_Data.HurtUvs);
        RotateQuadUvs(NPC_10_Data.DeathUvs);
        RotateQuadUvs(NPC_10_Data.IdleUvs);
        RotateQuadUvs(NPC_20_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_20_Data.WalkFrameUvs);
        RotateQuadUvs(NPC_20_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_20_Data.DeathFrameUvs);
        RotateQuadUvs(NPC_30_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_30_Data.WalkFrameUvs);
        RotateQuadUvs(NPC_30_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_30_Data.DeathFrameUvs);
        RotateQuadUvs(NPC_40_Data.FrameUvs);
        RotateQuadUvs(NPC_40_Data.HitUvs);
        RotateQuadUvs(NPC_40_Data.IdleUvs);
        RotateQuadUvs(NPC_40_Data.DeathUvs);
        RotateQuadUvs(NPC_50_Data.HeadUvs);
        RotateQuadUvs(NPC_50_Data.BodyUvs);
        RotateQuadUvs(NPC_50_Data.LegUvs);
        RotateQuadUvs(NPC_50_Data.TailUvs);
        RotateQuadUvs(NPC_60_Data.BodyUvs);
        RotateQuadUvs(NPC_60_Data.HeadUvs);
        RotateQuadUvs(NPC_60_Data.LegUvs);
        RotateQuadUvs(NPC_60_Data.TailUvs);
        RotateQuadUvs(NPC_70_Data.BodyUvs7);
        RotateQuadUvs(NPC_70_Data.HeadUvs7);
        RotateQuadUvs(NPC_70_Data.LegUvs7);
        RotateQuadUvs(NPC_70_Data.TailUvs7);
        RotateQuadUvs(NPC_190_Data.WalkFrameUvs);
        RotateQuadUvs(NPC_190_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_190_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_190_Data.DeathFrameUvs);
        RotateQuadUvs(NPC_200_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_200_Data.WalkFrameUvs);
        RotateQuadUvs(NPC_200_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_200_Data.DeathFrameUvs);
        RotateQuadUvs(NPC_210_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_210_Data.uvBoxCoords1);
        RotateQuadUvs(NPC_210_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_210_Data.DeathFrameUvs);
        RotateQuadUvs(NPC_220_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_220_Data.WalkFrameUvs);
        RotateQuadUvs(NPC_220_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_220_Data.DeathFrameUvs);
        RotateQuadUvs(NPC_230_Data.IdleFrameUvs);
        RotateQuadUvs(NPC_230_Data.WalkFrameUvs);
        RotateQuadUvs(NPC_230_Data.AttackFrameUvs);
        RotateQuadUvs(NPC_230_Data.HurtFrameUvs);
    }

    /// <summary>
    /// Works on each group of four UVs. Slot 0 stays, and slots 1, 2 and 3 take the old values of
    /// 3, 1 and 2. For example, [a,b,c,d] becomes [a,d,b,c]. Three rotations restore the original
    /// order. Trailing elements beyond a multiple of four are not touched.
    /// </summary>
    private static void RotateQuadUvs(Vector2[] uv)
    {
        int indexLen = uv.Length / 4;
        Vector2 tmpUV = default(Vector2);
        int i = 0;
        for (; i < indexLen; i++)
        {
            // Slot 3 is saved first because the next line overwrites it. The saved value then
            // lands in slot 1.
            tmpUV = uv[i * 4 + 3];
            uv[i * 4 + 3] = uv[i * 4 + 2];
            uv[i * 4 + 2] = uv[i * 4 + 1];
            uv[i * 4 + 1] = tmpUV;
        }
    }

    /// <summary>
    /// Chooses an app id by comparing the index with ShareManager's platform constants in order.
    /// PlatformRalvilor maps to an empty string, the PlatformTwitter branch returns ShareKeyWeChat,
    /// and an index matching none of them also yields an empty string.
    /// </summary>
    public static string GetShareAppId(int index)
    {
        string appId = string.Empty;
        int localIndex = index;
        if (localIndex == ShareManager.PlatformSinaWeibo)
        {
            appId = GlobalVars.ShareAppIdPrimary;
        }
        else
        {
            if (localIndex == ShareManager.PlatformFacebook)
            {
                appId = GlobalVars.FacebookAppId;
            }
            else
            {
                if (localIndex == ShareManager.PlatformRalvilor)
                {
                    appId = string.Empty;
                }
                else
                {
                    if (localIndex == ShareManager.PlatformWeixin)
                    {
                        appId = GlobalVars.WeChatAppId;
                    }
                    else
                    {
                        if (localIndex == ShareManager.PlatformTwitter)
                        {
                            appId = GlobalVars.ShareKeyWeChat;
                        }
                    }
                }
            }
        }
        return appId;
    }

    /// <summary>
    /// Same platform order as GetShareAppId. Only PlatformSinaWeibo, PlatformFacebook and
    /// PlatformTwitter yield a non-empty secret. PlatformRalvilor, PlatformWeixin and any unknown
    /// index give an empty string.
    /// </summary>
    public static string GetShareSecret(int index)
    {
        string secret = string.Empty;
        int localIndex = index;
        if (localIndex == ShareManager.PlatformSinaWeibo)
        {
            secret = GlobalVars.ShareSecretPrimary;
        }
        else
        {
            if (localIndex == ShareManager.PlatformFacebook)
            {
                secret = GlobalVars.FacebookSecret;
            }
            else
            {
                if (localIndex == ShareManager.PlatformRalvilor)
                {
                    secret = string.Empty;
                }
                else
                {
                    if (localIndex == ShareManager.PlatformWeixin)
                    {
                        secret = string.Empty;
                    }
                    else
                    {
                        if (localIndex == ShareManager.PlatformTwitter)
                        {
                            secret = GlobalVars.ShareKeyAlternate;
                        }
                    }
                }
            }
        }
        return secret;
    }

    /// <summary>
    /// Same platform order again. PlatformSinaWeibo and PlatformTwitter get the two share URLs and
    /// PlatformFacebook gets FacebookUrl. Every other index gives an empty string.
    /// </summary>
    public static string GetShareUrl(int index)
    {
        string shareUrl = string.Empty;
        int localIndex = index;
        if (localIndex == ShareManager.PlatformSinaWeibo)
        {
            shareUrl = GlobalVars.ShareUrlPrimary;
        }
        else
        {
            if (localIndex == ShareManager.PlatformFacebook)
            {
                shareUrl = GlobalVars.FacebookUrl;
            }
            else
            {
                if (localIndex == ShareManager.PlatformRalvilor)
                {
                    shareUrl = string.Empty;
                }
                else
                {
                    if (localIndex == ShareManager.PlatformWeixin)
                    {
                        shareUrl = string.Empty;
                    }
                    else
                    {
                        if (localIndex == ShareManager.PlatformTwitter)
                        {
                            shareUrl = GlobalVars.ShareUrlAlternate;
                        }
                    }
                }
            }
        }
        return shareUrl;
    }

    public static string GetApkAssemblyPath()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        string ResPath = currentActivity.Call<string>("getPackageResourcePath", new object[] {});
        string jarPrefix = "jar:file://";
        string assetPrefix = "!/";
        string dllPath = "assets/bin/Data/Managed/Assembly-UnityScript.dll";
        return jarPrefix + ResPath + assetPrefix + dllPath;
    }

    /// <summary>
    /// Same construction as GetApkAssemblyPath, but the entry is classes.dex at the package root.
    /// </summary>
    public static string GetApkDexPath()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        string ResPath = currentActivity.Call<string>("getPackageResourcePath", new object[] {});
        string jarPrefix = "jar:file://";
        string assetPrefix = "!/";
        string dexPath = "classes.dex";
        return jarPrefix + ResPath + assetPrefix + dexPath;
    }

    /// <summary>
    /// Both WWW downloads must be complete before this is called, because their bytes are hashed
    /// directly. The report has three lines: the package signature, then each file's MD5 in
    /// lowercase hex with its size in whole kilobytes. An encrypted copy is written to the MD5 log
    /// file and the plain text is returned.
    /// </summary>
    public static string BuildBundleHashReport(WWW dll1, WWW dll2)
    {
        // One MD5 instance serves both files, because each ComputeHash call starts a fresh hash.
        MD5CryptoServiceProvider m = new MD5CryptoServiceProvider();
        int i = 0;
        string tmpString = string.Empty;
        byte[] a1 = m.ComputeHash(dll1.bytes);
        StringBuilder sb1 = new StringBuilder();
        for (i = 0; i < a1.Length; i++)
        {
            // Formatting each byte with "x2" gives two lowercase hex digits, so a 16-byte MD5
            // becomes 32 characters.
            sb1.Append(a1[i].ToString("x2"));
        }
        // The size uses integer division, so 1,536,000 bytes is shown as 1500KB and anything under
        // 1024 bytes as 0KB.
        string tmpString1 = sb1.ToString() + " Size : " + (dll1.bytes.Length / 1024) + "KB ";
        byte[] a2 = m.ComputeHash(dll2.bytes);
        StringBuilder sb2 = new StringBuilder();
        for (i = 0; i < a2.Length; i++)
        {
            sb2.Append(a2[i].ToString("x2"));
        }
        string tmpString2 = sb2.ToString() + " Size : " + (dll2.bytes.Length / 1024) + "KB ";
        tmpString = GetAndroidSignature() + "\n" + tmpString1 + "\n" + tmpString2;
        SPGeneralLogic.putTextToFile(SPGeneralLogic.CONSTANT_FILE_PATH_MD5_LOG, EncryptedPlayerPrefsV2.Encrypt(tmpString));
        return tmpString;
    }

    /// <summary>
    /// Asks the PackageManager for this package's info with flag 64, then reads its signatures
    /// array. For each signature it appends the character form followed by its hashCode in
    /// uppercase hex, in array order with no separator between them.
    /// </summary>
    private static string GetAndroidSignature()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager", new object[] {});
        AndroidJavaObject packageName = currentActivity.Call<AndroidJavaObject>("getPackageName", new object[] {});
        int flagDefault = 64;
        AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] {packageName, flagDefault});
        AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
        string signStr = string.Empty;
        for (int i = 0; i < signatures.Length; i++)
        {
            signStr = signStr + signatures[i].Call<string>("toCharsString", new object[] {});
            signStr = signStr + signatures[i].Call<int>("hashCode", new object[] {}).ToString("X");
        }
        // The signature is written to the debug log only when IsSignatureLogEnabled is set, and
        // that flag is false by default.
        if (IsSignatureLogEnabled == true)
        {
            SuperDebug.Log(0, "Android Signature: " + signStr);
        }
        return signStr;
    }

    /// <summary>
    /// Joins the arguments into one command line for cmd.exe, "/c first &amp;&amp; second
    /// &amp;&amp; ...", so each command runs only if the one before it succeeded. No separator
    /// follows the last argument. Arguments are not quoted, and an empty array runs "/c " alone.
    /// </summary>
    public static void RunCmdChain(string[] args)
    {
        string body = "/c ";
        for (int i = 0; i < args.Length; i++)
        {
            string separator;
            if (i == args.Length - 1)
            {
                separator = string.Empty;
            }
            else
            {
                separator = " && ";
            }
            body = body + args[i] + separator;
        }
        Process.Start("cmd.exe", body);
    }

    /// <summary>
    /// Starts sh with its standard streams redirected and writes each argument to its input as one
    /// line, in order. The method then closes its handle without waiting for the shell to exit and
    /// without reading its output or exit code.
    /// </summary>
    public static void RunShellCommands(string[] args)
    {
        Process cmd = new Process();
        cmd.StartInfo.FileName = "sh";
        cmd.StartInfo.UseShellExecute = false;
        cmd.StartInfo.RedirectStandardInput = true;
        cmd.StartInfo.RedirectStandardOutput = true;
        cmd.StartInfo.RedirectStandardError = true;
        cmd.Start();
        for (int i = 0; i < args.Length; i++)
        {
            cmd.StandardInput.WriteLine(args[i]);
        }
        cmd.Close();
    }
}
