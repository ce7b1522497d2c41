using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method sharing a text on a platform.
    /// </summary>
    [Serializable]
    public sealed class ShareTextCallableAdapter : ICallable
    {
        private readonly Action<OpenPlatformBase, string> _method;

        public ShareTextCallableAdapter(Action<OpenPlatformBase, string> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((OpenPlatformBase)args[0], (string)args[1]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is ShareTextCallableAdapter other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
