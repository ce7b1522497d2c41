using System;
using UnityEngine;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the clicked game object.
    /// </summary>
    [Serializable]
    public sealed class GameObjectCallback : ICallable
    {
        private readonly Action<GameObject> _method;

        public GameObjectCallback(Action<GameObject> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((GameObject)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is GameObjectCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
