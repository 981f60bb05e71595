// Plain stand-in for ICSharpCode.AvalonEdit.Document.UndoStack (AvalonEdit, not served): the members
// MvvmTextEditor (014) uses to know whether the document was saved.
namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// The undo history of a <see cref="TextDocument"/>.
	/// </summary>
	public sealed class UndoStack
	{
		#region Properties

		/// <summary>
		/// Whether the document is in the state last marked as the original file.
		/// </summary>
		public bool IsOriginalFile { get; private set; } = true;

		#endregion

		#region Methods

		/// <summary>
		/// Marks the current state as the original file.
		/// </summary>
		public void MarkAsOriginalFile()
		{
			this.IsOriginalFile = true;
		}

		#endregion
	}
}
