/// <summary>
/// The lookup the code calls for the string literals it keeps hidden (StringLookup.Get(n) and
/// StringLookup.anh(n)): resource names and keys, SQL and log texts, the trap-source wildcard, the
/// address pattern and the key of the SNMPv3 password encryption. The hidden text is not recovered
/// here: every lookup gives an empty string, so the callers compile and run as far as they can
/// without it.
/// </summary>
internal static class StringLookup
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

	/// <summary>
	/// Returns the hidden string with the given number; always empty, as the text is not recovered.
	/// </summary>
	/// <param name="pIndex">The number of the hidden string.</param>
	/// <returns>An empty string.</returns>
	internal static string anh(int pIndex)
	{
		return string.Empty;
	}

	#endregion
}
