/*
 * Runs a timed PvP arena level. The constructor picks a scene from the player's progress and loads
 * a time-sorted list of scripted hazard events from a JSON asset. UpdateLevel then steps an idle,
 * preparing, running state machine each frame, driven by the level manager's start and running
 * states. Preparing spawns the scene monsters and shows READY and GO tips as the manager's state
 * progress falls, and running counts down _pvpDuration seconds before ending the level.
 * UpdateEvents pops due events from the front of the sorted list, and _runningTimeDoAnEvent turns
 * each one into gas, fire, thunder, flights or colour changes on the scene material, the last two
 * using the sliders created when leaving idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using SimpleJSON;

[Serializable]
public class TestPvPLevel : BaseLevelDesignExt
{
	/// <summary>
	/// State codes stored boxed in _currentType and stepped from 0 to 1 to 2 by UpdateLevel.
	/// </summary>
	protected static int StateIdle = 0;
	protected static int StatePreparing = 1;
	protected static int StateRunning = 2;
	/// <summary>
	/// Number of monster groups spawned once during preparation.
	/// </summary>
	public static int SpawnGroupCount = 4;
	protected object _currentType;
	/// <summary>
	/// 0 before READY, 1 after READY and 2 after GO, so each tip is shown only once.
	/// </summary>
	protected int _preparingShowCount;
	/// <summary>
	/// Match length in seconds; _pvpLefttime counts down from it while running.
	/// </summary>
	private static float _pvpDuration = 240f;
	private float _pvpLefttime;
	/// <summary>
	/// Seconds accumulated by UpdateEvents and compared with each event's _actTime.
	/// </summary>
	private float _runnedTime;
	private List<PvPSceneEvent> _events;
	private static int[] testPvPSceneID = new int[]{SceneData.PvPScene1, SceneData.PvPScene2, SceneData.PvPScene3, SceneData.PvPScene4};
	/// <summary>
	/// Parallel to testPvPSceneID: a scene becomes selectable once the highest cleared id reaches
	/// its entry here.
	/// </summary>
	private static int[] maxPosX = new int[]{0, 0, 78, 89};
	private float _sceneObjTime;
	protected ColorSliderTo _colorSliderTo1;
	protected ColorSliderTo _colorSliderTo2;
	private bool _testB;

	public TestPvPLevel()
	{
		_destinationX = 1000;
		_cameraRightX = _levelRightX = 1000 + 500;
		_levelLeftLock = false;
		_localPlayerBornX = (-250);
		_localPlayerBornZ = 300;
		// Counts the leading maxPosX entries not above the highest cleared id, and the scene is
		// drawn at random from that many. For example, id 80 passes 0, 0 and 78 and stops at 89,
		// so the index is 3 and Random.Range(0, 3) picks one of the first three scenes. Id 100
		// reaches 4 and allows all four, and an index of 0 still yields the first scene.
		int _dfltMaxPosX = MapGeneralLogicV2.GetHighestClearedId();
		int _currentPvPIdx = 0;
		for (_currentPvPIdx = 0; _currentPvPIdx < TestPvPLevel.maxPosX.Length; ++_currentPvPIdx)
		{
			if (_dfltMaxPosX < TestPvPLevel.maxPosX[_currentPvPIdx])
			{
				break;
			}
		}
		_sceneSuiteID = TestPvPLevel.testPvPSceneID[UnityEngine.Random.Range(0, Mathf.Min(_currentPvPIdx, TestPvPLevel.maxPosX.Length))];
		// Raised-floor scenes get a higher lower Z bound of 440.
		if (_sceneSuiteID == SceneData.RaisedFloorScene1 || _sceneSuiteID == SceneData.RaisedFloorScene2 || _sceneSuiteID == SceneData.RaisedFloorScene3 || _sceneSuiteID == SceneData.RaisedFloorScene4)
		{
			_levelLowerZ = 320 + 120;
		}
		_currentType = TestPvPLevel.StateIdle;
		_pvpLefttime = TestPvPLevel._pvpDuration;
		_colorSliderTo1 = null;
		_colorSliderTo2 = null;
		// Events are loaded once here; UpdateEvents consumes them and nothing refills the list.
		_initPVPSceneEvents();
	}

	/// <summary>
	/// Advances the state machine once per frame, then updates any existing colour sliders in every
	/// state, so colour changes started by events keep progressing.
	/// </summary>
	public override void UpdateLevel()
	{
		// _currentType holds a boxed int, so states are compared with
		// RuntimeServices.EqualityOperator; object == would compare references.
		object _vt13 = _currentType;
		if (RuntimeServices.EqualityOperator(_vt13, TestPvPLevel.StateIdle))
		{
			// Idle ends on the first frame the manager is out of its start state. Sliders are
			// built only if the scene material has both _Emission and _Color; otherwise they stay
			// null and colour events are ignored.
			if (!MonoBasicLevel.levelManager.IsInStartState())
			{
				_currentType = TestPvPLevel.StatePreparing;
				if (MonoBasicLevel.levelManager.GetSceneRenderer() != null)
				{
					if (MonoBasicLevel.levelManager.GetSceneRenderer().material.HasProperty("_Emission"))
					{
						if (MonoBasicLevel.levelManager.GetSceneRenderer().material.HasProperty("_Color"))
						{
							// Each slider is seeded with the material's current value of its
							// property.
							_colorSliderTo1 = new ColorSliderTo(MonoBasicLevel.levelManager.GetSceneRenderer().material, "_Emission", MonoBasicLevel.levelManager.GetSceneRenderer().material.GetColor("_Emission"), 0);
							_colorSliderTo2 = new ColorSliderTo(MonoBasicLevel.levelManager.GetSceneRenderer().material, "_Color", MonoBasicLevel.levelManager.GetSceneRenderer().material.GetColor("_Color"), 0);
						}
					}
				}
			}
		}
		else
		{
			if (RuntimeServices.EqualityOperator(_vt13, TestPvPLevel.StatePreparing))
			{
				if (MonoBasicLevel.levelManager.IsRunningState())
				{
					_currentType = TestPvPLevel.StateRunning;
				}
				else
				{
					UpdatePreparing();
				}
			}
			else
			{
				if (RuntimeServices.EqualityOperator(_vt13, TestPvPLevel.StateRunning))
				{
					// Counts down by frame time and passes the remaining seconds to _runningTime
					// each frame; EndLevel(false) is called once the remainder reaches zero or
					// below.
					this._pvpLefttime -= Time.deltaTime;
					this._runningTime(this._pvpLefttime);
					if (!(_pvpLefttime > 0))
					{
						SuperDebug.Log(19, "End");
						MonoBasicLevel.levelManager.EndLevel(false);
					}
				}
			}
		}
		if (!RuntimeServices.EqualityOperator(_colorSliderTo1, null))
		{
			_colorSliderTo1.Update();
		}
		if (!RuntimeServices.EqualityOperator(_colorSliderTo2, null))
		{
			_colorSliderTo2.Update();
		}
	}

	public override void InitializeLevel()
	{
	}

	public static int GetCameraLimitX()
	{
		return 1750;
	}

	/// <summary>
	/// Spawns SpawnGroupCount monsters. Each carries a 50% chance of an ExtraDrop plus one to three
	/// GunSkinDrop entries (Random.Range(1, 4) excludes 4), at a random x 50 units inside the level
	/// length and a random z within the level's band.
	/// </summary>
	protected virtual void _testPVPCreateSceneMonster()
	{
		for (int count = 0; count < TestPvPLevel.SpawnGroupCount; count++)
		{
			List<int> _dt = new List<int>();
			if (UnityEngine.Random.value > 0.5f)
			{
				_dt.Add(StaticObjectData.ExtraDrop);
			}
			int onum = UnityEngine.Random.Range(1, 4);
			for (int onum_i = 0; onum_i < onum; onum_i++)
			{
				_dt.Add(StaticObjectData.GunSkinDrop);
			}
			this.SpawnNpcAt(UnityEngine.Random.Range(50, this.GetLevelLength() - 50), UnityEngine.Random.Range(this.GetLevelLowerZ(), this.GetLevelUpperZ()), _dt, true);
		}
	}

	protected virtual int SpawnNpcAt(int x, int z, List<int> AI, bool fire)
	{
		// Height is derived from depth as y = z times FieldOfViewTangent, so z 300 with a tangent
		// of 0.5 would give y 150.
		return MonoBasicLevel.levelManager.GetNpcManager().CreateSceneMonster(new Vector3((float)x, (float)z * LevelConstants.FieldOfViewTangent, (float)z), AI, fire);
	}

	/// <summary>
	/// Runs on each preparing frame. The manager's state progress gates two one-time steps: READY,
	/// the monsters and the clock once progress is at most 0.9, then GO once it is at most 0.1.
	/// </summary>
	protected virtual void UpdatePreparing()
	{
		if (MonoBasicLevel.levelManager.IsInStartState())
		{
			return;
		}
		float _percentLeft = MonoBasicLevel.levelManager.GetCurrentStateProgress();
		if (_preparingShowCount == 0)
		{
			if (!(_percentLeft > 0.9f))
			{
				_testPVPCreateSceneMonster();
				MonoBasicLevel.levelManager.GetInLevelUI().ShowTextTips("READY!", false);
				MonoBasicLevel.levelManager.GetInLevelUI().StartClock(true);
				// Puts the full remaining time on the clock before the countdown starts.
				_runningTime(_pvpLefttime);
				MonoBasicLevel.levelManager.GetInLevelUI().TextClockPassedTime();
				_preparingShowCount++;
			}
		}
		else
		{
			if (_preparingShowCount == 1)
			{
				if (!(_percentLeft > 0.1f))
				{
					MonoBasicLevel.levelManager.GetInLevelUI().ShowTextTips("GO!", true);
					_preparingShowCount++;
				}
			}
		}
	}

	/// <summary>
	/// Builds _events from the events array of the PvPSceneData asset. Each entry's Time is the
	/// start, and each of its Scripts yields one PvPSceneEvent per Number per repeat.
	/// </summary>
	private void _initPVPSceneEvents()
	{
		_events = new List<PvPSceneEvent>();
		TextAsset jsonFile = AssetBundleData.LoadAsset("Data/Scenes/PvPSceneData") as TextAsset;
		JSONNode Node = JSON.Parse(jsonFile.text)["events"];
		if ((JSONNode)Node != null)
		{
			for (int i = 0; i < Node.Count; i++)
			{
				JSONNode eventList = Node[i] as JSONNode;
				if (eventList != null)
				{
					float startTime = eventList["Time"].AsFloat;
					for (int j = 0; j < eventList["Scripts"].Count; j++)
					{
						JSONNode scriptObj = (JSONNode)eventList["Scripts"][j] as JSONNode;

						/*如果循环多次*/
						int _repreatNum = 1;
						float _repreatFrom = 0;
						float _repreatTo = 0;
						// RepreatTo holds an end time and an interval; only its first two items
						// are read.
						JSONNode _repreatNode = scriptObj["RepreatTo"];
						if (_repreatNode != null)
						{
							for (int _ri = 0; _ri < _repreatNode.Count; _ri++)
							{
								JSONNode repreatData = (JSONNode)_repreatNode[_ri] as JSONNode;
								if (_ri == 0)
								{
									_repreatFrom = repreatData.AsFloat;
								}
								else
								if (_ri == 1)
								{
									_repreatTo = repreatData.AsFloat;
								}
							}
						}
						// Repeats only when both values are positive, and the count is truncated.
						// Time 30 with RepreatTo [120, 30] gives (120 - 30) / 30 = 3 events, at
						// 30, 60 and 90. A span shorter than the interval gives 0 and drops the
						// script entirely.
						if (!(_repreatFrom <= 0
							|| _repreatTo <= 0))
						{
							_repreatNum = (int)((_repreatFrom - startTime) / _repreatTo);
						}
						for (int loopi = 0; loopi < _repreatNum; loopi++)
						{
							// Number defaults to 1 and duplicates each repeat at the same time.
							int number = scriptObj["Number"] == null ? 1 : scriptObj["Number"].AsInt;
							for (int pi = 0; pi < number; pi++)
							{
								PvPSceneEvent _evt = new PvPSceneEvent(startTime + loopi * _repreatTo,
									scriptObj["ActiveTime"] == null ? 0 : scriptObj["ActiveTime"].AsFloat,
									(string)scriptObj["Type"],
									scriptObj["RandPos"] == null ? 0 : scriptObj["RandPos"].AsInt,
									scriptObj["Datas"]);
								_events.Add(_evt);
							}
						}

					}
				}
			}
		}
		// Sorts ascending by _actTime, which UpdateEvents relies on by checking only the front of
		// the list.
		_events.Sort((PvPSceneEvent a, PvPSceneEvent b) => {return a._actTime >= b._actTime ? (a._actTime <= b._actTime ? 0 : 1) : -1;});
	}

	/// <summary>
	/// Fires every event whose time has passed, possibly several in one frame, removing each from
	/// the front, and stops at the first one still in the future.
	/// </summary>
	public virtual void UpdateEvents()
	{
		if (_events.Count <= 0)
		{
			return;
		}
		_runnedTime += Time.deltaTime;
		PvPSceneEvent _eve = _events[0];
		while (!RuntimeServices.EqualityOperator(_eve, null)
		&& _runnedTime >= _eve._actTime)
		{
			_runningTimeDoAnEvent(_eve);
			_events.RemoveAt(0);
			_eve = null;
			if (_events.Count > 0)
			{
				_eve = _events[0];
			}
		}
	}

	/// <summary>
	/// Dispatches by _type, and unknown types do nothing. Random placement stays 50 units inside
	/// the level bounds and reads parameters from index 0. Fixed placement takes x and z from
	/// indices 0 and 1 ahead of the same parameters, with Flight330 also taking a direction at
	/// index 2.
	/// </summary>
	private void _runningTimeDoAnEvent(PvPSceneEvent _eve)
	{
		string eveType = _eve._type;
		if (eveType == "Gas")
		{
			if (_eve._randPos)
			{
				this.CreateEnvGas(UnityEngine.Random.Range(_levelLeftX + 50, _levelRightX - 50), UnityEngine.Random.Range(_levelLowerZ + 50, _levelUpperZ - 50), _eve._dataList[0], _eve._activeTime);
			}
			else
			{
				this.CreateEnvGas((int)(_eve._dataList[0]), (int)(_eve._dataList[1]), _eve._dataList[2], _eve._activeTime);
			}
		}
		else
		{
			if (eveType == "Fire")
			{
				if (_eve._randPos)
				{
					this.CreateStaticFire(UnityEngine.Random.Range(_levelLeftX + 50, _levelRightX - 50), UnityEngine.Random.Range(_levelLowerZ + 50, _levelUpperZ - 50), _eve._dataList[0], _eve._activeTime);
				}
				else
				{
					NPCFireArea _fire = this.CreateStaticFire((int)(_eve._dataList[0]), (int)(_eve._dataList[1]), _eve._dataList[2], _eve._activeTime);
				}
			}
			else
			{
				if (eveType == "Thunder")
				{
					if (_eve._randPos)
					{
						BossElectThunder _like = this.CreateThunder(UnityEngine.Random.Range(_levelLeftX + 50, _levelRightX - 50), UnityEngine.Random.Range(_levelLowerZ + 50, _levelUpperZ - 50), _eve._dataList[0], _eve._dataList[1], _eve._dataList[2]);
					}
					else
					{
						BossElectThunder _lie = this.CreateThunder((int)(_eve._dataList[0]), (int)(_eve._dataList[1]), _eve._dataList[2], _eve._dataList[3], _eve._dataList[4]);
					}
				}
				else
				{
					if (eveType == "Flight330")
					{
						// Random flights start 50 units inside the left edge heading 1 or inside
						// the right edge heading -1, with even odds.
						if (_eve._randPos)
						{
							if (UnityEngine.Random.value > 0.5f)
							{
								NPC330Flight _like = MonoBasicLevel.levelManager.GetNpcManager().CreateFlight330(_levelLeftX + 50, UnityEngine.Random.Range(_levelLowerZ + 50, _levelUpperZ - 50), 1, _eve._dataList[0], _eve._dataList[1]);
							}
							else
							{
								MonoBasicLevel.levelManager.GetNpcManager().CreateFlight330(_levelRightX - 50, UnityEngine.Random.Range(_levelLowerZ + 50, _levelUpperZ - 50), -1, _eve._dataList[0], _eve._dataList[1]);
							}
						}
						else
						{
							NPC330Flight _lie = MonoBasicLevel.levelManager.GetNpcManager().CreateFlight330((int)(_eve._dataList[0]), (int)(_eve._dataList[1]), (int)(_eve._dataList[2]), _eve._dataList[3], _eve._dataList[4]);
						}
					}
					else
					{
						if (eveType == "EmissionColor")
						{
							// Skipped when the slider was not created on leaving idle; the data
							// holds RGBA at indices 0 to 3.
							if (_colorSliderTo1 != null)
							{
								_colorSliderTo1.Restart(new Color(_eve._dataList[0], _eve._dataList[1], _eve._dataList[2], _eve._dataList[3]), _eve._activeTime);
							}
						}
						else
						{
							if (eveType == "MainColor")
							{
								if (_colorSliderTo2 != null)
								{
									_colorSliderTo2.Restart(new Color(_eve._dataList[0], _eve._dataList[1], _eve._dataList[2], _eve._dataList[3]), _eve._activeTime);
								}
							}
						}
					}
				}
			}
		}
	}
}

/// <summary>
/// One scheduled scene action: trigger time, type name, random-placement flag, numeric parameters
/// and active time, all taken from one PvPSceneData script.
/// </summary>
[Serializable]
public class PvPSceneEvent
{
	public float _actTime;
	public string _type;
	public bool _randPos;
	public List<float> _dataList;
	public float _activeTime;

	public PvPSceneEvent(float actTime, float activeTime, string type, int randType, JSONNode _datasNode)
	{
		_actTime = actTime;
		_activeTime = activeTime;
		_type = type;
		// Only randType 1 selects random placement.
		_randPos = randType == 1 ? true : false;
		_dataList = new List<float>();
		int _didx;
		// Every Datas item is read with AsFloat, so coordinates and integer codes are cast back by
		// _runningTimeDoAnEvent.
		for (_didx = 0; _didx < _datasNode.Count; ++_didx)
		{
			JSONNode data = (JSONNode)_datasNode[_didx] as JSONNode;
			_dataList.Add(data.AsFloat);
		}
	}
}
