// Stand-in for the maker's framework, Jam.Diagnostics.ApplicationName.
using System;
using System.Reflection;

namespace Jam.Diagnostics
{
	/// <summary>
	/// The name of the running application.
	/// </summary>
	public static class ApplicationName
	{
		/// <summary>
		/// The name of the running application: its entry assembly's name, else the name of the application domain.
		/// </summary>
		public static string Active
		{
			get
			{
				Assembly lEntry = Assembly.GetEntryAssembly();
				return lEntry != null ? lEntry.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
			}
		}
	}
}
