// Stand-in for UnityScript's runtime library (Unity is not available here): its growable Array
// and the enumeration helpers that compiled scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>A list of values; new Array(n) holds n empty slots, and setting an index past the
	/// end grows it.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(int length) { for (int i = 0; i < length; i++) items.Add(null); }

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}

		public void Add(object value) => items.Add(value);
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => obj is IEnumerable e ? e.GetEnumerator() : new object[] { obj }.GetEnumerator();

		/// <summary>Writes back an item changed while enumerating; the stand-in's enumerables hand out
		/// references, so there is nothing to write.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}
}
