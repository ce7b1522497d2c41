using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the member of a tapped frame.
    /// </summary>
    [Serializable]
    public sealed class MemberButtonClickHandler : ICallable
    {
        private readonly Action<MemberItem> _method;

        public MemberButtonClickHandler(Action<MemberItem> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((MemberItem)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is MemberButtonClickHandler other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
