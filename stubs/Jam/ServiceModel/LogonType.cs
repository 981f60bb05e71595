// Stand-in for the maker's framework, Jam.ServiceModel.LogonType.

namespace Jam.ServiceModel
{
	/// <summary>
	/// How the account of an <see cref="ImpersonatedProcess"/> logs on.
	/// </summary>
	public enum LogonType
	{
		/// <summary>As a user at the computer, with the user's profile.</summary>
		Interactive = 2,

		/// <summary>As a batch job, without loading the profile.</summary>
		Batch = 4
	}
}
