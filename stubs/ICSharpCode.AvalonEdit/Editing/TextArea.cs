// Plain stand-in for ICSharpCode.AvalonEdit.Editing.TextArea (AvalonEdit, not served): the editing area
// whose SelectionChanged event MvvmTextEditor (014) listens to.
using System;
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// The editing area of a <see cref="TextEditor"/>.
	/// </summary>
	public class TextArea : Control
	{
		#region Events

		/// <summary>
		/// Raised when the selection changes.
		/// </summary>
		public event EventHandler SelectionChanged;

		#endregion
	}
}
