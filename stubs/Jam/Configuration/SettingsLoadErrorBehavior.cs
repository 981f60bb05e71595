// Stand-in for the maker's framework, Jam.Configuration.SettingsLoadErrorBehavior.

namespace Jam.Configuration
{
	/// <summary>
	/// What <see cref="XmlFileSettingsProviderEx"/> does after a settings file could not be read.
	/// </summary>
	public enum SettingsLoadErrorBehavior
	{
		/// <summary>
		/// The settings take their default values; the next save writes a new file over the unreadable one.
		/// </summary>
		ResumeWithDefaultValues,

		/// <summary>
		/// The settings take their default values; the unreadable file is kept, and saves do not overwrite it.
		/// </summary>
		Ignore
	}
}
