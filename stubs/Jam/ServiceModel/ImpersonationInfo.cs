// Stand-in for the maker's framework, Jam.ServiceModel.ImpersonationInfo: what ImpersonatedProcess starts, and as whom.
using System.Security;

namespace Jam.ServiceModel
{
	/// <summary>
	/// The account and the program of an <see cref="ImpersonatedProcess"/>.
	/// </summary>
	public class ImpersonationInfo
	{
		/// <summary>
		/// The account <paramref name="pDomain"/>\<paramref name="pUserName"/> with <paramref name="pPassword"/>.
		/// </summary>
		public ImpersonationInfo(string pDomain, string pUserName, string pPassword)
		{
			Domain = pDomain;
			UserName = pUserName;
			Password = pPassword;
		}

		public string Domain { get; private set; }

		public string UserName { get; private set; }

		public string Password { get; private set; }

		/// <summary>
		/// The program to start.
		/// </summary>
		public string Application { get; set; }

		/// <summary>
		/// Its arguments.
		/// </summary>
		public string Commandline { get; set; }

		/// <summary>
		/// Its working folder; empty: the program's folder.
		/// </summary>
		public string WorkingDirectory { get; set; }

		internal SecureString SecurePassword
		{
			get
			{
				var lPassword = new SecureString();
				foreach (char c in Password ?? string.Empty)
					lPassword.AppendChar(c);
				lPassword.MakeReadOnly();
				return lPassword;
			}
		}
	}
}
