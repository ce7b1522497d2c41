using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking an NPC.
    /// </summary>
    [Serializable]
    public sealed class BaseNPCCallable : ICallable
    {
        private readonly Action<BaseNPC> _method;

        public BaseNPCCallable(Action<BaseNPC> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((BaseNPC)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is BaseNPCCallable other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
