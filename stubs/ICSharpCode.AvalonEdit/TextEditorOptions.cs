// Plain stand-in for ICSharpCode.AvalonEdit.TextEditorOptions (AvalonEdit, not served): the options
// MvvmTextEditor (014) sets.
namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// Options of a <see cref="TextEditor"/>.
	/// </summary>
	public class TextEditorOptions
	{
		#region Properties

		/// <summary>
		/// Whether URLs in the text are shown as links.
		/// </summary>
		public virtual bool EnableHyperlinks { get; set; } = true;

		/// <summary>
		/// Whether e-mail addresses in the text are shown as links.
		/// </summary>
		public virtual bool EnableEmailHyperlinks { get; set; } = true;

		#endregion
	}
}
