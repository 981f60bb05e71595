/// <summary>
/// The lookup the HTTP sensor calls for the string literals it keeps hidden (ygs.hwv(n)). The hidden
/// text is not recovered here: every lookup gives an empty string.
/// </summary>
internal static class ygs
{
	#region Methods

	/// <summary>
	/// Returns the hidden string with the given number; always empty, as the text is not recovered.
	/// </summary>
	/// <param name="pIndex">The number of the hidden string.</param>
	/// <returns>An empty string.</returns>
	internal static string hwv(int pIndex)
	{
		return string.Empty;
	}

	#endregion
}
