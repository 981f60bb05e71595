// Stand-in for the maker's framework: the folder browser of a Jam.Shell.PathEdit, over the WinForms
// FolderBrowserDialog.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jam.Shell
{
	/// <summary>
	/// The settings of the folder browser a <see cref="PathEdit"/> opens in folder mode.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ShellFolderBrowserDialog
	{
		#region Properties

		/// <summary>The text above the folder tree.</summary>
		public string Description { get; set; }

		/// <summary>The title of the dialog (shown as description when there is none).</summary>
		public string Title { get; set; }

		/// <summary>The root of the folder tree.</summary>
		public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;

		/// <summary>The folder selected when the dialog opens and after OK.</summary>
		public string SelectedPath { get; set; }

		/// <summary>Whether the dialog offers to create a folder.</summary>
		public bool ShowNewFolderButton { get; set; }

		/// <summary>Only file system folders may be chosen (always the case here).</summary>
		public bool FileSystemOnly { get; set; }

		/// <summary>Kept for the designer; the one dialog style of the platform is used.</summary>
		public bool ForceOldDialog { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Shows the dialog; on OK <see cref="SelectedPath"/> holds the chosen folder.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window pOwner)
		{
			using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
			{
				lDialog.Description = !string.IsNullOrEmpty(this.Description) ? this.Description : this.Title ?? string.Empty;
				lDialog.RootFolder = this.RootFolder;
				lDialog.ShowNewFolderButton = this.ShowNewFolderButton;
				if (!string.IsNullOrEmpty(this.SelectedPath))
					lDialog.SelectedPath = this.SelectedPath;
				DialogResult lResult = lDialog.ShowDialog(pOwner);
				if (lResult == DialogResult.OK)
					this.SelectedPath = lDialog.SelectedPath;
				return lResult;
			}
		}

		#endregion
	}
}
