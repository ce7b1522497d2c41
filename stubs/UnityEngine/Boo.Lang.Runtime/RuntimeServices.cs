// Stand-in for the Boo runtime that Unity's player ships: Boo.Lang.Runtime.RuntimeServices, the
// run-time help of UnityScript's dynamic code (string addition, equality with numeric promotion
// and operator overloads, coercion by conversion operators), done by reflection.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
        public static string op_Addition(string lhs, object rhs) => string.Concat(lhs, rhs);
        public static string op_Addition(object lhs, string rhs) => string.Concat(lhs, rhs);

        public static Array op_Addition(Array lhs, Array rhs)
        {
            Type element = lhs.GetType().GetElementType();
            Array result = Array.CreateInstance(element, lhs.Length + rhs.Length);
            Array.Copy(lhs, 0, result, 0, lhs.Length);
            Array.Copy(rhs, 0, result, lhs.Length, rhs.Length);
            return result;
        }

        public static bool op_Equality(Array lhs, Array rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null || rhs == null || lhs.Length != rhs.Length) return false;
            for (int i = 0; i < lhs.Length; i++)
                if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i))) return false;
            return true;
        }

        // Boo's `==` on untyped values: a null side asks the other side's Equals (so a destroyed
        // engine object equals null), numbers compare by value across types, arrays by items,
        // then an op_Equality overload, then Equals.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null) return rhs.Equals(null);
            if (rhs == null) return lhs.Equals(null);
            if (IsNumeric(lhs) && IsNumeric(rhs))
            {
                if (IsFloating(lhs) || IsFloating(rhs))
                    return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
                if (lhs is ulong || rhs is ulong)
                    return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
                return Convert.ToInt64(lhs) == Convert.ToInt64(rhs);
            }
            if (lhs is Array la && rhs is Array ra) return op_Equality(la, ra);
            MethodInfo op = FindOperator("op_Equality", lhs.GetType(), rhs.GetType());
            if (op != null) return (bool)op.Invoke(null, new object[] { lhs, rhs });
            return lhs.Equals(rhs);
        }

        // Converts a value to a type as Boo's implicit casts do: the value itself when it already
        // is one, numeric conversion between primitives, a conversion operator of either type;
        // else the value unchanged (the caller's cast then fails as in Boo).
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (toType.IsEnum && IsNumeric(value)) return Enum.ToObject(toType, Convert.ToInt64(value));
            if ((toType.IsPrimitive || toType == typeof(decimal)) && (IsNumeric(value) || value is bool || value is char))
                return Convert.ChangeType(value, toType);
            MethodInfo op = FindConversion(value.GetType(), toType);
            if (op != null) return op.Invoke(null, new object[] { value });
            return value;
        }

        static bool IsNumeric(object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return !o.GetType().IsEnum;
            }
            return false;
        }

        static bool IsFloating(object o) => o is float || o is double || o is decimal;

        static MethodInfo FindOperator(string name, Type lhs, Type rhs)
        {
            foreach (Type owner in new[] { lhs, rhs })
                for (Type t = owner; t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name) continue;
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 2 && ps[0].ParameterType.IsAssignableFrom(lhs) && ps[1].ParameterType.IsAssignableFrom(rhs))
                            return m;
                    }
            return null;
        }

        static MethodInfo FindConversion(Type from, Type to)
        {
            foreach (Type owner in new[] { from, to })
                foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if ((m.Name != "op_Implicit" && m.Name != "op_Explicit") || !to.IsAssignableFrom(m.ReturnType)) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from)) return m;
                }
            return null;
        }
    }
}
