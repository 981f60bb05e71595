// Stand-in for the maker's framework, Jam.ActiveDirectory.ADObject: a directory account chosen in an
// ADUserControl, with the password given for it.
namespace Jam.ActiveDirectory
{
	/// <summary>
	/// A directory account: its logon name (without domain) and the password entered for it.
	/// </summary>
	public class ADObject
	{
		#region Construction

		/// <summary>
		/// Creates the account <paramref name="pLogonName"/> with <paramref name="pPassword"/>.
		/// </summary>
		public ADObject(string pLogonName, string pPassword)
		{
			this.LogonName = pLogonName;
			this.Password = pPassword;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The logon name (sAMAccountName), without domain.
		/// </summary>
		public string LogonName { get; set; }

		/// <summary>
		/// The password entered for the account.
		/// </summary>
		public string Password { get; set; }

		#endregion
	}
}
