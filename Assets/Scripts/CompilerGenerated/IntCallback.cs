using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking one int (an id or index).
    /// </summary>
    [Serializable]
    public sealed class IntCallback : ICallable
    {
        private readonly Action<int> _method;

        public IntCallback(Action<int> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method(Convert.ToInt32(args[0]));
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is IntCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
