// Stand-in for the maker's framework, Jam.Net.SensitivityFlag.

namespace Jam.Net
{
	/// <summary>
	/// The sensitivity of a mail (its Sensitivity header).
	/// </summary>
	public enum SensitivityFlag
	{
		None,
		Normal,
		Personal,
		Private,
		Confidential,
		Secret
	}
}
