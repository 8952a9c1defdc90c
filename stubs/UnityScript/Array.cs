// Replaces Unity's UnityScript runtime (UnityScript.Lang.Array): a stand-in, not Unity's own code.
using System.Collections;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array: a list of objects.</summary>
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		/// <summary>As in UnityScript (<c>new Array(n)</c>): the array starts with n null slots.</summary>
		public Array(int capacity)
		{
			for (int i = 0; i < capacity; i++)
			{
				InnerList.Add(null);
			}
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		/// <summary>Appends the value and returns the new length.</summary>
		public int Push(object value)
		{
			InnerList.Add(value);
			return InnerList.Count;
		}

		/// <summary>Removes and returns the last element.</summary>
		public object Pop()
		{
			int last = InnerList.Count - 1;
			object value = InnerList[last];
			InnerList.RemoveAt(last);
			return value;
		}
	}
}
