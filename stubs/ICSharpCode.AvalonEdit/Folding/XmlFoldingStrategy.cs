// Plain stand-in for ICSharpCode.AvalonEdit.Folding.XmlFoldingStrategy (AvalonEdit, not served): the folding
// strategy MvvmTextEditor (014) applies to XML text.
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Folding
{
	/// <summary>
	/// Folds XML elements.
	/// </summary>
	public class XmlFoldingStrategy
	{
		#region Methods

		/// <summary>
		/// Recomputes the foldings of <paramref name="document"/> in <paramref name="manager"/>.
		/// </summary>
		public void UpdateFoldings(FoldingManager manager, TextDocument document)
		{
		}

		#endregion
	}
}
