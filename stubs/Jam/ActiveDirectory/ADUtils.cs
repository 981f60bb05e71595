// Stand-in for the maker's framework, Jam.ActiveDirectory.ADUtils: what the program needs to know
// about the Active Directory domain of the computer and the user. On a machine that belongs to no
// domain (as under Mono) the domain names are empty.
using System;
using System.Net.NetworkInformation;

namespace Jam.ActiveDirectory
{
	/// <summary>
	/// Domain look-ups. An empty name means "no directory".
	/// </summary>
	public static class ADUtils
	{
		#region Fields

		private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(ADUtils));

		#endregion

		#region Properties

		/// <summary>
		/// Whether the current user is a domain user.
		/// </summary>
		public static bool IsUserPartOfDomain
		{
			get { return !string.IsNullOrEmpty(GetUserDomainName()); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the DNS name of the domain the computer belongs to, or "" if it belongs to none or
		/// the directory cannot be reached. May take a while; callers run it in a task.
		/// </summary>
		public static string GetDomainName()
		{
			try
			{
				return System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().Name ?? string.Empty;
			}
			catch (Exception lException)
			{
				s_log.Debug("No Active Directory domain.", lException);
			}
			try
			{
				return IPGlobalProperties.GetIPGlobalProperties().DomainName ?? string.Empty;
			}
			catch (Exception lException) when (lException is NetworkInformationException || lException is PlatformNotSupportedException || lException is NotImplementedException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the domain of the current user, or "" for a local user (whose domain is the
		/// computer itself).
		/// </summary>
		public static string GetUserDomainName()
		{
			string lDomain;
			try
			{
				lDomain = Environment.UserDomainName;
			}
			catch (Exception lException) when (lException is PlatformNotSupportedException || lException is InvalidOperationException)
			{
				return string.Empty;
			}
			if (string.IsNullOrEmpty(lDomain) || string.Equals(lDomain, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				return string.Empty;
			return lDomain;
		}

		#endregion
	}
}
