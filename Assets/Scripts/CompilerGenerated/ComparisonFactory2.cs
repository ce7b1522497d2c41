using System;
using System.Collections;

namespace CompilerGenerated
{
    /// <summary>
    /// Made by the compiler where a comparing callable is handed to an untyped array's sort.
    /// </summary>
    public static class ComparisonFactory2
    {
        public static IComparer qpu(SortKeyDelegate compare)
        {
            return new CallableComparer(compare);
        }

        [Serializable]
        private sealed class CallableComparer : IComparer
        {
            private readonly SortKeyDelegate _compare;

            public CallableComparer(SortKeyDelegate compare)
            {
                _compare = compare;
            }

            public int Compare(object x, object y)
            {
                return Convert.ToInt32(_compare.Call(new object[] { x, y }));
            }
        }
    }
}
