/*
 * Edits the list view display settings held in the static ListViewSettings class. LoadSettings
 * copies the stored colors, colored mode, view style and hot-item style into the controls, and
 * SaveSettings copies them back. Colors live in the BackColor of each swatch button. The click
 * handlers change those colors through one shared ColorDialog, so a picked color reaches
 * ListViewSettings only when SaveSettings runs. Both methods come from IConfigureSettings, so the
 * hosting code decides when loading and saving happen.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration
{
	#region imports

	using System;
	using System.Windows.Forms;
	using System.Resources;

	using Jam.Forms;
	using Cysaren.ServerSentinel.Configuration;
	using Cysaren.DataModel.Utils;

	#endregion

	public partial class ListViewSettingsUserControl : UserControl, IConfigureSettings
	{
		#region members

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanelListView;
		private GroupBox groupBoxHighlighting;
		private EnumComboBox enumComboBoxHighlighting;
		private GroupBox groupBoxColoredMode;
		private CheckBox checkBoxColoredMode;
		private GroupBox groupBoxView;
		private EnumComboBox enumComboBoxView;
		private GroupBox groupBoxSensorDataColor;
		private Label labelError;
		private Button buttonColorError;
		private Label labelWarning;
		private Button buttonColorWarning;
		private Label labelOK;
		private Button buttonColorOK;
		private GroupBox groupBoxBackgroundColor;
		private Label labelAlternateBackgroundcolor;
		private Button buttonAlternteBackgroundColor;
		private Label labeBackgroundColor;
		private Button buttonBackgroundColor;
		private ColorDialog colorDialog1;

		#endregion

		#region ctor

		public ListViewSettingsUserControl()
		{
			this.InitializeComponent();

			// Both enum combo boxes get the same shared resource instance from
			// RemoteResourceHelper.
			this.enumComboBoxHighlighting.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
			this.enumComboBoxView.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
		}
		
		#endregion ctor

		#region IConfigureSettings implementation

		/// <summary>
		/// The BackColor of each swatch button is both the sample the user sees and the pending
		/// value that SaveSettings reads back.
		/// </summary>
		public void LoadSettings()
		{
			this.buttonBackgroundColor.BackColor = ListViewSettings.BackgroundColor;
			this.buttonAlternteBackgroundColor.BackColor = ListViewSettings.AlternateBackgroundColor;
			this.buttonColorOK.BackColor = ListViewSettings.SensorDataColorOK;
			this.buttonColorWarning.BackColor = ListViewSettings.SensorDataColorWarning;
			this.buttonColorError.BackColor = ListViewSettings.SensorDataColorError;			

			this.checkBoxColoredMode.Checked = ListViewSettings.ColoredListViewMode;
			// SelectedEnum takes the stored enum values directly, and SaveSettings reverses this
			// with a nullable cast.
			this.enumComboBoxView.SelectedEnum = ListViewSettings.ListViewStyle;
			this.enumComboBoxHighlighting.SelectedEnum = ListViewSettings.HotItemStyle;
		}

		public void SaveSettings()
		{
			ListViewSettings.SensorDataColorError = this.buttonColorError.BackColor;
			ListViewSettings.SensorDataColorWarning = this.buttonColorWarning.BackColor;
			ListViewSettings.SensorDataColorOK = this.buttonColorOK.BackColor;

			ListViewSettings.AlternateBackgroundColor = this.buttonAlternteBackgroundColor.BackColor;
			ListViewSettings.BackgroundColor = this.buttonBackgroundColor.BackColor;

			ListViewSettings.ColoredListViewMode = this.checkBoxColoredMode.Checked;

			// The as-cast yields null when SelectedEnum is not a boxed HotItemsStyle, for example
			// when nothing is selected, and the stored style then stays unchanged; the view below
			// follows the same rule.
			System.Nullable<HotItemsStyle> hotItems = this.enumComboBoxHighlighting.SelectedEnum as System.Nullable<HotItemsStyle>;
			if (hotItems.HasValue)
				ListViewSettings.HotItemStyle = hotItems.Value;

			System.Nullable<View> view = this.enumComboBoxView.SelectedEnum as System.Nullable<View>;
			if (view.HasValue)
				ListViewSettings.ListViewStyle = view.Value;
		}
		#endregion

		#region handlers
		
		void OnButtonBackgroundColorClick(object pSender, EventArgs pArgs)
		{
			// The dialog starts from the stored setting, not from the button, so reopening it
			// before saving shows the last saved color rather than the last picked one.
			this.colorDialog1.Color = ListViewSettings.BackgroundColor;
			// Cancelling or closing the dialog leaves the button's color as it was.
			if (this.colorDialog1.ShowDialog() == DialogResult.OK)
				this.buttonBackgroundColor.BackColor = this.colorDialog1.Color;
		}

		void OnButtonAlternteBackgroundColorClick(object pSender, EventArgs pArgs)
		{
			// Wrapping a Color value gives a nullable that always has a value, so the dialog is
			// always preset to the stored alternate background color; the three sensor color
			// handlers below follow the same steps.
			System.Nullable<System.Drawing.Color> color = new System.Nullable<System.Drawing.Color>(ListViewSettings.AlternateBackgroundColor);
			if (color.HasValue)
				this.colorDialog1.Color = color.Value;
			if (this.colorDialog1.ShowDialog() == DialogResult.OK)
				this.buttonAlternteBackgroundColor.BackColor = this.colorDialog1.Color;
		}

		void OnButtonColorOKClick(object pSender, EventArgs pArgs)
		{
			System.Nullable<System.Drawing.Color> color = new System.Nullable<System.Drawing.Color>(ListViewSettings.SensorDataColorOK);
			if (color.HasValue)
				this.colorDialog1.Color = color.Value;
			if (this.colorDialog1.ShowDialog() == DialogResult.OK)
				this.buttonColorOK.BackColor = this.colorDialog1.Color;
		}

		void OnButtonWarningClick(object pSender, EventArgs pArgs)
		{
			System.Nullable<System.Drawing.Color> color = new System.Nullable<System.Drawing.Color>(ListViewSettings.SensorDataColorWarning);
			if (color.HasValue)
				this.colorDialog1.Color = color.Value;
			if (this.colorDialog1.ShowDialog() == DialogResult.OK)
				this.buttonColorWarning.BackColor = this.colorDialog1.Color;
		}

		void OnButtonErrorClick(object pSender, EventArgs pArgs)
		{
			System.Nullable<System.Drawing.Color> color = new System.Nullable<System.Drawing.Color>(ListViewSettings.SensorDataColorError);
			if (color.HasValue)
				this.colorDialog1.Color = color.Value;
			if (this.colorDialog1.ShowDialog() == DialogResult.OK)
				this.buttonColorError.BackColor = this.colorDialog1.Color;
		}		
		#endregion

		#region methods

		/// <summary>
		/// Components are released only when disposing is true, that is, on an explicit Dispose
		/// call rather than during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
