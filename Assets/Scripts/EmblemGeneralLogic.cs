/*
 * Keeps the player's equipped emblem id and owned emblem list in static state shared by every
 * caller. Initialize loads the data tables, sets the equipped id to the no-emblem id and clears
 * the list to null. ReplaceItems installs a new list and carries over each known emblem's
 * to-be-seen flag. ValidateEquippedEmblem checks the equipped id against the VIP level and the
 * list, and sends an equip packet when it resets the id. The name, bonus, rank and level getters
 * pass the id and current VIP level to EmblemGeneralLogicData.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EmblemGeneralLogic
{
	private static SafeInt s_iCurEmblemID;
	private static List<EmblemItem> s_cEmblems;
	/// <summary>
	/// Set by SendEquipEmblem and read back through GetLastSentArgument and GetLastSentEmblemId.
	/// </summary>
	private static int s_iLastSentArgument;
	private static int s_iLastSentEmblemID;
	
	public static int pendingSendValue;
	public static int FirstState = 1;
	public static int SecondState = 2;
	
	public static void Initialize()
	{
		EmblemGeneralLogicData.LoadEmblemData();
		s_iCurEmblemID = new SafeInt(EmblemGeneralLogicData.NoEmblemId);
		s_cEmblems = null;
	}
	
	public static EmblemItem FindItemById(int iEmblemID)
	{
		if (s_cEmblems == null) return null; 
		foreach(EmblemItem cEmblemItem in s_cEmblems)
		{
			if (cEmblemItem.GetEmblemID() == iEmblemID) 
			{
				return cEmblemItem;
			}
		}
		return null;
	}
	
	public static void ValidateEquippedEmblem()
	{
		bool bNeedToSend = false;
		
		// The default emblem is dropped to no emblem when the VIP level is 0.
		if (s_iCurEmblemID.value == EmblemGeneralLogicData.DefaultEmblemId)
		{
			if (VIPGeneralLogic.GetVIP() == 0)
			{
				s_iCurEmblemID.value = EmblemGeneralLogicData.NoEmblemId;
				bNeedToSend = true;
			}
		}
		else if (s_iCurEmblemID.value > EmblemGeneralLogicData.CustomEmblemLimit)
		{
			// Ids above CustomEmblemLimit must appear in the owned list; while the list is still
			// null no check is made and the id is kept.
			if (s_cEmblems != null) 
			{
				bool bIsFind = false;
				for(int i=0; i<s_cEmblems.Count; i++)
				{
					if (s_iCurEmblemID.value == s_cEmblems[i].GetEmblemID()) 
					{
						bIsFind = true;
						break;
					}
				}
				if (!bIsFind) 
				{
					s_iCurEmblemID.value = EmblemGeneralLogicData.NoEmblemId;
					bNeedToSend = true;
				}
			}
		}
		
		// A packet goes out only when the id was reset above, with pendingSendValue as the result
		// flag.
		if (bNeedToSend) 
			SendEquipEmblem(s_iCurEmblemID.value, pendingSendValue);
	}
	
	public static int GetEquippedEmblemId()
	{
		return s_iCurEmblemID.value;
	}
	
	/// <summary>
	/// ui仅用于设置设为当前点击的徽章ID
	/// </summary>
	public static void SetEquippedEmblemId(int iCurEmblemID)
	{
		// The emblem page is refreshed only on a change, so setting the same id again does nothing
		// else.
		bool bNeedRefresh = s_iCurEmblemID.value != iCurEmblemID;
		s_iCurEmblemID.value = iCurEmblemID;
		if (bNeedRefresh) {
		GameObject go = GameObject.FindWithTag("EmblemBoxPageManager");
		if(go != null)
			((MonoEmblemBoxPageManager)go.GetComponent(typeof(MonoEmblemBoxPageManager))).Refresh();	
		}
	}
	
	public static void SendEquipEmblem(int iSendValue, int iHandleResultFlag)
	{
		// Stored before sending so later code can read back what the last packet carried.
		s_iLastSentArgument = iHandleResultFlag;
		s_iLastSentEmblemID = iSendValue;
		
		SetEquipedEmblemWritePacket writePacket = new SetEquipedEmblemWritePacket(iSendValue);
		MonoNetworkManagerV2.GetInstance().SendPack(writePacket);
	}

	public static string GetEquippedEmblemName()
	{
		return GetEmblemName(s_iCurEmblemID.value, VIPGeneralLogic.GetVIP());
	}
	
	public static string GetEmblemName(int iEmblemID, int iVIPLevel)
	{
		return EmblemGeneralLogicData.GetEmblemName(iEmblemID, iVIPLevel);
	}
	
	public static int GetEquippedEmblemBonus()
	{
		return GetEmblemBonus(s_iCurEmblemID.value, VIPGeneralLogic.GetVIP());
	}
	
	public static int GetEmblemBonus(int iEmblemID, int iVIPLevel)
	{
		// Returns the data table's name-id lookup, and the rank and level getters below return its
		// level and value lookups.
		return EmblemGeneralLogicData.GetEmblemNameId(iEmblemID, iVIPLevel);
	}
	
	public static int GetEquippedEmblemRank()
	{
		return GetEmblemRank(s_iCurEmblemID.value, VIPGeneralLogic.GetVIP());
	}
	
	public static int GetEmblemRank(int iEmblemID, int iVIPLevel)
	{
		return EmblemGeneralLogicData.GetEmblemLevel(iEmblemID, iVIPLevel);
	}
	
	public static int GetEquippedEmblemLevel()
	{
		return GetEmblemLevel(s_iCurEmblemID.value, VIPGeneralLogic.GetVIP());
	}
	
	public static int GetEmblemLevel(int iEmblemID, int iVIPLevel)
	{
		return EmblemGeneralLogicData.GetEmblemValue(iEmblemID, iVIPLevel);
	}
	
	public static List<EmblemItem> GetEmblemItems()
	{
		// A null list yields a fresh empty list, so adding to it leaves the stored state
		// untouched.
		return s_cEmblems != null ? s_cEmblems : new List<EmblemItem> ();
	}
	
	public static void ReplaceItems(List<EmblemItem> cEmblems) 
	{
		// On the first call the old list is null and every emblem is marked not to be seen. Later,
		// a kept emblem keeps its old flag and a new one is marked to be seen. For example, old
		// {5: false, 7: true} and new {5, 7, 9} give 5 false, 7 true, 9 true.
		Dictionary<int, bool> cOldData = null;
		if (s_cEmblems != null) {
			cOldData = new Dictionary<int, bool>();
			int k;
			for(k=0; k<s_cEmblems.Count; k++)
			{
				// Dictionary.Add throws if the old list holds the same id twice.
				cOldData.Add(s_cEmblems[k].GetEmblemID(), s_cEmblems[k].ToBeSeen());
			}
			// Clear also empties any list a caller got earlier from GetEmblemItems.
			s_cEmblems.Clear();
		}
		
		s_cEmblems = new List<EmblemItem>();
		int j;
		for(j=0; j<cEmblems.Count; j++)
		{
			if (cOldData == null) 
			{
				cEmblems[j].SetToBeSeen(false);
			}
			else 
			{
				if (cOldData.ContainsKey(cEmblems[j].GetEmblemID()))
				{ 
					cEmblems[j].SetToBeSeen(cOldData[cEmblems[j].GetEmblemID()]);
				}
				else
				{
					cEmblems[j].SetToBeSeen(true);
				}
			}
			s_cEmblems.Add(cEmblems[j]);
		}
		
		GameObject go = GameObject.FindWithTag("EmblemBoxPageManager");
		if(go != null)
			((MonoEmblemBoxPageManager)go.GetComponent(typeof(MonoEmblemBoxPageManager))).Refresh();	
	}
	
	public static int GetLastSentArgument() 
	{
		return s_iLastSentArgument;
	}
	
	public static int GetLastSentEmblemId() 
	{
		return s_iLastSentEmblemID;
	}
	
	public static int CountAvailableItems() 
	{
		int iRet = 0;
		if (s_cEmblems != null) {
			for (int i=0; i<s_cEmblems.Count; i++)
			{
				// Counts the emblems still flagged to be seen.
				if (s_cEmblems[i].ToBeSeen()) iRet ++;
			}
		}
		return iRet;
	}
	
	public static void DisableItem(EmblemItem cEmblemItem)
	{
		if (s_cEmblems != null) {
			for (int i=0; i<s_cEmblems.Count; i++)
			{
				// Matches by id, so every entry with that id is cleared, not only the given
				// object.
				if (s_cEmblems[i].GetEmblemID() == cEmblemItem.GetEmblemID())
				{
					s_cEmblems[i].SetToBeSeen(false);
				}
			}
		}
	}
}
