// Plain stand-in for ICSharpCode.AvalonEdit.TextEditor (AvalonEdit, not served): the editor control with the
// members MvvmTextEditor (014) derives from and reads, enough to compile it.
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// A text editor control.
	/// </summary>
	public class TextEditor : Control
	{
		#region Fields

		public static readonly DependencyProperty DocumentProperty =
			DependencyProperty.Register("Document", typeof(TextDocument), typeof(TextEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty OptionsProperty =
			DependencyProperty.Register("Options", typeof(TextEditorOptions), typeof(TextEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SyntaxHighlightingProperty =
			DependencyProperty.Register("SyntaxHighlighting", typeof(IHighlightingDefinition), typeof(TextEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty IsModifiedProperty =
			DependencyProperty.Register("IsModified", typeof(bool), typeof(TextEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty EncodingProperty =
			DependencyProperty.Register("Encoding", typeof(Encoding), typeof(TextEditor), new FrameworkPropertyMetadata(null));

		#endregion

		#region Construction

		public TextEditor()
		{
			this.TextArea = new TextArea();
			this.Document = new TextDocument();
			this.Options = new TextEditorOptions();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The text area inside the editor.
		/// </summary>
		public TextArea TextArea { get; }

		/// <summary>
		/// The document the editor shows.
		/// </summary>
		public TextDocument Document
		{
			get { return (TextDocument)this.GetValue(DocumentProperty); }
			set { this.SetValue(DocumentProperty, value); }
		}

		/// <summary>
		/// The editor options.
		/// </summary>
		public TextEditorOptions Options
		{
			get { return (TextEditorOptions)this.GetValue(OptionsProperty); }
			set { this.SetValue(OptionsProperty, value); }
		}

		/// <summary>
		/// The syntax highlighting definition in use, or null.
		/// </summary>
		public IHighlightingDefinition SyntaxHighlighting
		{
			get { return (IHighlightingDefinition)this.GetValue(SyntaxHighlightingProperty); }
			set { this.SetValue(SyntaxHighlightingProperty, value); }
		}

		/// <summary>
		/// Whether the document differs from the state marked as the original file.
		/// </summary>
		public bool IsModified
		{
			get { return (bool)this.GetValue(IsModifiedProperty); }
			set { this.SetValue(IsModifiedProperty, value); }
		}

		/// <summary>
		/// The encoding used to load and save the text.
		/// </summary>
		public Encoding Encoding
		{
			get { return (Encoding)this.GetValue(EncodingProperty); }
			set { this.SetValue(EncodingProperty, value); }
		}

		/// <summary>
		/// The text of the document.
		/// </summary>
		public string Text
		{
			get { return this.Document?.Text ?? string.Empty; }
			set
			{
				if (this.Document != null)
				{
					this.Document.Text = value;
				}
			}
		}

		/// <summary>
		/// The selected text.
		/// </summary>
		public string SelectedText { get; set; }

		/// <summary>
		/// The offset where the selection starts.
		/// </summary>
		public int SelectionStart { get; set; }

		#endregion

		#region Events

		/// <summary>
		/// Raised when the text changes.
		/// </summary>
		public event EventHandler TextChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Raises <see cref="TextChanged"/>.
		/// </summary>
		protected virtual void OnTextChanged(EventArgs e)
		{
			this.TextChanged?.Invoke(this, e);
		}

		#endregion
	}
}
