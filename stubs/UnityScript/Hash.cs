// Replaces Unity's UnityScript runtime (Boo.Lang.Hash): a stand-in, not Unity's or Boo's own code.
using System.Collections;

namespace Boo.Lang
{
	/// <summary>Boo's hash literal type: a plain Hashtable.</summary>
	public class Hash : Hashtable
	{
		public Hash()
		{
		}
	}
}
