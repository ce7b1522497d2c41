using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method comparing two patterns to create, for sorting.
    /// </summary>
    [Serializable]
    public sealed class SortKeyDelegate : ICallable
    {
        private readonly Func<ToCreatePatternMeta, ToCreatePatternMeta, int> _method;

        public SortKeyDelegate(Func<ToCreatePatternMeta, ToCreatePatternMeta, int> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            return _method((ToCreatePatternMeta)args[0], (ToCreatePatternMeta)args[1]);
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is SortKeyDelegate other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
