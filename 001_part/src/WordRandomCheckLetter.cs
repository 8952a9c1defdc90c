/// <summary>
/// Letter lookup of the word pickup: which "item_alphabet_nnnn.png" frame shows a letter.
/// </summary>
public partial class WordRandomCheck
{
	/// <summary>
	/// A is 0 and Z is 25, in either case; any other character gives -1, which names no frame.
	/// </summary>
	public int GetLetterIndex(char letter)
	{
		char upper = char.ToUpperInvariant(letter);
		if (upper < 'A' || upper > 'Z')
			return -1;
		return upper - 'A';
	}
}
