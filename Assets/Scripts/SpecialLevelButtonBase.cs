/*
 * Adds to SimpleRectButtonBase only an empty Release hook, which subclasses such as PvPLevelButton
 * override to destroy their view.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
using UnityScript.Lang;

[Serializable]
public class SpecialLevelButtonBase : SimpleRectButtonBase
{
	public SpecialLevelButtonBase(Transform oldButton, Transform oldMapIconsButton, int width, int height)
		: base(oldButton, oldMapIconsButton, width, height)
	{
	}

	public virtual void Release()
	{
	}
}
