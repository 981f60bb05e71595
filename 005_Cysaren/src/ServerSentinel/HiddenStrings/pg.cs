/// <summary>
/// The lookup the code calls for the string literals it keeps hidden (pg.ihs(n)). The hidden text
/// is not recovered here: every lookup gives an empty string, so the callers compile and run as far
/// as they can without it.
/// </summary>
internal static class pg
{
	#region Methods

	/// <summary>
	/// Returns the hidden string with the given number; always empty, as the text is not recovered.
	/// </summary>
	/// <param name="pIndex">The number of the hidden string.</param>
	/// <returns>An empty string.</returns>
	internal static string ihs(int pIndex)
	{
		return string.Empty;
	}

	#endregion
}
