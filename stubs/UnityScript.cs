// Stand-in for the UnityScript runtime's growable Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }
        /// <summary>
        /// The indexer is read-only here; UnityScript's Array indexer can also be assigned.
        /// </summary>
        public object this[int index] { get { return items[index]; } }
        public void Push(object value) { items.Add(value); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
    }
}
