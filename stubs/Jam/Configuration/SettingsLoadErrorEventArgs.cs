// Stand-in for the maker's framework, Jam.Configuration.SettingsLoadErrorEventArgs.
using System;

namespace Jam.Configuration
{
	/// <summary>
	/// The data of <see cref="XmlFileSettingsProviderEx.LoadError"/>.
	/// </summary>
	public class SettingsLoadErrorEventArgs : EventArgs
	{
		/// <summary>
		/// Creates the data for the unreadable file <paramref name="pFileName"/>.
		/// </summary>
		public SettingsLoadErrorEventArgs(string pFileName, Exception pException)
		{
			FileName = pFileName;
			Exception = pException;
			Behavior = SettingsLoadErrorBehavior.ResumeWithDefaultValues;
		}

		/// <summary>
		/// The full path of the settings file that could not be read.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Why the file could not be read.
		/// </summary>
		public Exception Exception { get; private set; }

		/// <summary>
		/// What the provider does next; a handler may change it. Default: <see cref="SettingsLoadErrorBehavior.ResumeWithDefaultValues"/>.
		/// </summary>
		public SettingsLoadErrorBehavior Behavior { get; set; }
	}
}
