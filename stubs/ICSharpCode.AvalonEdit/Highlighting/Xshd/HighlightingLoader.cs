// Plain stand-in for ICSharpCode.AvalonEdit.Highlighting.Xshd.HighlightingLoader (AvalonEdit, not served):
// the loader of .xshd definitions SyntaxDefinitionFromResourceLoader (014) calls.
using System.Xml;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
	/// <summary>
	/// Loads highlighting definitions from .xshd files.
	/// </summary>
	public static class HighlightingLoader
	{
		#region Methods

		/// <summary>
		/// Reads a definition from <paramref name="reader"/>; this stand-in reads none and returns null.
		/// </summary>
		public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
		{
			return null;
		}

		#endregion
	}
}
