// Stand-in for UnityScript's Array class, which comes with the Unity engine: a list of boxed values
// with only the members GameController and GarageController call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public static implicit operator Array(int[] values)
        {
            Array array = new Array();
            foreach (int value in values) array.items.Add(value);
            return array;
        }

        public void push(params object[] values) => items.AddRange(values);

        /// <summary>Sorts the values ascending.</summary>
        public void Sort() => items.Sort();

        public object this[int index] => items[index];
    }
}
