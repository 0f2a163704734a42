// Stand-in for Unity's UnityScript runtime (UnityScript.Lang): the dynamic Array and parseInt that
// the game's scripts call. Not Unity itself.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items;

        public Array(params object[] items) => this.items = new List<object>(items);

        // Setting past the end grows the array, as UnityScript's does.
        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index)
                    items.Add(null);
                items[index] = value;
            }
        }

        public void sort() => items.Sort(Comparer.Default.Compare);
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value);
    }
}
