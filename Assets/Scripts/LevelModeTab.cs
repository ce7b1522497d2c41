/*
 * A level-mode tab. When shown, it tells the level detail page which mode to display, and it plays
 * the menu click sound only after MarkVisited has been called. Forbid stops the base setup from
 * running.
 */
using System;

[Serializable]
public class LevelModeTab : SingleTabBase
{
	private int mLevelMode;
	private bool bForbidden;
	private bool bFirstTime;
	
	public LevelModeTab(UnityEngine.Transform nextView, UnityEngine.Transform backView, int width, int posX, int posY, 
		int levelMode, TabManagerBase tabManager):base(nextView, backView, width, posX, posY, tabManager)
	{
		mLevelMode = levelMode;
		bFirstTime = true;
	}
	
	protected override void OnShow()
	{
		// bFirstTime starts true, and only MarkVisited clears it.
		if(UnityEngine.GameObject.FindWithTag("MainMenuTab") && bFirstTime == false)
			(UnityEngine.GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
		
		if(UnityEngine.GameObject.FindWithTag("LevelDetailPageManager"))
			(UnityEngine.GameObject.FindWithTag("LevelDetailPageManager").GetComponent(typeof(MonoLevelDetailPageManager)) as MonoLevelDetailPageManager).SetLevelMode(mLevelMode);
	}
	
	protected override void OnHide()
	{
	}
	
	protected override void OnClose()
	{
	}
	
	public virtual void Forbid()
	{
		bForbidden = true;
	}
	
	public virtual void MarkVisited()
	{
		bFirstTime = false;
	}
	
	protected override void OnSetup(int index)
	{
		// A forbidden tab skips the base setup.
		if(!bForbidden)
			base.OnSetup(index);
	}
}
