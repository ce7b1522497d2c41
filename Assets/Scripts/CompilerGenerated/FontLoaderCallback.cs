using System;
using UnityEngine;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method giving the font to load into a text.
    /// </summary>
    [Serializable]
    public sealed class FontLoaderCallback : ICallable
    {
        private readonly Func<Font> _method;

        public FontLoaderCallback(Func<Font> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            return _method();
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is FontLoaderCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
