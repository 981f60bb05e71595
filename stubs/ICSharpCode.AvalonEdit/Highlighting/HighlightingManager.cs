// Plain stand-in for ICSharpCode.AvalonEdit.Highlighting.HighlightingManager (AvalonEdit, not served): the
// registry of highlighting definitions MvvmTextEditor (014) asks by name and file extension.
namespace ICSharpCode.AvalonEdit.Highlighting
{
	/// <summary>
	/// The registry of highlighting definitions.
	/// </summary>
	public class HighlightingManager : IHighlightingDefinitionReferenceResolver
	{
		#region Properties

		/// <summary>
		/// The shared instance.
		/// </summary>
		public static HighlightingManager Instance { get; } = new HighlightingManager();

		#endregion

		#region Methods

		/// <summary>
		/// Returns the definition named <paramref name="name"/>, or null.
		/// </summary>
		public IHighlightingDefinition GetDefinition(string name)
		{
			return null;
		}

		/// <summary>
		/// Returns the definition for files with <paramref name="extension"/>, or null.
		/// </summary>
		public IHighlightingDefinition GetDefinitionByExtension(string extension)
		{
			return null;
		}

		#endregion
	}
}
