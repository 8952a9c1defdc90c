// Replaces Unity's UnityScript runtime (UnityScript.Lang.UnityRuntimeServices): a stand-in, not Unity's own code.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>An enumerator that yields nothing (what an empty UnityScript coroutine returns).</summary>
		public static readonly IEnumerator EmptyEnumerator = new Empty();

		private sealed class Empty : IEnumerator
		{
			public object Current
			{
				get { throw new System.InvalidOperationException(); }
			}

			public bool MoveNext()
			{
				return false;
			}

			public void Reset()
			{
			}
		}
	}
}
