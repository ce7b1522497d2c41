// Stand-in for the Boo runtime that Unity's player ships: Boo.Lang.GenericGenerator<T>, the base
// the UnityScript compiler gives each coroutine (an enumerable that makes a fresh enumerator).
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => string.Format("generator({0})", typeof(T));
    }
}
