using System;
using UnityEngine;

namespace CompilerGenerated
{
    /// <summary>
    /// Made by the compiler where a callable with no arguments is handed to an NGUI click event.
    /// </summary>
    public static class CallbackAdapter
    {
        public static UIEventListener.VoidDelegate Adapt(ButtonCallback callback)
        {
            // The clicked object is dropped; the wrapped method takes no arguments.
            return delegate(GameObject go) { callback.Call(new object[0]); };
        }
    }
}
