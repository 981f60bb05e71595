/*
 * Copies three header flags between Settings.Template and the check boxes: LoadSettings fills the
 * boxes from the template, and SaveSettings writes their state back.
 */
using System.Windows.Forms;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
	public partial class AdvancedEmailSettingsControl : UserControl, IConfigureSettings
	{
		public AdvancedEmailSettingsControl()
		{
			InitializeComponent();
		}

		public void LoadSettings()
		{
			checkBoxGeneratorHeader.Checked = Settings.Template.GeneratorHeader;
			checkBoxNoProcessHeader.Checked = Settings.Template.NoProcessHeader;
			checkBoxNoBackupHeader.Checked = Settings.Template.NoBackupHeader;
		}

		/// <summary>
		/// Overwrites all three template flags, so calling it before LoadSettings stores the boxes'
		/// unchecked defaults.
		/// </summary>
		public void SaveSettings()
		{
			Settings.Template.GeneratorHeader = checkBoxGeneratorHeader.Checked;
			Settings.Template.NoProcessHeader = checkBoxNoProcessHeader.Checked;
			Settings.Template.NoBackupHeader = checkBoxNoBackupHeader.Checked;
		}
	}
}
