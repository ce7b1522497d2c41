using System;
using UnityEngine;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the position to spawn a particle at.
    /// </summary>
    [Serializable]
    public sealed class ParticleCallback : ICallable
    {
        private readonly Action<Vector3> _method;

        public ParticleCallback(Action<Vector3> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method((Vector3)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is ParticleCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
