/*
 * Holds scene names as mutable public static strings, so code can refer to a scene through a field
 * instead of a literal.
 */
using System;
using UnityEngine;
using SimpleJSON;

[Serializable()]
public class SceneGeneralLogicDataV2 {
    
    [NonSerialized] public static string EntrySceneName = "GameEntryScene";
	[NonSerialized] public static string IndexMenuSceneName = "IndexMenu";
	[NonSerialized] public static string MangaCgSceneName = "MangaCG";
	
	[NonSerialized] public static string UpdatingAssetsSceneName = "UpdatingAssets";
	[NonSerialized] public static string MainMenuSceneName = "MainMenu";
	[NonSerialized] public static string MainMenuIPadSceneName = "MainMenuIPad";
	[NonSerialized] public static string MainMenuIPhone5SceneName = "MainMenuIPhone5";
	
	/// <summary>
	/// All three loading-menu fields hold the same name, so they resolve to one scene unless one of
	/// them is reassigned.
	/// </summary>
	[NonSerialized] public static string LoadingMenuSceneName = "LoadingMenuV2";
	[NonSerialized] public static string LoadingMenuSceneNameB = "LoadingMenuV2";
	[NonSerialized] public static string LoadingMenuSceneNameC = "LoadingMenuV2";
	
	[NonSerialized] public static string GameLevelSceneName = "GameLevelScene";
}
