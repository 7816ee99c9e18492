// Stand-in for UnityScript.Lang, Unity's own script runtime (not here): the dynamic Array, which grows
// when an index past its end is set.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(IEnumerable values) { foreach (var v in values) items.Add(v); }

		public static implicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
	}
}
