// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System.Collections.Generic;
using System.Drawing;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// Holds the display name, description and icons registered for one type or member.
	/// </summary>
	public class MemberResourceMapping : IResourceConfigurator, IResourceAccessor
	{
		#region Fields

		private readonly List<Image> mIcons = new List<Image>();

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the localized display name.
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets the localized description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets the icons in the order they were added.
		/// </summary>
		public IList<Image> Icons
		{
			get { return mIcons.AsReadOnly(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds an icon; null is ignored.
		/// </summary>
		public void AddIcon(Image pIcon)
		{
			if (pIcon != null)
				mIcons.Add(pIcon);
		}

		#endregion
	}
}
