// Stand-in for UnityScript's runtime library (UnityScript.Lang), which no registry serves:
// only the members that the scripts in src/ call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable array of objects.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public static implicit operator Array(System.Array source)
		{
			var array = new Array();
			foreach (var item in source)
				array.Add(item);
			return array;
		}

		public int length => items.Count;

		public object this[int index] => items[index];

		public void Add(object item) => items.Add(item);

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
