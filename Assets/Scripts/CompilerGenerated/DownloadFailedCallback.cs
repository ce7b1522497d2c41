using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking whether a load or download ended well.
    /// </summary>
    [Serializable]
    public sealed class DownloadFailedCallback : ICallable
    {
        private readonly Action<bool> _method;

        public DownloadFailedCallback(Action<bool> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method(Convert.ToBoolean(args[0]));
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is DownloadFailedCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
