/*
 * Cycles through a list of objects by cross-fading the alpha of their renderers' materials. Each
 * cycle, the current target shows alone until _startFadeThresh seconds. It then fades out while
 * the next fades in, and at _doneFadeThresh the next becomes current. Targets are added with
 * AddTarget, StartCrossFade hides all but the first, and Tick advances the timer each frame.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class LoopFlasher
{
	private float _startFadeThresh;
	private float _doneFadeThresh;
	private List<GameObject> _targets;
	private int _currentIx;
	private float _timer;
	public LoopFlasher(float startFadeThresh, float doneFadeThresh)
	{
		this._startFadeThresh = startFadeThresh;
		this._doneFadeThresh = doneFadeThresh;
		this._targets = new List<GameObject>();
		this._currentIx = 0;
		this._timer = 0f;
	}
	public virtual void AddTarget(GameObject target)
	{
		if (target == null)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION + ": adding null to loopFlasher");
		}
		this._targets.Add(target);
	}
	public virtual void StartCrossFade()
	{
		// Requires at least two targets; every target after the first is set fully transparent.
		if (this._targets.Count < 2)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION + ": need at least two game objects to cross fade");
		}
		for (int i = 1; i < this._targets.Count; i++)
		{
			this.SetAlpha(this._targets[i], 0f);
		}
	}
	private void SetAlpha(GameObject target, float alpha)
	{
		// Sets alpha on the material of every renderer under the target, children included.
		Component[] componentsInChildren = target.GetComponentsInChildren(typeof(Renderer));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Renderer renderer = componentsInChildren[i] as Renderer;
			if (!RuntimeServices.EqualityOperator(renderer.material.color, null))
			{
				Color color = renderer.material.color;
				color.a = alpha;
				renderer.material.color = color;
			}
		}
	}
	public virtual void Tick()
	{
		this._timer += Time.deltaTime;
		if (this._timer > this._doneFadeThresh)
		{
			this._currentIx = (this._currentIx + 1) % this._targets.Count;
			this._timer = 0f;
		}
		else if (this._timer > this._startFadeThresh)
		{
			// num runs from 0 to 1 across the fade window. The outgoing alpha falls over the first
			// half and the incoming alpha rises over the second. Example: thresholds 2 and 4 at
			// timer 3.5 give num 0.75, outgoing 0 and incoming 0.5.
			float num = (this._timer - this._startFadeThresh) / (this._doneFadeThresh - this._startFadeThresh);
			float a = Mathf.Lerp(1f, 0f, Mathf.Clamp01(2f * num));
			float a2 = Mathf.Lerp(0f, 1f, Mathf.Clamp01(2f * (num - 0.5f)));
			this.SetAlpha(this._targets[this._currentIx], a);
			this.SetAlpha(this._targets[(this._currentIx + 1) % this._targets.Count], a2);
		}
	}
}
