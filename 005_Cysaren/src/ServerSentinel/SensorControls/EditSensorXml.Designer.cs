namespace Cysaren.ServerSentinel.SensorControls
{
    partial class EditSensorXml
    {
        private System.ComponentModel.IContainer components = null;
        private Jam.Shell.PathEdit _XmlPathEditControl;
        private Jam.Forms.ExtendedPanel mcPnlCaption;
        private System.Windows.Forms.Label lblXPathExpressionHeader;
        private System.Windows.Forms.Label lblXmlPath;
        private System.Windows.Forms.TableLayoutPanel tlpXPaths;
        private System.Windows.Forms.Label lblXPathNameHeader;
        private Cysaren.ServerSentinel.Components.XpathUserControl XpathUserControl0;
        private Cysaren.ServerSentinel.Components.XpathUserControl XpathUserControl1;
        private Cysaren.ServerSentinel.Components.XpathUserControl XpathUserControl2;
        private Cysaren.ServerSentinel.Components.XpathUserControl XpathUserControl3;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorXml));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this._XmlPathEditControl = new Jam.Shell.PathEdit();
            this.mcPnlCaption = new Jam.Forms.ExtendedPanel();
            this.tlpXPaths = new System.Windows.Forms.TableLayoutPanel();
            this.lblXPathNameHeader = new System.Windows.Forms.Label();
            this.lblXPathExpressionHeader = new System.Windows.Forms.Label();
            this.XpathUserControl0 = new Cysaren.ServerSentinel.Components.XpathUserControl();
            this.XpathUserControl1 = new Cysaren.ServerSentinel.Components.XpathUserControl();
            this.XpathUserControl2 = new Cysaren.ServerSentinel.Components.XpathUserControl();
            this.XpathUserControl3 = new Cysaren.ServerSentinel.Components.XpathUserControl();
            this.lblXmlPath = new System.Windows.Forms.Label();
            this.mcPnlCaption.SuspendLayout();
            this.tlpXPaths.SuspendLayout();
            this.SuspendLayout();
            // 
            // _XmlPathEditControl
            // 
            resources.ApplyResources(this._XmlPathEditControl, "_XmlPathEditControl");
            this._XmlPathEditControl.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_XmlPathEditControl.Button.Anchor")));
            this._XmlPathEditControl.Button.Location = ((System.Drawing.Point)(resources.GetObject("_XmlPathEditControl.Button.Location")));
            this._XmlPathEditControl.Button.Name = "";
            this._XmlPathEditControl.Button.Size = ((System.Drawing.Size)(resources.GetObject("_XmlPathEditControl.Button.Size")));
            this._XmlPathEditControl.Button.TabIndex = ((int)(resources.GetObject("_XmlPathEditControl.Button.TabIndex")));
            this._XmlPathEditControl.Button.Text = resources.GetString("_XmlPathEditControl.Button.Text");
            this._XmlPathEditControl.FolderMode = false;
            this._XmlPathEditControl.Name = "_XmlPathEditControl";
            this._XmlPathEditControl.Path = "";
            this._XmlPathEditControl.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // mcPnlCaption
            // 
            resources.ApplyResources(this.mcPnlCaption, "mcPnlCaption");
            this.mcPnlCaption.BorderColor = System.Drawing.Color.Gray;
            this.mcPnlCaption.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Rounded;
            this.mcPnlCaption.CaptionColorOne = System.Drawing.Color.White;
            this.mcPnlCaption.CaptionColorTwo = System.Drawing.Color.FromArgb(155, 255, 165, 0);
            this.mcPnlCaption.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mcPnlCaption.CaptionSize = 20;
            this.mcPnlCaption.CaptionTextColor = System.Drawing.Color.Black;
            this.mcPnlCaption.Controls.Add(this.tlpXPaths);
            this.mcPnlCaption.Controls.Add(this.lblXmlPath);
            this.mcPnlCaption.Controls.Add(this._XmlPathEditControl);
            this.mcPnlCaption.CornerSquare = 22;
            this.mcPnlCaption.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.mcPnlCaption.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.mcPnlCaption.GraphicPath = graphicsPath1;
            this.mcPnlCaption.Name = "mcPnlCaption";
            this.mcPnlCaption.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.mcPnlCaption.RegionPath = graphicsPath2;
            // 
            // tlpXPaths
            // 
            resources.ApplyResources(this.tlpXPaths, "tlpXPaths");
            this.tlpXPaths.Controls.Add(this.lblXPathNameHeader, 0, 0);
            this.tlpXPaths.Controls.Add(this.lblXPathExpressionHeader, 1, 0);
            this.tlpXPaths.Controls.Add(this.XpathUserControl0, 0, 1);
            this.tlpXPaths.Controls.Add(this.XpathUserControl1, 0, 2);
            this.tlpXPaths.Controls.Add(this.XpathUserControl2, 0, 3);
            this.tlpXPaths.Controls.Add(this.XpathUserControl3, 0, 4);
            this.tlpXPaths.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpXPaths.Name = "tlpXPaths";
            // 
            // lblXPathNameHeader
            // 
            resources.ApplyResources(this.lblXPathNameHeader, "lblXPathNameHeader");
            this.lblXPathNameHeader.Name = "lblXPathNameHeader";
            // 
            // lblXPathExpressionHeader
            // 
            resources.ApplyResources(this.lblXPathExpressionHeader, "lblXPathExpressionHeader");
            this.lblXPathExpressionHeader.Name = "lblXPathExpressionHeader";
            // 
            // XpathUserControl0
            // 
            resources.ApplyResources(this.XpathUserControl0, "XpathUserControl0");
            this.tlpXPaths.SetColumnSpan(this.XpathUserControl0, 2);
            this.XpathUserControl0.Name = "XpathUserControl0";
            this.XpathUserControl0.XPathExpression = "";
            this.XpathUserControl0.XPathName = "";
            this.XpathUserControl0.Leave += new System.EventHandler(this.XPathSensor_Leave);
            // 
            // XpathUserControl1
            // 
            resources.ApplyResources(this.XpathUserControl1, "XpathUserControl1");
            this.tlpXPaths.SetColumnSpan(this.XpathUserControl1, 2);
            this.XpathUserControl1.Name = "XpathUserControl1";
            this.XpathUserControl1.XPathExpression = "";
            this.XpathUserControl1.XPathName = "";
            this.XpathUserControl1.Leave += new System.EventHandler(this.XPathSensor_Leave);
            // 
            // XpathUserControl2
            // 
            resources.ApplyResources(this.XpathUserControl2, "XpathUserControl2");
            this.tlpXPaths.SetColumnSpan(this.XpathUserControl2, 2);
            this.XpathUserControl2.Name = "XpathUserControl2";
            this.XpathUserControl2.XPathExpression = "";
            this.XpathUserControl2.XPathName = "";
            this.XpathUserControl2.Leave += new System.EventHandler(this.XPathSensor_Leave);
            // 
            // XpathUserControl3
            // 
            resources.ApplyResources(this.XpathUserControl3, "XpathUserControl3");
            this.tlpXPaths.SetColumnSpan(this.XpathUserControl3, 2);
            this.XpathUserControl3.Name = "XpathUserControl3";
            this.XpathUserControl3.XPathExpression = "";
            this.XpathUserControl3.XPathName = "";
            this.XpathUserControl3.Leave += new System.EventHandler(this.XPathSensor_Leave);
            // 
            // lblXmlPath
            // 
            resources.ApplyResources(this.lblXmlPath, "lblXmlPath");
            this.lblXmlPath.Name = "lblXmlPath";
            // 
            // EditSensorXml
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mcPnlCaption);
            this.Name = "EditSensorXml";
            this.Controls.SetChildIndex(this.mcPnlCaption, 0);
            this.mcPnlCaption.ResumeLayout(false);
            this.mcPnlCaption.PerformLayout();
            this.tlpXPaths.ResumeLayout(false);
            this.tlpXPaths.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
