// Stand-in for UnityScript.Lang, Unity's own script runtime (not here): the dynamic Array, which grows
// when an index past its end is set, and the helpers compiled UnityScript calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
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

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }

		/// <summary>Writes a changed loop value back into its collection; references need nothing.</summary>
		public static void Update(IEnumerator enumerator, object newValue) { }
	}
}
