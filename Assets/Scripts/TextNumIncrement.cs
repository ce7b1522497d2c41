/*
 * Counts numbers shown in text labels from a start value to an end value over a duration. Each
 * value is written into a format string at "%d". Each entry lives in eight parallel lists sharing
 * one index. UpdateTexts advances and redraws every entry each frame and drops those that reach
 * their end, while FinishAll jumps every entry to its end value.
 */
using System;

[System.Serializable]
public class TextNumIncrement
{
	public TextNumIncrement()
	{
		_texts = new System.Collections.Generic.List<UnityEngine.Transform>();
		_startNums = new System.Collections.Generic.List<int>();
		_endNums = new System.Collections.Generic.List<int>();
		_currentNums = new System.Collections.Generic.List<float>();
		_strings = new System.Collections.Generic.List<string>();
		_colors = new System.Collections.Generic.List<UnityEngine.Color>();
		_needLocalizations = new System.Collections.Generic.List<bool>();
		_durations = new System.Collections.Generic.List<float>();
	}

	private System.Collections.Generic.List<UnityEngine.Transform> _texts;

	private System.Collections.Generic.List<int> _startNums;

	private System.Collections.Generic.List<int> _endNums;

	private System.Collections.Generic.List<float> _currentNums;

	private System.Collections.Generic.List<string> _strings;

	private System.Collections.Generic.List<UnityEngine.Color> _colors;

	private System.Collections.Generic.List<bool> _needLocalizations;

	private System.Collections.Generic.List<float> _durations;

	public virtual  void AddText(UnityEngine.Transform text,float duration,int startNum,int endNum,string str_,UnityEngine.Color color,bool needLocalization)
	{
		_texts.Add(text);
		_startNums.Add(startNum);
		_endNums.Add(endNum);
		_currentNums.Add((float)startNum);
		_strings.Add(str_);
		_colors.Add(color);
		_needLocalizations.Add(needLocalization);
		_durations.Add(duration);
	}

	public virtual  void UpdateTexts()
	{
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		int num = default(int);
		num = 0;
		while (num < _texts.Count)
		{
			// The value moves linearly by (end - start) * deltaTime / duration. For 0 to 100 over
			// 2 seconds, a 0.5-second frame adds 25.
			_currentNums[num] = _currentNums[num] + (_endNums[num] - _startNums[num]) * UnityEngine.Time.deltaTime / _durations[num];
			// The test handles both counting up and counting down and clamps to the end value.
			// When start equals end, the entry finishes on its first update.
			if (((_currentNums[num] >= _endNums[num]) && (_endNums[num] >= _startNums[num])) || ((_currentNums[num] <= _endNums[num]) && (_endNums[num] <= _startNums[num])))
			{
				_currentNums[num] = (float)_endNums[num];
				list.Add(num);
			}
			// Redrawing before removal makes the label show the exact end value on the last frame.
			RefreshText(num);
			num++;
		}
		// Entries are removed from the highest index down so the stored indices stay valid.
		num = list.Count - 1;
		while (num >= 0)
		{
			_texts.RemoveAt(list[num]);
			_startNums.RemoveAt(list[num]);
			_endNums.RemoveAt(list[num]);
			_currentNums.RemoveAt(list[num]);
			_strings.RemoveAt(list[num]);
			_colors.RemoveAt(list[num]);
			_needLocalizations.RemoveAt(list[num]);
			_durations.RemoveAt(list[num]);
			num--;
		}
	}

	public virtual  void FinishAll()
	{
		for (int i = 0; i < _texts.Count; i++)
		{
			// Entries stay in the lists. The next UpdateTexts steps them past the end, clamps them
			// back and then removes them.
			_currentNums[i] = (float)_endNums[i];
			RefreshText(i);
		}
	}

	public virtual  void RefreshText(int i)
	{
		string text = _strings[i];
		// The cast truncates toward zero, so 99.9 is displayed as 99.
		int num = (int)_currentNums[i];
		// Every "%d" in the format string is replaced with the integer's text before the label is
		// set.
		CommonMenuUIData.SetTextWithFont(_texts[i], text.Replace("%d", Boo.Lang.Runtime.RuntimeServices.op_Addition((object)num, string.Empty)), _colors[i], _needLocalizations[i]);
	}

	public virtual  bool HasTexts()
	{
		return _texts.Count > 0;
	}
}
