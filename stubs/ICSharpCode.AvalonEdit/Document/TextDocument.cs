// Plain stand-in for ICSharpCode.AvalonEdit.Document.TextDocument (AvalonEdit, not served): the document
// with the members MvvmTextEditor (014) reads.
namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// The text shown in a <see cref="TextEditor"/>.
	/// </summary>
	public sealed class TextDocument
	{
		#region Properties

		/// <summary>
		/// The whole text.
		/// </summary>
		public string Text { get; set; } = string.Empty;

		/// <summary>
		/// The undo stack of the document.
		/// </summary>
		public UndoStack UndoStack { get; } = new UndoStack();

		#endregion
	}
}
