/*
 * Shows achievement popups one at a time from a static queue. Add queues an item and creates a
 * popup object when none tagged AchievementPop exists. The popup's Awake takes the head of the
 * queue, or destroys itself if the queue is empty. Update slides the popup from StartYPos to its
 * end position, holds it for StayDuration, slides it back and destroys it; OnDestroy then creates
 * the next popup if items remain. IsAnimation reports whether a popup has started moving and not
 * yet finished.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class MonoAchievementPop : MonoBehaviour
{
	private int _endYPos = 0;

	private float _timeLeft = 0f;

	private int _status = 0;

	/// <summary>
	/// Static, created on the first Add and shared by every popup instance.
	/// </summary>
	private static List<AchievementItem> PendingAchievements;

	private static int FinishedTextId = 10289;

	private static int StartYPos = 430;

	private static int EndYPosDefault = 266;

	private static int EndYPosStandard = 330;

	private static float MoveDuration = 1.5f;

	private static float StayDuration = 3f;

	private static int StatusMoveIn = 1;

	private static int StatusStay = 2;

	private static int StatusMoveOut = 3;

	private static bool IsAnimating;

	public virtual void Awake()
	{
		if (PendingAchievements.Count > 0)
		{
			SetupAchieveAndAct(PendingAchievements[0]);
			PendingAchievements.RemoveAt(0);
		}
		else
		{
			Object.Destroy(((Component)this).gameObject);
		}
	}

	public virtual void Update()
	{
		// Waits only before the first tick: while the timer still equals MoveDuration and a task
		// popup is animating, this popup does not start.
		if (_status == StatusMoveIn && _timeLeft == MoveDuration)
		{
			if (MonoTaskPop.IsAnimation())
			{
				return;
			}
		}
		IsAnimating = true;
		_timeLeft -= Time.deltaTime;
		if (_status == StatusMoveIn)
		{
			if (_timeLeft <= 0f)
			{
				// When time runs out, the popup snaps exactly to _endYPos and the stay timer
				// starts.
				int endYPos = _endYPos;
				Vector3 val = ((Component)this).transform.position;
				val.y = endYPos;
				((Component)this).transform.position = val;
				_timeLeft = StayDuration;
				_status = StatusStay;
			}
			else
			{
				// Lerps from the current position rather than the start, so each frame closes a
				// growing share of the remaining gap and the motion eases out; halfway through, t
				// is 0.5.
				float y = Mathf.Lerp(((Component)this).transform.position.y, _endYPos, 1f - (_timeLeft / MoveDuration));
				Vector3 val = ((Component)this).transform.position;
				val.y = y;
				((Component)this).transform.position = val;
			}
		}
		else if (_status == StatusStay)
		{
			if (_timeLeft <= 0f)
			{
				// The stay only counts down; the move out reuses MoveDuration.
				_timeLeft = MoveDuration;
				_status = StatusMoveOut;
			}
		}
		else if (_status == StatusMoveOut)
		{
			if (_timeLeft <= 0f)
			{
				Object.Destroy(((Component)this).gameObject);
				// Cleared only when the move out ends.
				IsAnimating = false;
			}
			else
			{
				float y = Mathf.Lerp(((Component)this).transform.position.y, StartYPos, 1f - (_timeLeft / MoveDuration));
				Vector3 val = ((Component)this).transform.position;
				val.y = y;
				((Component)this).transform.position = val;
			}
		}
	}

	public virtual void OnDestroy()
	{
		if (PendingAchievements.Count > 0)
		{
			// Each destroyed popup spawns the next one, so queued items chain until the queue is
			// empty.
			GameObject val = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Achievement/AchievementPop") as GameObject);
			val.name = "AchievementPop";
			Object.DontDestroyOnLoad(val);
		}
	}

	public virtual void SetupAchieveAndAct(AchievementItem achievement)
	{
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("TitleText"), achievement.GetNameTextId(), CommonMenuUIData.ColorOrange, true);
		CommonMenuUIData.SetTextById(((Component)this).transform.Find("FinishedText"), FinishedTextId, CommonMenuUIData.ColorGrayMedium, true);
		_status = StatusMoveIn;
		_timeLeft = MoveDuration;
		int num;
		int height;
		// Both cases start at StartYPos (430); only the end differs: 330 on standard screens and
		// 266 otherwise.
		if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
		{
			height = StartYPos;
			Vector3 val = ((Component)this).transform.position;
			val.y = height;
			((Component)this).transform.position = val;
			_endYPos = EndYPosStandard;
		}
		else
		{
			height = StartYPos;
			Vector3 val = ((Component)this).transform.position;
			val.y = height;
			((Component)this).transform.position = val;
			_endYPos = EndYPosDefault;
		}
		num = ((Component)((Component)this).transform.Find("Icon")).renderer.material.mainTexture.width;
		int height2 = ((Component)((Component)this).transform.Find("Icon")).renderer.material.mainTexture.height;
		((Component)((Component)this).transform.Find("Icon")).GetComponent<MeshFilter>().mesh.uv = AchievementGeneralLogicData.GetIconUvs(achievement.GetIconId(), num, height2);
	}

	public static void Add(AchievementItem achievement)
	{
		if (PendingAchievements == null)
		{
			PendingAchievements = new List<AchievementItem>();
		}
		PendingAchievements.Add(achievement);
		// Only one popup is created at a time; later items wait in the queue.
		if (!(bool)GameObject.FindWithTag("AchievementPop"))
		{
			GameObject val = (GameObject)Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Achievement/AchievementPop") as GameObject);
			val.name = "AchievementPop";
			Object.DontDestroyOnLoad(val);
		}
	}

	public static bool IsAnimation()
	{
		return IsAnimating;
	}
}
