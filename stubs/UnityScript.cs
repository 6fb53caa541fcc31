// Stand-in for the UnityScript runtime that compiled scripts call: its growable Array and the Boo
// runtime's equality and coercion helpers.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } set { items[index] = value; } }
        public void Push(object value) { items.Add(value); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object a, object b) { return a == null ? b == null : a.Equals(b); }

        public static object Coerce(object value, Type type)
        {
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }
}
