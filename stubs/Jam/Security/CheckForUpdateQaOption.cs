// Stand-in for the maker's framework, Jam.Security.CheckForUpdateQaOption.

namespace Jam.Security
{
	/// <summary>
	/// Test switches of an update check.
	/// </summary>
	public enum CheckForUpdateQaOption
	{
		/// <summary>A normal check.</summary>
		None,

		/// <summary>A downloaded setup is not required to be signed.</summary>
		IgnoreSignature,

		/// <summary>The check runs even if the last one is recent.</summary>
		IgnoreUpdatePeriod,

		/// <summary>The check reports an update even if there is none.</summary>
		ForceUpdateAvailable
	}
}
