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

	private TabbedShortFunctionButton _rankButton;

	private TabbedShortFunctionButton _exchangeButton;

	public virtual void Awake()
	{
		_levelMeta = FindWorldBossLevel();
		_levelButton = new WorldBossLevelButton(transform.Find("WorldBossLevelButton").gameObject, new ButtonCallback(OpenLevelDetail));
		_rankButton = new TabbedShortFunctionButton(transform.Find("RankButton"), new ButtonCallback(OpenRank));
		_exchangeButton = new TabbedShortFunctionButton(transform.Find("ExchangeButton"), new ButtonCallback(OpenExchange));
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

	/// <summary>
	/// The boss ranking and the exchange take the map's place; their backs make it again.
	/// </summary>
	private void OpenRank()
	{
		((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
		if (GameObject.Find("WorldBossRankMenuBar") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossRankMenuBar")).name = "WorldBossRankMenuBar";
	}

	private void OpenExchange()
	{
		((MonoMapPageManager)GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))).Destroy();
		if (GameObject.Find("WorldBossExchangePageManager") == null)
			UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/WorldBossExchangePageManager")).name = "WorldBossExchangePageManager";
	}

	public virtual void Update()
	{
		// The map that holds the panel says when a page covers it.
		if (((MonoMapPageManager)transform.parent.GetComponent(typeof(MonoMapPageManager))).IsCovered() || GameObject.Find("WorldBossLevelDetailManager") != null)
			return;
		_levelButton.ProcessInput();
		_rankButton.ProcessInput();
		_exchangeButton.ProcessInput();
	}

	public virtual void Destroy()
	{
		_levelButton.Release();
		UnityEngine.Object.Destroy(gameObject);
	}
}
