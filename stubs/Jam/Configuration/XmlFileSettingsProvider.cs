// Stand-in for the maker's framework, Jam.Configuration.XmlFileSettingsProvider.

namespace Jam.Configuration
{
	/// <summary>
	/// An <see cref="XmlFileSettingsProviderEx"/> with its default folder.
	/// </summary>
	public class XmlFileSettingsProvider : XmlFileSettingsProviderEx
	{
	}
}
