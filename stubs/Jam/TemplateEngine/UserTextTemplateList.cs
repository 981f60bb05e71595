// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System.Collections.ObjectModel;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// A text the user stored under a variable name; <c>[$VariableName$]</c> in a template is replaced by it.
	/// </summary>
	public class UserTextTemplate
	{
		#region Properties

		/// <summary>
		/// Gets or sets the variable name.
		/// </summary>
		public string VariableName { get; set; }

		/// <summary>
		/// Gets or sets the name shown in the variable menus.
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets the tool tip shown in the variable menus.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the text the variable stands for; it may hold other variables.
		/// </summary>
		public string Text { get; set; }

		#endregion
	}

	/// <summary>
	/// The user's text templates, offered in the variable menus and replaced by the template engine.
	/// </summary>
	public class UserTextTemplateList : Collection<UserTextTemplate>
	{
		#region Fields

		private static readonly UserTextTemplateList sInstance = new UserTextTemplateList();

		#endregion

		#region Properties

		/// <summary>
		/// Gets the list of the application.
		/// </summary>
		public static UserTextTemplateList Instance
		{
			get { return sInstance; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the template stored under <paramref name="pVariableName"/> (ignoring case), or null.
		/// </summary>
		public UserTextTemplate Find(string pVariableName)
		{
			foreach (UserTextTemplate lTemplate in this)
			{
				if (lTemplate != null && string.Equals(lTemplate.VariableName, pVariableName, System.StringComparison.OrdinalIgnoreCase))
					return lTemplate;
			}
			return null;
		}

		#endregion
	}
}
