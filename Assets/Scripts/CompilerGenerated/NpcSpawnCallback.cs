using System;
using System.Collections.Generic;
using ICallable = Boo.Lang.ICallable;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking an NPC id and the ids to drop for it.
    /// </summary>
    [Serializable]
    public sealed class NpcSpawnCallback : ICallable
    {
        private readonly Action<int, List<int>> _method;

        public NpcSpawnCallback(Action<int, List<int>> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method(Convert.ToInt32(args[0]), (List<int>)args[1]);
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is NpcSpawnCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
