/*
 * Stores a dialog's state as an int, meant to be InitialState (0), ShownState (1) or HiddenState
 * (2); SetState accepts any value.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class DialogState
{
	public static int InitialState;
	
	public static int ShownState = 1;
	
	public static int HiddenState = 2;

	private int _state;

	public virtual int GetState() { return _state; }

	public virtual void SetState(int state) { _state = state; }
}
