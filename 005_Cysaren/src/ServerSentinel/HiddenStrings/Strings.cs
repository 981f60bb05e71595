/// <summary>
/// The lookup the schema updater V4 calls for the string literals it keeps hidden (Strings.Get(n)).
/// The hidden text is not recovered here: every lookup gives an empty string. The readable
/// resource members of this class (Action, Test, Root ...) are in Strings.Designer.cs.
/// </summary>
internal partial class Strings
{
	#region Methods

	/// <summary>
	/// Returns the hidden string with the given number; always empty, as the text is not recovered.
	/// </summary>
	/// <param name="pIndex">The number of the hidden string.</param>
	/// <returns>An empty string.</returns>
	internal static string Get(int pIndex)
	{
		return string.Empty;
	}

	#endregion
}
