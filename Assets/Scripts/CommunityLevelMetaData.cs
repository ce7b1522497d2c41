/*
 * Stores a community level's state, progress and reset deadline alongside the base level data it
 * is built from. Progress is reported as a fraction of MaxProgress. The reset deadline is kept as
 * an absolute local time, so the remaining countdown is recomputed on each query.
 */
using UnityEngine;
using System;

[Serializable]
public class CommunityLevelMetaData : LevelMetaDataV2
{
    private int _comunityLevelState;
    private int _communityLevelProgress;
    private DateTime _communityLevelResetTime;

    public static int MaxProgress = 1000;

    /// <summary>
    /// State starts at -1 and progress at 0. The reset time stays at its default
    /// (DateTime.MinValue) until SetResetTime runs, so GetRemainingTime returns zero until then.
    /// </summary>
    public CommunityLevelMetaData(LevelMetaDataV2 previousData) : base(previousData)
    {
        //initial community state
        _comunityLevelState = -1;
        _communityLevelProgress = 0;
    }

    public int GetState()
    {
        return _comunityLevelState;
    }
    
    public void SetState(int comunityLevelState)
    {
        _comunityLevelState = comunityLevelState;
    }

    public int GetProgress()
    {
        return _communityLevelProgress;
    }
    
    public void SetProgress(int communityLevelProgress)
    {
        _communityLevelProgress = communityLevelProgress;
    }

    public float GetProgressRatio()
    {
        // Multiplying by 1f forces float division, e.g. progress 250 gives 0.25; values above
        // MaxProgress give a ratio above 1.
        return  (1f * _communityLevelProgress / MaxProgress);
    }

	public void SetResetTime(int communityLevelResetTimeCounter)
	{
		if(communityLevelResetTimeCounter != 0){
			// A nonzero counter is a number of seconds from now, stored as an absolute deadline;
			// zero stores MinValue, which is already in the past.
			_communityLevelResetTime = DateTime.Now.AddSeconds(communityLevelResetTimeCounter);
		}else{
			_communityLevelResetTime = DateTime.MinValue;
		}

	}

	public DateTime GetResetTime()
	{
		return _communityLevelResetTime;
	}
	
	public TimeSpan GetRemainingTime()
	{
		TimeSpan remainingTS;
		// Only a future deadline yields a positive span, e.g. a deadline 90 seconds ahead returns
		// 1 min 30 s.
		if(DateTime.Compare(DateTime.Now, _communityLevelResetTime) < 0)
		{
			TimeSpan timespan1 = new TimeSpan(_communityLevelResetTime.Ticks);
			TimeSpan timespan2 = new TimeSpan(DateTime.Now.Ticks);
			TimeSpan countingDownTS = timespan1.Subtract(timespan2).Duration();
			remainingTS = countingDownTS;
		}	
		else{
			remainingTS = TimeSpan.Zero;
		}

		return remainingTS;
	}


}
