using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method with no arguments (button and dialog callbacks).
    /// </summary>
    [Serializable]
    public sealed class ButtonCallback : ICallable
    {
        private readonly Action _method;

        public ButtonCallback(Action method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method();
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is ButtonCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
