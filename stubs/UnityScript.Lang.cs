// Replacement for the part of UnityScript.Lang.dll (UnityScript's runtime, which the decompiled
// scripts call and which no registry serves) that the game's scripts use: written from those calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    // UnityScript's growable Array of any values.
    public class Array
    {
        readonly List<object> items;

        public Array() { items = new List<object>(); }
        public Array(params object[] items) { this.items = new List<object>(items); }

        public static implicit operator Array(System.Array values)
        {
            var array = new Array();
            foreach (var value in values) array.items.Add(value);
            return array;
        }

        public int length { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } set { items[index] = value; } }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection)
        {
            var list = collection as IList;
            return list != null ? new ListEnumerator(list) : ((IEnumerable)collection).GetEnumerator();
        }

        // Writes the value back at the enumerator's current position.
        public static void Update(IEnumerator enumerator, object newValue)
        {
            var list = enumerator as ListEnumerator;
            if (list != null) list.Set(newValue);
        }

        sealed class ListEnumerator : IEnumerator
        {
            readonly IList list;
            int index = -1;

            public ListEnumerator(IList list) { this.list = list; }
            public object Current { get { return list[index]; } }
            public bool MoveNext() { return ++index < list.Count; }
            public void Reset() { index = -1; }
            public void Set(object value) { list[index] = value; }
        }
    }
}
