// Stand-in for the UnityScript runtime that the decompiled scripts call (no registry serves
// Boo.Lang): Boo's RuntimeServices for dynamic equality, truth, indexing and unboxing, and
// UnityScript.Lang's Array and late-bound UnityRuntimeServices, done by reflection.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool) return (bool)value;
            if (value is string) return ((string)value).Length > 0;
            if (value is IConvertible) return Convert.ToDouble(value) != 0;
            return true;
        }

        public static bool EqualityOperator(object a, object b)
        {
            if (a == null || b == null) return a == b;
            if (a is string || b is string) return a.Equals(b);
            if (a is IConvertible && b is IConvertible && !(a is bool) && !(b is bool)) return Convert.ToDouble(a) == Convert.ToDouble(b);
            return a.Equals(b);
        }

        /// <summary>target[args]; an empty name means the default indexer.</summary>
        public static object GetSlice(object target, string name, object[] args)
        {
            if (target is IList && args.Length == 1) return ((IList)target)[Convert.ToInt32(args[0])];
            PropertyInfo indexer = target.GetType().GetProperties().First(p => p.GetIndexParameters().Length == args.Length);
            return indexer.GetValue(target, args);
        }

        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
    }
}

namespace UnityScript.Lang
{
    /// <summary>
    /// Only construction, the indexer and conversion from a System.Array are given here;
    /// UnityScript's Array also has members such as length, Push and Pop, which this stub lacks.
    /// </summary>
    public class Array : CollectionBase
    {
        public Array() { }
        public Array(params object[] items) { foreach (object item in items) InnerList.Add(item); }
        public object this[int index] { get { return InnerList[index]; } set { InnerList[index] = value; } }
        public static implicit operator Array(System.Array items)
        {
            Array a = new Array();
            foreach (object item in items) a.InnerList.Add(item);
            return a;
        }
    }

    public static class UnityRuntimeServices
    {
        /// <summary>Calls the static method of that name whose parameters take the arguments, with
        /// implicit conversions (a string for a GUIStyle) and a params array at the end.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            Type type = target as Type ?? target.GetType();
            foreach (MethodInfo m in type.GetMethods().Where(x => x.Name == name))
            {
                object[] call = Fit(m.GetParameters(), args);
                if (call != null) return m.Invoke(target is Type ? null : target, call);
            }
            throw new MissingMethodException(type.Name, name);
        }

        static object[] Fit(ParameterInfo[] ps, object[] args)
        {
            bool hasParams = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
            int fixedCount = hasParams ? ps.Length - 1 : ps.Length;
            if (args.Length < fixedCount || (!hasParams && args.Length != fixedCount)) return null;
            object[] call = new object[ps.Length];
            for (int i = 0; i < fixedCount; i++)
                if (!Fits(args[i], ps[i].ParameterType, out call[i])) return null;
            if (hasParams)
            {
                Type element = ps[ps.Length - 1].ParameterType.GetElementType();
                System.Array rest = System.Array.CreateInstance(element, args.Length - fixedCount);
                for (int i = fixedCount; i < args.Length; i++)
                {
                    object v;
                    if (!Fits(args[i], element, out v)) return null;
                    rest.SetValue(v, i - fixedCount);
                }
                call[ps.Length - 1] = rest;
            }
            return call;
        }

        static bool Fits(object arg, Type type, out object value)
        {
            value = arg;
            if (arg == null) return !type.IsValueType;
            if (type.IsInstanceOfType(arg)) return true;
            MethodInfo op = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
            if (op == null) return false;
            value = op.Invoke(null, new[] { arg });
            return true;
        }

        public static object GetProperty(object target, string name)
        {
            return target.GetType().GetProperty(name).GetValue(target, null);
        }
    }
}
