using System;
using Combat;

/// <summary>
/// Exposes heal ratio and heal value through the IAimSource accessors.
/// </summary>
[Serializable]
public class HealingNpc : ExplosiveNpc, IAimSource
{
	protected float _healRatio;
	
	protected float _healValue;
	
	public virtual float GetAimAngle() => this._healRatio;
	
	public virtual float GetAimSpeed() => this._healValue;
}
