// Stand-in for the Boo runtime that Unity's player ships: Boo.Lang.GenericGeneratorEnumerator<T>,
// the state machine base of a compiled coroutine. MoveNext switches on _state; Yield(state, value)
// stores the next state and the yielded value and returns true.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        protected T _current;
        protected int _state;

        protected GenericGeneratorEnumerator()
        {
            _state = 0;
        }

        public T Current => _current;

        object IEnumerator.Current => _current;

        public abstract bool MoveNext();

        public virtual void Reset()
        {
            throw new NotSupportedException("A generator cannot be reset.");
        }

        public virtual void Dispose()
        {
        }

        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }

        protected bool YieldDefault(int state)
        {
            _state = state;
            _current = default(T);
            return true;
        }
    }
}
