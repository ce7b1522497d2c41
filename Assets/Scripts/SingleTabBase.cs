using System;
using UnityEngine;

/// <summary>
/// One tab of a tab bar: a button that, when tapped, asks its manager to make it the current tab.
/// The current tab keeps its down art; subclasses open their pages in OnShow, remove their top bar
/// in OnHide and close their pages in OnClose.
/// </summary>
[Serializable]
public class SingleTabBase : SimpleRectButtonBase
{
	protected int _index;

	protected TabManagerBase _tabManager;

	protected bool _isSelected;

	public SingleTabBase(Transform buttonUp, Transform buttonDown, int width, int height, int index, TabManagerBase tabManager) : base(buttonUp, buttonDown, width, height)
	{
		_index = index;
		_tabManager = tabManager;
		_isSelected = false;
	}

	public override void OnClick()
	{
		// Tapping the current tab again changes nothing.
		if (!_isSelected)
			_tabManager.ChangeActiveTab(_index);
	}

	public override void PlayClickSound()
	{
		// Tabs play their sound themselves when shown, so the tap itself stays silent.
	}

	/// <summary>
	/// Called by the manager for every tab each time the current tab changes; -1 means no tab is
	/// current.
	/// </summary>
	public void ApplyActiveIndex(int activeIndex)
	{
		OnSetup(activeIndex);
	}

	protected virtual void OnSetup(int activeIndex)
	{
		if (activeIndex == _index)
		{
			if (!_isSelected)
			{
				_isSelected = true;
				ShowPressedVisual();
				OnShow();
			}
			else
			{
				// A change asked for the tab already shown shows it again: its pages close and its
				// top bar is made where a page had taken its place.
				OnClose();
				OnShow();
			}
		}
		else if (_isSelected)
		{
			// A tab that is left removes its top bar first, then every page it opened.
			_isSelected = false;
			ShowReleasedVisual();
			OnHide();
			OnClose();
		}
	}

	protected override void ShowReleasedVisual()
	{
		// The current tab keeps its down art when a touch ends or leaves it.
		if (_isSelected)
			base.ShowPressedVisual();
		else
			base.ShowReleasedVisual();
	}

	/// <summary>
	/// Called each frame; the base keeps the tab art in step with the selection, and subclasses
	/// then show their count badge.
	/// </summary>
	public virtual void RefreshAttentionMark()
	{
		if (_isDown)
			return;
		ShowReleasedVisual();
	}

	protected virtual void OnShow()
	{
		// The shared tab sound, for tabs with no page of their own.
		PlayTabSound();
	}

	protected virtual void OnHide()
	{
		ShowReleasedVisual();
	}

	protected virtual void OnClose()
	{
		ShowReleasedVisual();
	}

	private void PlayTabSound()
	{
		if (GameObject.FindWithTag("MainMenuTab") != null)
			((MonoMainMenuTab)GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
	}
}
