/*
 * Keeps a component alive across scene loads that, whenever the app resumes from pause, checks
 * running process names against a blacklist and stops the game by throwing an exception on the
 * first match. IsCheating goes through the process list, logging and skipping any process whose
 * name can't be read.
 */
using System;
using System.Diagnostics;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoAntiCheatManager : MonoBehaviour
{
	// Use this for initialization
	public virtual void Awake ()
	{
		DontDestroyOnLoad (this);
	}
	
	public virtual void OnApplicationPause (bool pause)
	{
		// Only a resume (pause false) triggers the scan; going into pause does nothing.
		if (!pause) {
			if (IsCheating ()) {
				ShutDownTheGame ();
			}
		}
	}

	public static bool IsCheating ()
	{
		SuperDebug.Log (SuperDebug.DEFAULT, "Start checking cheat processes.");
		Process[] procs = Process.GetProcesses ();
		foreach (var item in procs) {
			try {
				string currentProcessName = item.ProcessName;
				if (AntiCheatLogicData.IsBlacklisted (currentProcessName)) {
					SuperDebug.Log (SuperDebug.DEFAULT, "The Process's name is: " + currentProcessName);
					return true;
				}
			} catch (Exception e) {
				SuperDebug.Log (SuperDebug.DEFAULT, e.Message);
			}
		}

		return false;
	}

	public static void ShutDownTheGame ()
	{
		SuperDebug.Log (SuperDebug.DEFAULT, "The Player is Trying to use a cheat process!");
		// Throwing rather than quitting hands the exit to whatever handles logged exceptions.
		throw new Exception (MoleExceptions.CHEATING_DATA_EXCEPTION);
	}
}
