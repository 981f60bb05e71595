// Plain stand-in for ICSharpCode.AvalonEdit.Highlighting.IHighlightingDefinition and
// IHighlightingDefinitionReferenceResolver (AvalonEdit, not served).
namespace ICSharpCode.AvalonEdit.Highlighting
{
	/// <summary>
	/// A syntax highlighting definition.
	/// </summary>
	public interface IHighlightingDefinition
	{
		/// <summary>
		/// The name of the definition, e.g. "XML".
		/// </summary>
		string Name { get; }
	}

	/// <summary>
	/// Finds highlighting definitions by name.
	/// </summary>
	public interface IHighlightingDefinitionReferenceResolver
	{
		/// <summary>
		/// Returns the definition named <paramref name="name"/>, or null.
		/// </summary>
		IHighlightingDefinition GetDefinition(string name);
	}
}
