// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// Gives the composite format (for example <c>{0:N0}</c>) a template variable's value is written with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class TemplateEngineFormatterAttribute : Attribute
	{
		/// <summary>
		/// Uses the composite format <paramref name="pFormat"/>, whose item 0 is the value.
		/// </summary>
		public TemplateEngineFormatterAttribute(string pFormat)
		{
			Format = pFormat;
		}

		/// <summary>
		/// Gets the composite format.
		/// </summary>
		public string Format { get; }
	}
}
