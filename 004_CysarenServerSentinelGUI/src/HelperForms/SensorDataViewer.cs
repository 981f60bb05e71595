/*
 * Form that shows a SensorData object in a property grid and closes on OK or Escape. One lazily
 * created instance is shared through Instance, and callers set SensorData to choose what the grid
 * shows.
 */
using System.Windows.Forms;
using Cysaren.ServerSentinel.Components;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    public class SensorDataViewer : Form
    {
        private static SensorDataViewer sensorDataViewer;
        private System.ComponentModel.IContainer components;
        private Button buttonOk;
        private SentinelPropertyGrid propertyGrid;

        /// <summary>
        /// Built on first read; the setter lets callers replace the shared form, or set it to null
        /// so the next read builds a new one.
        /// </summary>
        public static SensorDataViewer Instance
        {
            get
            {
                if (sensorDataViewer == null)
                {
                    sensorDataViewer = new SensorDataViewer();
                }
                return sensorDataViewer;
            }
            set { sensorDataViewer = value; }
        }
        public SensorData SensorData
        {
            get
            {
                // Returns null when nothing is selected or when the grid holds an object that is
                // not SensorData.
                return propertyGrid.SelectedObject as SensorData;
            }
            set
            {
                propertyGrid.SelectedObject = value;
            }
        }

        public SensorDataViewer()
        {
            InitializeComponent();
        }

        #region Events
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            this.Close();

        }

        private void SensorDataViewer_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyData;
            // KeyPreview is enabled, so the form sees Escape before the focused grid does; KeyData
            // includes modifiers, so Shift+Escape does not match.
            if (key == Keys.Escape)
            {
                // Setting DialogResult marks this close as a cancel for any caller that checks the
                // result.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void propertyGrid_VisibleChanged(object sender, System.EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorDataViewer));
            this.buttonOk = new System.Windows.Forms.Button();
            this.propertyGrid = new SentinelPropertyGrid();
            this.SuspendLayout();
            // 
            // SensorDataViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.AcceptButton = this.buttonOk;
            this.Controls.Add(this.propertyGrid);
            this.MaximizeBox = false;
            this.Name = "SensorDataViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(SensorDataViewer_KeyDown);
            this.KeyPreview = true;

            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);

            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.propertyGrid.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.propertyGrid.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.propertyGrid.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.propertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.VisibleChanged += new System.EventHandler(this.propertyGrid_VisibleChanged);

            this.ResumeLayout(false);
        }

        #endregion
    }
}
