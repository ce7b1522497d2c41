using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method sharing a text and a photo file on a platform.
    /// </summary>
    [Serializable]
    public sealed class SharePhotoCallableAdapter : ICallable
    {
        private readonly Action<OpenPlatformBase, string, string> _method;

        public SharePhotoCallableAdapter(Action<OpenPlatformBase, string, string> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((OpenPlatformBase)args[0], (string)args[1], (string)args[2]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is SharePhotoCallableAdapter other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
