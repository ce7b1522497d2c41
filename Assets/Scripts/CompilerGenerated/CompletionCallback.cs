using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the progress text of a loader.
    /// </summary>
    [Serializable]
    public sealed class CompletionCallback : ICallable
    {
        private readonly Action<string> _method;

        public CompletionCallback(Action<string> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((string)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is CompletionCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
