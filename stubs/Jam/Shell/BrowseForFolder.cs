// Stand-in for the maker's framework, Jam.Shell.BrowseForFolder: a folder selection dialog, over the
// WinForms FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace Jam.Shell
{
	/// <summary>
	/// Lets the user choose a folder; after OK <see cref="SelectedPath"/> holds it.
	/// </summary>
	public sealed class BrowseForFolder : IDisposable
	{
		#region Fields

		private readonly FolderBrowserDialog m_dialog = new FolderBrowserDialog { ShowNewFolderButton = true };

		#endregion

		#region Properties

		/// <summary>
		/// The folder selected when the dialog opens and after OK.
		/// </summary>
		public string SelectedPath
		{
			get { return m_dialog.SelectedPath; }
			set { m_dialog.SelectedPath = value ?? string.Empty; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		public DialogResult ShowDialog()
		{
			return m_dialog.ShowDialog();
		}

		/// <summary>
		/// Releases the dialog.
		/// </summary>
		public void Dispose()
		{
			m_dialog.Dispose();
		}

		#endregion
	}
}
