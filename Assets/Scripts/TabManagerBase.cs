using System;

/// <summary>
/// Keeps a tab bar: which of its tabs is current, and the per-frame input and badges of all of
/// them.
/// </summary>
[Serializable]
public class TabManagerBase
{
	private SingleTabBase[] _tabs;

	public TabManagerBase(int tabCount)
	{
		_tabs = new SingleTabBase[tabCount];
	}

	public virtual void SetTabs(SingleTabBase[] tabs)
	{
		_tabs = tabs;
	}

	/// <summary>
	/// Makes the tab at index current: the tab that was current leaves and closes its pages, then
	/// the new one shows; the tab already current closes its pages and shows again.
	/// </summary>
	public virtual void ChangeActiveTab(int index)
	{
		for (int i = 0; i < _tabs.Length; i++)
		{
			if (_tabs[i] != null && i != index)
				_tabs[i].ApplyActiveIndex(index);
		}
		if (index >= 0 && index < _tabs.Length && _tabs[index] != null)
			_tabs[index].ApplyActiveIndex(index);
	}

	/// <summary>
	/// Leaves every tab, so none is current and no tab page stays open.
	/// </summary>
	public virtual void SetAllInActive()
	{
		ChangeActiveTab(-1);
	}

	public virtual void UpdateTabs()
	{
		for (int i = 0; i < _tabs.Length; i++)
		{
			if (_tabs[i] != null)
			{
				_tabs[i].ProcessInput();
				_tabs[i].RefreshAttentionMark();
			}
		}
	}
}
