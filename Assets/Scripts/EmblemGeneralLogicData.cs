/*
 * Loads emblem rows from a tab-separated text asset into private static parallel lists and
 * resolves emblem ids to rows through GetEmblemIDX. Each getter returns an empty string or 0 when
 * the row is 0 and otherwise reads its list. LoadEmblemData must run first, and the mapping
 * depends on VIPGeneralLogicData.LevelCount.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EmblemGeneralLogicData
{
	
	// 엠블렘 데이터를 가져오기 위한 정보들
	public static string EmblemDataPath = "Data/EmblemData";
	
	/***********************
	XML 정보를 보관하기 위한 변수들 선언 영역
	***********************/
	public static int EmblemCount;
	
	/// <summary>
	/// Filled for rows 1 through EmblemCount; index 0 is never read, since every getter returns
	/// early when GetEmblemIDX gives 0.
	/// </summary>
	private static SafeList<int> emblemId;
	private static SafeList<string> emblemName;
	private static SafeList<int> emblemUV;
	private static SafeList<int> emblemCost;
	
	/************************
	상수 정의 영역
	************************/
	public static int NoEmblemId;
	public static int DefaultEmblemId = 1;
	public static int CustomEmblemLimit = 5000;
	private static int TEXTURE_SIZE = 96;
	
	/************************
	실제 유니티에서 XML 파일을 긁어서 변수의 XML 정보를 사용하는 영역
	************************/
	public static void LoadEmblemData()
	{
		UnityEngine.TextAsset textData = AssetBundleData.LoadAsset(EmblemDataPath) as UnityEngine.TextAsset;
		String[] XMLData= textData.text.Split((GlobalVars.NewlineToken.ToCharArray())[0]);
		
		// 데이터가 몇개 있는가를 체크하는 영역..
		int dataCount;
		for (dataCount = 0 ; dataCount < XMLData.Length ; ++dataCount)
		{
			if (XMLData[dataCount].Length < 1)
				break;
		}
		
		EmblemCount = dataCount - 1;
		emblemId = new SafeList<int>(EmblemCount + 1);		
		emblemName = new SafeList<string>(EmblemCount + 1);		
		emblemUV = new SafeList<int>(EmblemCount + 1);		
		emblemCost = new SafeList<int>(EmblemCount + 1);
		
		// 파싱 시작 영역
		for (int row = 1 ; row <= EmblemCount ; ++row)
		{
			//데이터 파싱..
			String[] parseData = XMLData[row].Split((GlobalVars.TabToken.ToCharArray())[0]);
			emblemId[row] = UnityBuiltins.parseInt(parseData[0]);
			// Column 1 is not read; column 2 holds a text key that the getters pass to
			// LocalizationGeneralLogicData.ParseTextId.
			emblemName[row] = parseData[2];
			emblemUV[row] = UnityBuiltins.parseInt(parseData[3]);
			emblemCost[row] = UnityBuiltins.parseInt(parseData[4]);
		}
	}
	
	public static String GetEmblemName(int id, int nowFirstEmblem)
	{
		int idx = GetEmblemIDX(id, nowFirstEmblem);
		if(idx == 0)
		{
			return string.Empty;
		}
		
		return LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(emblemName[idx]));
	}
	
	public static int GetEmblemNameId(int id, int nowFirstEmblem)
	{
		int idx = GetEmblemIDX(id, nowFirstEmblem);
		if(idx == 0)
		{
			return 0;
		}
		
		return LocalizationGeneralLogicData.ParseTextId(emblemName[idx]);
	}

	public static int GetEmblemLevel(int id, int nowFirstEmblem)
	{
		int idx = GetEmblemIDX(id, nowFirstEmblem);
		if(idx == 0)
		{
			return 0;
		}
		
		return emblemUV[idx];
	}

	public static int GetEmblemValue(int id, int nowFirstEmblem)
	{
		int idx = GetEmblemIDX(id, nowFirstEmblem);
		if(idx == 0)
		{
			return 0;
		}
		
		return emblemCost[idx];
	}
	
	/// <summary>
	/// NoEmblemId and any other id up to CustomEmblemLimit give 0, DefaultEmblemId gives the
	/// caller's nowFirstEmblem, and larger ids follow the VIPGeneralLogicData.LevelCount rows.
	/// Example: LevelCount 10 and id 5003 give row 13.
	/// </summary>
	private static int GetEmblemIDX(int id, int nowFirstEmblem)
	{
		if(id != NoEmblemId)
		{
			if(id == DefaultEmblemId)
			{
				return nowFirstEmblem;
			}	
			else if(id <= CustomEmblemLimit)
			{
				return 0;
			}
			else
			{
				return VIPGeneralLogicData.LevelCount + id - CustomEmblemLimit;
			}
		}
		else
		{
			return 0;
		}
	}
	
	public static Vector2[] GetEmblemIconUVs(int id, int tWidth, int tHeight)
	{
		Vector2[] returnValue = new Vector2[4];
		if (id <= 0)
			id = 1;
		
		// Columns per row use TEXTURE_SIZE, while cells step TEXTURE_SIZE + 1 pixels and each
		// corner moves one pixel inward.
		int width = tWidth / TEXTURE_SIZE;
		int offsetW = (id - 1) % width;
		int offsetH = (id - 1) / width;
		float UnitW = (float)(TEXTURE_SIZE + 1) / (tWidth);
		float UnitH = (float)(TEXTURE_SIZE + 1) / (tHeight);
		// 1px로 환산
		float UV_MARGIN_W = 1.0f / (tWidth);
		float UV_MARGIN_H = 1.0f / (tHeight);
		
		// Example: a 388 by 388 atlas gives width 4 and UnitW 0.25; id 2 gives offsetW 1, offsetH
		// 0, so corner 0 is (0.25 + 1/388, 0.75 + 1/388).
		returnValue[0] = new Vector2((float)offsetW * UnitW + UV_MARGIN_W, 1.0f - (float)(offsetH + 1) * UnitH + UV_MARGIN_H);
		returnValue[1] = new Vector2((float)(offsetW + 1) * UnitW - UV_MARGIN_W, 1.0f - (float)offsetH * UnitH - UV_MARGIN_H);
		returnValue[2] = new Vector2((float)(offsetW + 1) * UnitW - UV_MARGIN_W, 1.0f - (float)(offsetH + 1) * UnitH + UV_MARGIN_H);
		returnValue[3] = new Vector2((float)offsetW * UnitW + UV_MARGIN_W, 1.0f - (float)offsetH * UnitH - UV_MARGIN_H);
		return returnValue;
	}
}
