// Stand-in for the maker's framework, Jam.Utils.IconSize. The values are the edge lengths in pixels;
// the callers spell the sizes in several ways, which stand here as names of the same value.

namespace Jam.Utils
{
	/// <summary>
	/// The size of an icon, in pixels.
	/// </summary>
	public enum IconSize
	{
		ExtraSmall = 12,
		Small = 16,
		Medium = 32,
		Large = 48,

		Size16 = Small,
		Size16x16 = Small,
		Small16 = Small,
		size16 = Small,
		Size32 = Medium,
		size32 = Medium,
		x32 = Medium,
		size48 = Large
	}
}
