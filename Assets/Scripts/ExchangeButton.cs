using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// The short button that trades coins for an item in an exchange list.
/// </summary>
[Serializable]
public class ExchangeButton : GeneralShortFunctionButton
{
	public ExchangeButton(Transform parent, ICallable callback) : base(parent, callback)
	{
	}
}
