using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the bytes done, the bytes in all and the speed of a download.
    /// </summary>
    [Serializable]
    public sealed class DownloadSucceededCallback : ICallable
    {
        private readonly Action<int, int, float> _method;

        public DownloadSucceededCallback(Action<int, int, float> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method(Convert.ToInt32(args[0]), Convert.ToInt32(args[1]), Convert.ToSingle(args[2]));
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is DownloadSucceededCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
