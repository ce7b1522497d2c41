using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the ranked player of a tapped frame.
    /// </summary>
    [Serializable]
    public sealed class RankPlayerFrameCallback : ICallable
    {
        private readonly Action<RankPlayerItem> _method;

        public RankPlayerFrameCallback(Action<RankPlayerItem> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((RankPlayerItem)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is RankPlayerFrameCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
