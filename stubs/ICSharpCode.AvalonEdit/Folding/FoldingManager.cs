// Plain stand-in for ICSharpCode.AvalonEdit.Folding.FoldingManager (AvalonEdit, not served): the folding
// manager MvvmTextEditor (014) installs.
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Folding
{
	/// <summary>
	/// Holds the foldings of a text area.
	/// </summary>
	public class FoldingManager
	{
		#region Methods

		/// <summary>
		/// Creates a folding manager for <paramref name="textArea"/>.
		/// </summary>
		public static FoldingManager Install(TextArea textArea)
		{
			return new FoldingManager();
		}

		#endregion
	}
}
