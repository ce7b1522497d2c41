using System;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// The world boss corner of the map: the boss stage button with the boss's form, health and time
/// left, refreshed whenever the server sends the boss. Tapping it opens the boss stage's detail.
/// </summary>
[Serializable]
public class MonoWorldBossPanel : MonoBehaviour
{
	[NonSerialized]
	public static int OPEN_TIME_TEXT_ID = 10857;

	private WorldBossLevelButton _levelButton;

	private LevelMetaDataV2 _levelMeta;

	public virtual void Awake()
	{
		_levelMeta = FindWorldBossLevel();
		_levelButton = new WorldBossLevelButton(transform.Find("WorldBossLevelButton").gameObject, new ButtonCallback(OpenLevelDetail));
	}

	private static LevelMetaDataV2 FindWorldBossLevel()
	{
		LevelMetaDataV2[] levels = MapGeneralLogicV2.GetAllLevels();
		for (int i = 0; i < levels.Length; i++)
		{
			if (levels[i] != null && levels[i].IsWorldBossLevel(MapGeneralLogicDataV2.kDataKeyMapSN))
				return levels[i];
		}
		return null;
	}

	public virtual void Start()
	{
		Refresh();
	}

	/// <summary>
	/// Shows the boss the server sent last.
	/// </summary>
	public virtual void Refresh()
	{
		_levelButton.SetBossData(this, _levelMeta, WorldBossGeneralLogic.GetBossItem());
	}

	private void OpenLevelDetail()
	{
		if (GameObject.Find("WorldBossLevelDetailManager") == null)
		{
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossLevelDetailManager")).name = "WorldBossLevelDetailManager";
			((MonoWorldBossLevelDetailManager)GameObject.Find("WorldBossLevelDetailManager").GetComponent(typeof(MonoWorldBossLevelDetailManager))).InitForWorldBossLevelDetail(_levelMeta);
		}
	}

	public virtual void Update()
	{
		if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.Find("WorldBossLevelDetailManager") != null)
			return;
		_levelButton.ProcessInput();
	}

	public virtual void Destroy()
	{
		_levelButton.Release();
		UnityEngine.Object.Destroy(gameObject);
	}
}
