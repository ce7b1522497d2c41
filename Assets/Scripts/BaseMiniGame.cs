/*
 * Mini-game base that keeps its manager; subclasses override the empty attach, select and activate
 * hooks.
 */
using System;

[Serializable]
public class BaseMiniGame
{
	protected MiniGameManager _miniGameManager;
	
	public BaseMiniGame(MiniGameManager manager)
	{
		_miniGameManager = manager;
	}
	
	public virtual void Attach(UnityEngine.Transform transform) {}
	public virtual void OnSelected() {}
	public virtual void OnActivated() {}
}
