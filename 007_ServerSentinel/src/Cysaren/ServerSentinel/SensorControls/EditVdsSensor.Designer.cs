using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.SensorControls
{
    partial class EditVDSSensor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Jam.Forms.ExtendedPanel VDSSensorOptionsPanel;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComputerComboBox;
        private Label hostLabel;
        private ListView _listView;
        private Label credentialLabel;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader3;
        private BackgroundWorker _loadVdsWorker;
        private ColumnHeader columnHeader2;
        private Cysaren.ServerSentinel.Components.CredentialUserControl credentialUserControl;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditVDSSensor));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.VDSSensorOptionsPanel = new Jam.Forms.ExtendedPanel();
            this.credentialUserControl = new Cysaren.ServerSentinel.Components.CredentialUserControl();
            this.hostLabel = new Label();
            this._listView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.serverComputerComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.credentialLabel = new Label();
            this._loadVdsWorker = new BackgroundWorker();
            this.VDSSensorOptionsPanel.SuspendLayout();
            ((ISupportInitialize)(this.serverComputerComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // VDSSensorOptionsPanel
            // 
            this.VDSSensorOptionsPanel.BorderColor = Color.Gray;
            this.VDSSensorOptionsPanel.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Rounded;
            this.VDSSensorOptionsPanel.CaptionColorOne = Color.White;
            this.VDSSensorOptionsPanel.CaptionColorTwo = Color.FromArgb(200, 213, 247);
            this.VDSSensorOptionsPanel.CaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.VDSSensorOptionsPanel.CaptionSize = 20;
            resources.ApplyResources(this.VDSSensorOptionsPanel, "VDSSensorOptionsPanel");
            this.VDSSensorOptionsPanel.CaptionTextColor = Color.Black;
            this.VDSSensorOptionsPanel.Controls.Add(this.credentialUserControl);
            this.VDSSensorOptionsPanel.Controls.Add(this.hostLabel);
            this.VDSSensorOptionsPanel.Controls.Add(this._listView);
            this.VDSSensorOptionsPanel.Controls.Add(this.serverComputerComboBox);
            this.VDSSensorOptionsPanel.Controls.Add(this.credentialLabel);
            this.VDSSensorOptionsPanel.CornerSquare = 13;
            this.VDSSensorOptionsPanel.DirectionCtrlColor = Color.DarkGray;
            this.VDSSensorOptionsPanel.DirectionCtrlHoverColor = Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.VDSSensorOptionsPanel.GraphicPath = graphicsPath1;
            this.VDSSensorOptionsPanel.Name = "VDSSensorOptionsPanel";
            this.VDSSensorOptionsPanel.PufferPaintBorderColor = Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.VDSSensorOptionsPanel.RegionPath = graphicsPath2;
            // 
            // credentialUserControl
            // 
            resources.ApplyResources(this.credentialUserControl, "credentialUserControl");
            this.credentialUserControl.Name = "credentialUserControl";
            this.credentialUserControl.SelectedCredentialChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // hostLabel
            // 
            resources.ApplyResources(this.hostLabel, "hostLabel");
            this.hostLabel.Name = "hostLabel";
            // 
            // _listView
            // 
            resources.ApplyResources(this._listView, "ListView");
            this._listView.CheckBoxes = true;
            this._listView.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2});
            this._listView.MultiSelect = false;
            this._listView.Name = "ListView";
            this._listView.UseCompatibleStateImageBehavior = false;
            this._listView.View = View.Details;
            this._listView.ItemChecked += new ItemCheckedEventHandler(this._listView_ItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // serverComputerComboBox
            // 
            resources.ApplyResources(this.serverComputerComboBox, "netComputerComboBox");
            this.serverComputerComboBox.AutoSuggestWithoutList = false;
            this.serverComputerComboBox.DropDownWidthAutoAdjust = false;
            this.serverComputerComboBox.FormattingEnabled = true;
            this.serverComputerComboBox.LowerCase = false;
            this.serverComputerComboBox.Name = "netComputerComboBox";
            this.serverComputerComboBox.Sorted = true;
            this.serverComputerComboBox.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.serverComputerComboBox.Leave += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // credentialLabel
            // 
            resources.ApplyResources(this.credentialLabel, "credentialLabel");
            this.credentialLabel.Name = "credentialLabel";
            // 
            // _loadVdsWorker
            // 
            this._loadVdsWorker.DoWork += new DoWorkEventHandler(this._loadVdsWorker_DoWork);
            this._loadVdsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._loadVdsWorker_RunWorkerCompleted);
            // 
            // EditVDSSensor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.VDSSensorOptionsPanel);
            this.Name = "EditVDSSensor";
            this.Controls.SetChildIndex(this.VDSSensorOptionsPanel, 0);
            this.VDSSensorOptionsPanel.ResumeLayout(false);
            this.VDSSensorOptionsPanel.PerformLayout();
            ((ISupportInitialize)(this.serverComputerComboBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
