using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking whether a touch is inside and the listener that saw it.
    /// </summary>
    [Serializable]
    public sealed class ProgressCallback : ICallable
    {
        private readonly Action<bool, TouchEventListener> _method;

        public ProgressCallback(Action<bool, TouchEventListener> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method(Convert.ToBoolean(args[0]), (TouchEventListener)args[1]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is ProgressCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
