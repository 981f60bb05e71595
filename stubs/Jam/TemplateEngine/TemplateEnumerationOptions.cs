// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// How the variables of a type added to a <see cref="TemplateEngineProcessor"/> are offered.
	/// </summary>
	[Flags]
	public enum TemplateEnumerationOptions
	{
		/// <summary>
		/// The variables are offered as they are.
		/// </summary>
		None = 0,

		/// <summary>
		/// The variables of the type are known by their names alone, without the type name.
		/// </summary>
		IgnoreTypeName = 1,

		/// <summary>
		/// The type describes an object handed in when the template is processed (sensor, data, condition, action).
		/// </summary>
		EventArgs = 2,
	}
}
