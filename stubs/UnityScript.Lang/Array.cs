// Stand-in for UnityScript's dynamic Array (the engine maker's): construction, Push and enumeration.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
