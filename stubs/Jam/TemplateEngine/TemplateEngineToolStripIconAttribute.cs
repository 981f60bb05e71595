// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;
using System.Reflection;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// Names the icon shown beside a template variable in the variable menus.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class TemplateEngineToolStripIconAttribute : Attribute
	{
		#region Construction

		/// <summary>
		/// Names the icon <paramref name="pIconResourceName"/> (empty for none).
		/// </summary>
		public TemplateEngineToolStripIconAttribute(string pIconResourceName)
		{
			IconResourceName = pIconResourceName;
			Visible = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the name of the icon resource.
		/// </summary>
		public string IconResourceName { get; }

		/// <summary>
		/// Gets or sets whether the variable is shown in the variable menus (default true).
		/// </summary>
		public bool Visible { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Returns the icon name given for <paramref name="pProperty"/>, or null when it has none.
		/// </summary>
		public static string GetIconResourceName(PropertyInfo pProperty)
		{
			TemplateEngineToolStripIconAttribute lAttribute = pProperty?.GetCustomAttribute<TemplateEngineToolStripIconAttribute>(true);
			return string.IsNullOrEmpty(lAttribute?.IconResourceName) ? null : lAttribute.IconResourceName;
		}

		#endregion
	}
}
