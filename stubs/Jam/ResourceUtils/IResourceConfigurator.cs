// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System.Drawing;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// Receives the display texts and icons a resource mapping registers for a type or one of its members.
	/// </summary>
	public interface IResourceConfigurator
	{
		#region Properties

		/// <summary>
		/// Gets or sets the localized display name.
		/// </summary>
		string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets the localized description.
		/// </summary>
		string Description { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Adds an icon; several icons of different sizes may be added.
		/// </summary>
		void AddIcon(Image pIcon);

		#endregion
	}
}
