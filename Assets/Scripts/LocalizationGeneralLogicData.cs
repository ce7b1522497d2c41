/*
 * Loads localized strings from a tab-separated text map into a hashtable keyed by integer id. The
 * column read is chosen by GlobalVars.DefaultServerIndex. It also offers lookup and formatting
 * helpers. LoadTextMap must run before GetText. Text may carry markup: "#n" for a newline, a
 * leading "#!ALB(n)" asking WrapText to wrap at width n, and "#(" and "#)" marking colored spans
 * for GetColoredText.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System.Collections;

using System.Text.RegularExpressions;
using System.Globalization;

[Serializable]
public class LocalizationGeneralLogicData
{
	[NonSerialized]
	public static String TextMapPath = "Data/TextMap";
	
    [NonSerialized]
    public static String TextTokenPrefix = "TEXT";
    
    [NonSerialized]
    public static String NullToken =  "NULL";
    
    [NonSerialized]
    private static Hashtable container;


	public static string GetText(int id)
	{
		// Unknown ids give an empty string rather than an exception.
		return container.Contains(id)?container[id] as String:string.Empty;
    }
    
    public static string GetColoredText(int id)
    {
    	string txt = GetText(id);
    	// "#(" opens a span with a bracketed hex color tag for the orange color, and "#)" closes
    	// it with "[-]".
    	txt = txt.Replace("#(", string.Format("[{0}]", CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange)));
    	txt = txt.Replace("#)", "[-]");
    	return txt;
    }
    
    public static int ParseTextId(string token)
    {
        int id;
        // The token must begin with the prefix, so "TEXT123" gives 123. Any other token throws.
        if(token.IndexOf(TextTokenPrefix) == 0)
        	id = UnityBuiltins.parseInt(token.Substring(TextTokenPrefix.Length));
        else
        	throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        
        return id;
    }

	public static void LoadTextMap()
	{
		container = new Hashtable ();
		
		TextAsset txt = AssetBundleData.LoadAsset (TextMapPath) as TextAsset;
		String[] fstream = txt.text.Split (GlobalVars.NewlineToken [0]);
		// Row 0 is a header and is skipped. Empty rows are skipped below rather than ending the
		// read.
		int line_num = fstream.Length - 1;
		
		SuperDebug.Log(3, "Line num: " + line_num);
		
		int switch_lanval = GlobalVars.DefaultServerIndex;
		int fetch;
		
		// Each known channel index picks one language column, from 1 to 5. An unrecognized index
		// throws before any row is read.
		if (switch_lanval == GlobalVars.ChannelIndexDefault)
			fetch = 1;
		else if (switch_lanval == GlobalVars.ChannelIndex1)
			fetch = 2;
		else if (switch_lanval == GlobalVars.ChannelIndex2)
			fetch = 3;
		else if (switch_lanval == GlobalVars.ChannelIndex3)
			fetch = 4;
		else if (switch_lanval == GlobalVars.ChannelIndex4)
			fetch = 5;
		else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		Regex regNewLine = new Regex("#n");
		// \G anchors the match at the start position, so the wrap tag is only recognized at the
		// very beginning of a string.
		Regex regALB = new Regex(@"\G#!ALB\((\d*)\)");

		string [] tmp;
		for (int i=1; i<=line_num; i++)
		{
			tmp = fstream[i].Split (GlobalVars.TabToken[0]);
			SuperDebug.Log(3, "Line #: " + i);
			SuperDebug.Log(3, "Line: " + fstream[i]);
			
			SuperDebug.Log(3, "Tokens: " + tmp.Length);
			
			if(tmp.Length < 1 || tmp[0].Length < 1)
            {
				continue;
			}
			
			SuperDebug.Log(3,"Before remove quotation");
			
			// A value that starts with a quote loses its first and last characters, which removes
			// the surrounding quotes.
			for(int j=0;j<tmp.Length;j++)
			{
				if(!string.IsNullOrEmpty(tmp[j]) && tmp[j].Length > 0)
					if (tmp[j][0] == '"')
	                {
	                    tmp[j] = tmp[j].Substring(1, tmp[j].Length - 2);
	                }
			}
			
			SuperDebug.Log(3,"After remove quotation");
			
			// If the wrap tag is present, wrapping is applied and the "#n" replacement below is
			// skipped for that row.
			Match textMatched = regALB.Match (tmp[fetch], 0);
			if (textMatched.Success)
			{
				int albId = UnityBuiltins.parseInt(textMatched.Groups[1].Value);
				tmp[fetch] = WrapText(tmp[fetch].Substring(textMatched.Length), albId);
			}
			else if (regNewLine.IsMatch(tmp[fetch]))
			{
				tmp[fetch] = regNewLine.Replace(tmp[fetch], "\n");
			}
			SuperDebug.Log(3,"After line break");

				// A later row with the same id overwrites an earlier one.
				container[UnityBuiltins.parseInt(tmp[0])] = tmp[fetch];
			
			SuperDebug.Log(3,"After input textmap");
		}
	}
	
	
	
	/// <summary>
	/// Counts display width unit by unit and inserts "\n" before the unit that pushes the running
	/// total past maxLine. That total then restarts at that unit's width. Widths are: ASCII 1,
	/// OtherLetter 2, other non-ASCII 2, a surrogate pair 2, "#d%" 6, "#d" 4, and a lone '#' 1. For
	/// example, with maxLine 5, "abcdef" reaches 6 at 'f' and becomes "abcde\nf".
	/// </summary>
	public static string WrapText(string content, int maxLine)
	{
		if(maxLine < 1)
		{
			return content;
		}

		int curLenCount = 0;
		string contentNew = content;
		Regex regNewLine = new Regex(@"\G#(\d)");
		Regex regFreeSpace = new Regex(@"\G#(\d)%");
		
		for(int i = 0; i < contentNew.Length; )
		{
			int stateLen = 0;
			int lenCount = 0;
			
			if(contentNew[i] == '#')
			{
				Match mtchFS = null;
				Match mtchNL = null;
				
				// "#d%" is tried first, because "#d" would also match its first two characters.
				mtchFS = regFreeSpace.Match (contentNew, i);
				if(!mtchFS.Success)
					mtchNL = regNewLine.Match (contentNew, i);
				
				if(mtchFS.Success)
				{
					stateLen = mtchFS.Length;
					lenCount = 6;
				}
				else if(mtchNL.Success)
				{
					stateLen = mtchNL.Length;
					lenCount = 4;
				}
				else
				{
					stateLen = 1;
					lenCount = 1;
				}
			}
			else if (char.GetUnicodeCategory(contentNew, i) == UnicodeCategory.OtherLetter)
			{
				stateLen = 1;
				lenCount = 2;
			}
			else if (char.GetUnicodeCategory(contentNew, i) == UnicodeCategory.Surrogate)
			{
				// A surrogate pair is skipped as one unit of width 2 without checking the limit,
				// so no break is placed before it.
				i += 2;
				curLenCount += 2;
				continue;
			}
			else
			{
				stateLen = 1;
				if(contentNew[i] < 0x80) //0x80 = 128
				{
					lenCount = 1;
				}
				else 
				{
					lenCount = 2;
				}
			}
			
			curLenCount += lenCount;
			
			if(curLenCount > maxLine)
			{
				// The index skips both the inserted newline and the current unit.
				contentNew = contentNew.Insert(i, "\n");
				i+= 1 + stateLen;
				curLenCount = lenCount;
			}
			else
			{
				i += stateLen;
			}
		}
		
		return contentNew;
	}

	public static string ReplaceLineBreaks(string content)
	{
		// Turns every "#n" into a newline, the same step LoadTextMap applies to map entries that
		// have no wrap tag.
		Regex regNewLine = new Regex(@"#n");
		if (regNewLine.IsMatch(content))
			content = regNewLine.Replace(content, "\n");
		return content;
	}

	public static string ResolveAlbTag(string content)
	{
		// Applies the same leading "#!ALB(n)" handling as LoadTextMap to text from elsewhere. Text
		// without the tag is returned unchanged.
		Regex regNewLine = new Regex(@"\G#!ALB\((\d*)\)");
		Match textMatched = regNewLine.Match (content, 0);
		if (textMatched.Success) {
			int albId = UnityBuiltins.parseInt (textMatched.Groups [1].Value);
			content = LocalizationGeneralLogicData.WrapText (content.Substring (textMatched.Length), albId);
		}

		return content;
	}
}
