/*
 * Forwards a click on this object to a stored callback, passing the clicked GameObject as its only
 * argument.
 */
using UnityEngine;
using Boo.Lang;

public class UIClickableLabel : MonoBehaviour
{
	private ICallable _callback;

	public virtual void SetOnClickCallback(ICallable callback) {
		_callback = callback;
	}
	
	public virtual void OnClick () {
		if (_callback != null) {
			_callback.Call(new object[] { gameObject });
		}
	}
}
