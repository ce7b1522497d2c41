/*
 * Stores player settings as ints in GameDataStore: music and sound mute, blood off, graphic
 * quality, Str_CVSelection and three per-role index keys. InitializeDefaults fills missing keys
 * and resets out-of-range indices, then saves, refreshes sound paths and applies the quality
 * level. Each bool setter writes 1 or 0 and saves, and each getter reads true only for 1.
 * SetGraphicHigh reapplies the quality level, and SetCvIndex reloads audio when the index changes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class AudioGeneralLogicV2 {

    /// <summary>
    /// ResetSettings deletes only the first five keys of lanraRaGameDataKeyList, so the three index
    /// keys survive a reset.
    /// </summary>
    [NonSerialized ()]
    static int ARRAY_LENGTH = 5;
    const string Str_MuteMusicKey = "IS_MUSIC_MUTE";
    const string Str_MuteSoundKey = "IS_SOUND_MUTE";
    const string Str_IsBloodOffKey = "IS_BLOOD_OFF";
    const string Str_IsGraphchicHighKey = "IS_GRAPHIC_HIGH";
    [NonSerialized ()]
    static string Str_CVSelection = "IS_CV_MUTE";
    const string Str_CV_1_UsedModelIndex = "CV_1_INDEX";
    const string Str_CV_2_UsedModelIndex = "CV_2_INDEX";
    const string Str_CV_3_UsedModelIndex = "CV_3_INDEX";

    /// <summary>
    /// ResetSettings depends on this order, because it deletes by position.
    /// </summary>
    [NonSerialized ()]
    static string[] lanraRaGameDataKeyList = new string[]{Str_MuteMusicKey, Str_MuteSoundKey, Str_IsBloodOffKey, Str_IsGraphchicHighKey, Str_CVSelection, Str_CV_1_UsedModelIndex, Str_CV_2_UsedModelIndex, Str_CV_3_UsedModelIndex};

    [NonSerialized ()]
    public static int CvMuteEnabled = 1;
    /// <summary>
    /// Any stored value other than CvMuteEnabled reads as not muted, so this default starts
    /// unmuted.
    /// </summary>
    [NonSerialized ()]
    public static int CvMuteDefault = 2;

    public static void InitializeDefaults () {
        if ( GameDataStore.GetInstance ().HasKey ( Str_MuteMusicKey ) == false )
            GameDataStore.GetInstance ().SetInt ( Str_MuteMusicKey, 0 ); //init to false

        if ( GameDataStore.GetInstance ().HasKey ( Str_MuteSoundKey ) == false )
            GameDataStore.GetInstance ().SetInt ( Str_MuteSoundKey, 0 ); //init to false

        if ( GameDataStore.GetInstance ().HasKey ( Str_IsBloodOffKey ) == false )
            GameDataStore.GetInstance ().SetInt ( Str_IsBloodOffKey, 0 ); //init to false

        if ( GameDataStore.GetInstance ().HasKey ( Str_IsGraphchicHighKey ) == false )
            GameDataStore.GetInstance ().SetInt ( Str_IsGraphchicHighKey, 1 ); //Init to true

        if ( GameDataStore.GetInstance ().HasKey ( Str_CVSelection ) == false )
            GameDataStore.GetInstance ().SetInt ( Str_CVSelection, CvMuteDefault );

        // An index is reset when it is missing or not below the role's count. Example: with a
        // count of 4, a stored 4 is replaced by the default and a stored 3 is kept.
        if ( GameDataStore.GetInstance ().HasKey ( Str_CV_1_UsedModelIndex ) == false || GameDataStore.GetInstance ().GetInt ( Str_CV_1_UsedModelIndex ) >= MiscData.GetCVCountByRoleIID( 1 ) )
            GameDataStore.GetInstance ().SetInt ( Str_CV_1_UsedModelIndex, GetDefaultCVIndex ( 1 ) );
        if ( GameDataStore.GetInstance ().HasKey ( Str_CV_2_UsedModelIndex ) == false || GameDataStore.GetInstance ().GetInt ( Str_CV_2_UsedModelIndex ) >= MiscData.GetCVCountByRoleIID( 2 ) )
            GameDataStore.GetInstance ().SetInt ( Str_CV_2_UsedModelIndex, GetDefaultCVIndex ( 2 ) );
        if ( GameDataStore.GetInstance ().HasKey ( Str_CV_3_UsedModelIndex ) == false || GameDataStore.GetInstance ().GetInt ( Str_CV_3_UsedModelIndex ) >= MiscData.GetCVCountByRoleIID( 3 ) )
            GameDataStore.GetInstance ().SetInt ( Str_CV_3_UsedModelIndex, GetDefaultCVIndex ( 3 ) );

        SaveSettings ();

        // Sound paths are refreshed after the indices have been fixed and saved.
        AudioData.RefreshSoundPaths ();
        InitSoundSettings ();
    }

    public static void SaveSettings () {
        GameDataStore.GetInstance ().Save ();
    }

    /// <summary>
    /// Keys are deleted without writing defaults; InitializeDefaults refills them on its next run.
    /// </summary>
    public static void ResetSettings () {
        for ( int i = 0 ; i < ARRAY_LENGTH ; i++ )
            GameDataStore.GetInstance ().DeleteKey ( lanraRaGameDataKeyList[i] );

        SaveSettings ();
    }

    public static bool IsMusicMuted () {
        // Only 1 means muted, so any other stored value reads as unmuted.
        return GameDataStore.GetInstance ().GetInt ( Str_MuteMusicKey ) == 1;
    }

    public static void SetMusicMute ( bool mute ) {
        if ( mute )
            GameDataStore.GetInstance ().SetInt ( Str_MuteMusicKey, 1 );
        else
            GameDataStore.GetInstance ().SetInt ( Str_MuteMusicKey, 0 );

        SaveSettings ();
    }

    public static bool IsSoundMuted () {
        return GameDataStore.GetInstance ().GetInt ( Str_MuteSoundKey ) == 1;
    }

    public static void SetSoundMute ( bool mute ) {
        if ( mute )
            GameDataStore.GetInstance ().SetInt ( Str_MuteSoundKey, 1 );
        else
            GameDataStore.GetInstance ().SetInt ( Str_MuteSoundKey, 0 );

        SaveSettings ();
    }

    public static bool IsBloodOff () {
        return GameDataStore.GetInstance ().GetInt ( Str_IsBloodOffKey ) == 1;
    }

    public static void SetBloodOff ( bool status ) {
        if ( status )
            GameDataStore.GetInstance ().SetInt ( Str_IsBloodOffKey, 1 );
        else
            GameDataStore.GetInstance ().SetInt ( Str_IsBloodOffKey, 0 );

        SaveSettings ();
    }

    public static bool IsGraphicHigh () {
        return GameDataStore.GetInstance ().GetInt ( Str_IsGraphchicHighKey ) == 1;
    }

    public static void SetGraphicHigh ( bool status ) {
        if ( status )
            GameDataStore.GetInstance ().SetInt ( Str_IsGraphchicHighKey, 1 );
        else
            GameDataStore.GetInstance ().SetInt ( Str_IsGraphchicHighKey, 0 );

        // The quality level is applied before saving. This also clears the caches listed in
        // InitSoundSettings.
        InitSoundSettings ();
        SaveSettings ();
    }

    /// <summary>
    /// Scans QualitySettings.names for "lanraRa-High" or "lanraRa-Low", depending on IsGraphicHigh,
    /// and selects each matching index without expensive changes. No match leaves the level
    /// unchanged, and with duplicate names the last one wins. EqInfoDict, MaterialCache and
    /// MapIconMaterials are cleared on every call.
    /// </summary>
    static void InitSoundSettings () {
        int i = 0;
        string[] qualityLevelNameArray = QualitySettings.names;

        if ( IsGraphicHigh () ) {
            i = 0;
            while ( i < qualityLevelNameArray.Length ) {
                if ( "lanraRa-High" == qualityLevelNameArray[i] )
                    QualitySettings.SetQualityLevel ( i, false );
                i++;
            }
        } else {
            i = 0;
            while ( i < qualityLevelNameArray.Length ) {
                if ( "lanraRa-Low" == qualityLevelNameArray[i] )
                    QualitySettings.SetQualityLevel ( i, false );
                i++;
            }
        }

        EquipmentFrame.EqInfoDict.Clear ();
        FriendFrame.MaterialCache.Clear ();
        LevelButtonV2.MapIconMaterials.Clear ();
    }

    public static bool IsCvMuted () {
        return GameDataStore.GetInstance ().GetInt ( Str_CVSelection ) == CvMuteEnabled;
    }

    /// <summary>
    /// Unlike the other setters, this does not call SaveSettings.
    /// </summary>
    public static void SetCvMute ( int value ) {
        GameDataStore.GetInstance ().SetInt ( Str_CVSelection, value );
    }

    static int GetDefaultCVIndex ( int type ) {
        return MiscData.GetSingleCACV ( type );
    }

    /// <summary>
    /// The key "CV_" + type + "_INDEX" matches the constants for types 1 to 3. No other type is set
    /// by InitializeDefaults.
    /// </summary>
    public static int GetCvIndex ( int type ) {
        return GameDataStore.GetInstance ().GetInt ( "CV_" + type + "_INDEX" );
    }

    /// <summary>
    /// Compares before writing, always saves, and does the refresh and unload only when the index
    /// changed. The UI sound list is reloaded only if a MainMenuTab object exists. Always returns
    /// 0.
    /// </summary>
    public static int SetCvIndex ( int type, int index ) {
        bool different = GetCvIndex ( type ) != index;
        GameDataStore.GetInstance ().SetInt ( "CV_" + type + "_INDEX", index );
        SaveSettings ();

        if ( different ) {
            AudioData.RefreshSoundPaths ();

            if ( GameObject.FindWithTag ( "MainMenuTab" ) )
                GameObject.FindWithTag ( "MainMenuTab" ).GetComponent<MonoMainMenuTab> ().GetUIAudioManager ().ReloadSoundList ();

            Resources.UnloadUnusedAssets ();
        }

        return 0;
    }
}
