// Stand-in for the maker's framework, Jam.Shell.PathEdit: a text box for a file or folder path with
// a browse button that opens a file dialog (or, in folder mode, a folder browser).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Shell
{
	/// <summary>
	/// A path text box with a browse button. In <see cref="FolderMode"/> the button opens
	/// <see cref="FolderBrowserDialog"/>, otherwise <see cref="FileBrowserDialog"/> with
	/// <see cref="FileFilter"/> and <see cref="DefaultExt"/>. <see cref="Change"/> is raised when the
	/// path changes.
	/// </summary>
	public class PathEdit : UserControl, ISupportInitialize
	{
		#region Fields

		private readonly TextBox m_textBox;
		private readonly Button m_button;
		private readonly ShellFolderBrowserDialog m_folderBrowserDialog = new ShellFolderBrowserDialog();
		private readonly OpenFileDialog m_fileBrowserDialog = new OpenFileDialog();
		private ShellAutoComplete m_autoCompletionMode = ShellAutoComplete.Disabled;
		private bool m_folderMode;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty path edit in file mode.
		/// </summary>
		public PathEdit()
		{
			m_textBox = new TextBox();
			m_button = new Button { Text = "...", Size = new Size(24, 21), Anchor = AnchorStyles.Top | AnchorStyles.Right, UseVisualStyleBackColor = true };
			m_textBox.TextChanged += (pSender, pArgs) => this.OnChange(EventArgs.Empty);
			m_button.Click += (pSender, pArgs) => this.Browse();
			m_button.LocationChanged += (pSender, pArgs) => this.LayoutTextBox();
			m_button.SizeChanged += (pSender, pArgs) => this.LayoutTextBox();
			m_button.VisibleChanged += (pSender, pArgs) => this.LayoutTextBox();
			this.Controls.Add(m_textBox);
			this.Controls.Add(m_button);
			this.Size = new Size(200, 21);
			m_button.Location = new Point(this.Width - m_button.Width, 0);
			this.LayoutTextBox();
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the path changes (typed or browsed).
		/// </summary>
		public event EventHandler Change;

		#endregion

		#region Properties

		/// <summary>
		/// The path.
		/// </summary>
		[DefaultValue("")]
		public string Path
		{
			get { return m_textBox == null ? string.Empty : m_textBox.Text; }
			set
			{
				if (m_textBox != null)
					m_textBox.Text = value ?? string.Empty;
			}
		}

		/// <summary>
		/// The path (same as <see cref="Path"/>).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get { return this.Path; }
			set { this.Path = value; }
		}

		/// <summary>The text box of the path.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBox TextBox
		{
			get { return m_textBox; }
		}

		/// <summary>The browse button.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Button Button
		{
			get { return m_button; }
		}

		/// <summary>The folder browser of folder mode.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ShellFolderBrowserDialog FolderBrowserDialog
		{
			get { return m_folderBrowserDialog; }
		}

		/// <summary>The file dialog of file mode.</summary>
		[Browsable(false)]
		public OpenFileDialog FileBrowserDialog
		{
			get { return m_fileBrowserDialog; }
		}

		/// <summary>Whether a folder (true) or a file (false) is browsed for.</summary>
		[DefaultValue(false)]
		public bool FolderMode
		{
			get { return m_folderMode; }
			set
			{
				m_folderMode = value;
				this.ApplyAutoCompletion();
			}
		}

		/// <summary>The filter of the file dialog, e.g. "Databases (*.db)|*.db".</summary>
		[DefaultValue(null)]
		public string FileFilter { get; set; }

		/// <summary>The extension the file dialog adds to a name typed without one.</summary>
		[DefaultValue(null)]
		public string DefaultExt { get; set; }

		/// <summary>How typed paths are completed.</summary>
		[DefaultValue(ShellAutoComplete.Disabled)]
		public ShellAutoComplete ShellAutoCompletionMode
		{
			get { return m_autoCompletionMode; }
			set
			{
				m_autoCompletionMode = value;
				this.ApplyAutoCompletion();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Raises <see cref="Change"/>.
		/// </summary>
		protected virtual void OnChange(EventArgs pArgs)
		{
			this.Change?.Invoke(this, pArgs);
		}

		/// <summary>
		/// Opens the folder browser or the file dialog, starting at the current path, and takes the
		/// chosen path on OK.
		/// </summary>
		private void Browse()
		{
			string lCurrent = this.Path;
			if (m_folderMode)
			{
				if (!string.IsNullOrEmpty(lCurrent))
					m_folderBrowserDialog.SelectedPath = lCurrent;
				if (m_folderBrowserDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
					this.Path = m_folderBrowserDialog.SelectedPath;
				return;
			}
			m_fileBrowserDialog.Filter = string.IsNullOrEmpty(this.FileFilter) ? string.Empty : this.FileFilter;
			m_fileBrowserDialog.DefaultExt = this.DefaultExt ?? string.Empty;
			m_fileBrowserDialog.AddExtension = !string.IsNullOrEmpty(this.DefaultExt);
			if (!string.IsNullOrEmpty(lCurrent))
			{
				try
				{
					m_fileBrowserDialog.FileName = System.IO.Path.GetFileName(lCurrent);
					string lDirectory = System.IO.Path.GetDirectoryName(lCurrent);
					if (!string.IsNullOrEmpty(lDirectory))
						m_fileBrowserDialog.InitialDirectory = lDirectory;
				}
				catch (ArgumentException)
				{
					m_fileBrowserDialog.FileName = string.Empty;
				}
			}
			if (m_fileBrowserDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
				this.Path = m_fileBrowserDialog.FileName;
		}

		private void ApplyAutoCompletion()
		{
			if (m_autoCompletionMode == ShellAutoComplete.Disabled)
			{
				m_textBox.AutoCompleteMode = AutoCompleteMode.None;
				m_textBox.AutoCompleteSource = AutoCompleteSource.None;
				return;
			}
			m_textBox.AutoCompleteSource = m_folderMode ? AutoCompleteSource.FileSystemDirectories : AutoCompleteSource.FileSystem;
			m_textBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
		}

		/// <inheritdoc/>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			this.LayoutTextBox();
		}

		private void LayoutTextBox()
		{
			if (m_textBox == null || m_button == null)
				return;
			int lRight = m_button.Visible ? m_button.Left - 3 : this.ClientSize.Width;
			m_textBox.SetBounds(0, 0, Math.Max(10, lRight), m_textBox.Height);
		}

		#endregion

		#region ISupportInitialize

		/// <summary>Begins the designer's initialization (nothing to do).</summary>
		public void BeginInit()
		{
		}

		/// <summary>Ends the designer's initialization: places the text box beside the button.</summary>
		public void EndInit()
		{
			this.LayoutTextBox();
		}

		#endregion
	}
}
