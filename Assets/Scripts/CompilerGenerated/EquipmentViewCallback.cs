using System;
using Boo.Lang;

namespace CompilerGenerated
{
    /// <summary>
    /// Callable made for a method taking the meta id, level and unique id of an equipment.
    /// </summary>
    [Serializable]
    public sealed class EquipmentViewCallback : ICallable
    {
        private readonly Action<int, int, int> _method;

        public EquipmentViewCallback(Action<int, int, int> method)
        {
            _method = method;
        }

        public object Call(object[] args)
        {
            _method(Convert.ToInt32(args[0]), Convert.ToInt32(args[1]), Convert.ToInt32(args[2]));
            return null;
        }

        public override bool Equals(object obj)
        {
            // Two wrappers of the same method on the same object are the same callback.
            return obj is EquipmentViewCallback other && Equals(_method, other._method);
        }

        public override int GetHashCode()
        {
            return _method == null ? 0 : _method.GetHashCode();
        }
    }
}
