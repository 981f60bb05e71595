// Stand-in for the maker's framework, Jam.Forms.ActiveDirectory.ADUserDialogOption: the account
// choices of an ADUserControl. Two generations of callers name them differently; the older names
// are kept as aliases.
namespace Jam.Forms.ActiveDirectory
{
	/// <summary>
	/// The account an <see cref="ADUserControl"/> describes.
	/// </summary>
	public enum ADUserDialogOption
	{
		/// <summary>The local system account.</summary>
		UseLocalSystem,
		/// <summary>A directory account, picked or typed.</summary>
		UseWithAD,
		/// <summary>An account given by name and password, without the directory.</summary>
		UseWithoutAD,
		/// <summary>A directory account whose name is typed (handled as <see cref="UseWithAD"/>).</summary>
		TypeName,
		/// <summary>Older name of <see cref="UseWithAD"/>.</summary>
		SelectUser = UseWithAD,
		/// <summary>Older name of <see cref="UseWithoutAD"/>.</summary>
		SpecifyNonAD = UseWithoutAD
	}
}
