using System;
using UnityEngine;

/// <summary>
/// Where the player is in the tutorial. The step runs over the rows of TutorialGeneralLogicData
/// (1 to LastStepIndex); the progress, kept in PlayerPrefs and reported to the server, is the
/// event id of the last step done.
/// </summary>
[Serializable]
public class TutorialGeneralLogic
{
	[NonSerialized]
	public static string StepKey = "Tutorial_Step";

	[NonSerialized]
	public static string ProgressKey = "Tutorial_Progress";

	/// <summary>Set to start the current step without waiting for its target to appear.</summary>
	[NonSerialized]
	public static bool ReadyCheckNow;

	[NonSerialized]
	private static int _currentStep;

	/// <summary>Reads the steps for this screen shape and the stored step.</summary>
	public static void Init()
	{
		TutorialGeneralLogicData.LoadTutorialSteps();
		_currentStep = PlayerPrefs.GetInt(StepKey, 1);
		ReadyCheckNow = false;
	}

	public static int GetCurrentStep() => _currentStep;

	public static void SetCurrentStep(int step)
	{
		_currentStep = step;
		PlayerPrefs.SetInt(StepKey, step);
	}

	/// <summary>A step with an event id stores it as the progress and reports it to the server.</summary>
	public static void TriggerStepEvent(int eventId)
	{
		PlayerPrefs.SetInt(ProgressKey, eventId);
		MonoNetworkManagerV2.GetInstance().SendPack(new TutorialProgressWritePacket(eventId));
	}

	public static int GetTutorialProgress() => PlayerPrefs.GetInt(ProgressKey, 0);

	/// <summary>Starts the tutorial over from step 1.</summary>
	public static void ResetTutorialState()
	{
		SetCurrentStep(1);
		PlayerPrefs.SetInt(ProgressKey, 0);
	}

	public static bool IsTutorialFinished() => _currentStep > TutorialGeneralLogicData.LastStepIndex;
	public static bool IsTutorialCompleted() => IsTutorialFinished();
	public static bool kvu() => IsTutorialFinished();
	public static bool isTutorial() => !IsTutorialFinished();
}
