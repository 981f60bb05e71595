using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jam.Forms;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.Editors
{
	public class EditSensorDatabase : EditExtendedSensor
	{
		private IContainer components = null;
		private TextBox _connectionString;
		private Label _labelDataTable;
		private Panel _dataPanel;
		private ToolTip _toolTip;
		private Label _labelIsolationLevel;
		private EnumComboBox _isolationLevel;
		private Label _labelSqlStatement;
		private TextBox _sqlStatement;
		private Button _buttonPrompt;
		private ExtendedPanel _myPanel;
		Control[] _controls;

		/// <summary>
		/// Retrieves all UI elements that show an editor's sensor's settings.
		/// </summary>
		public override Control[] SentinelControls
		{
			get
			{
				if ( _controls != null )
				{
					return _controls;
				}
				else
				{
					_controls = new Control[base.SentinelControls.Length + 1];
					Array.Copy( base.SentinelControls, _controls, base.SentinelControls.Length );
					_controls[_controls.Length - 1] = _myPanel;
					return _controls;
				}
			}
		}

		public EditSensorDatabase()
		{
			InitializeComponent();

			_isolationLevel.EnumType = typeof( System.Data.IsolationLevel );
		}


		protected override void OnSensorPropertyChanged( object pSender, PropertyChangedEventArgs pArgs )
		{
			base.OnSensorPropertyChanged( pSender, pArgs );

			var sensor = SentinelObject as Cysaren.ServerSentinel.Sensors.DatabaseSensor;

			if ( sensor == null ) return;

			SuppressUiChangeEvents = true;
			_connectionString.Text = sensor.ConnectionString;
			_sqlStatement.Text = sensor.SqlStatement;
			_isolationLevel.SelectedEnum = sensor.IsolationLevel;
			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI( object pSender )
		{
			base.OnUserChangeThroughUI( pSender );

			var sensor = SentinelObject as Cysaren.ServerSentinel.Sensors.DatabaseSensor;
			if ( SuppressUiChangeEvents || sensor == null ) return;

			if ( pSender == _connectionString )
			{
				sensor.ConnectionString = _connectionString.Text;
				return;
			}

			if ( pSender == _sqlStatement )
			{
				sensor.SqlStatement = _sqlStatement.Text;
				return;
			}

			if ( pSender == _isolationLevel )
			{
				sensor.IsolationLevel = (System.Data.IsolationLevel)_isolationLevel.SelectedEnum;
				return;
			}
		}

		void _oButtonPrompt_Click( object sender, EventArgs e )
		{
			var sensor = SentinelObject as Cysaren.ServerSentinel.Sensors.DatabaseSensor;
			if ( sensor == null ) return;

			try
			{
				_buttonPrompt.Enabled = false;  // Don't bring up the dialog twice when user clicks button fast
				_connectionString.Text = sensor.ConnectionString = Cysaren.Data.OleDatabase.PromptDataSource( sensor.ConnectionString );
			}
			catch ( Exception ex )
			{
				MessageBox.Show( Cysaren.ServerSentinel.Properties.Resources.iyd.FormatString( new object[] { ex.Message } ), Cysaren.ServerSentinel.Properties.Resources.irj, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				_buttonPrompt.Enabled = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager( typeof( EditSensorDatabase ) );
			var graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			var graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			this._myPanel = new ExtendedPanel();
			this._labelDataTable = new System.Windows.Forms.Label();
			this._isolationLevel = new EnumComboBox();
			this._labelIsolationLevel = new System.Windows.Forms.Label();
			this._sqlStatement = new System.Windows.Forms.TextBox();
			this._connectionString = new System.Windows.Forms.TextBox();
			this._dataPanel = new System.Windows.Forms.Panel();
			this._toolTip = new System.Windows.Forms.ToolTip( this.components );
			this._labelSqlStatement = new System.Windows.Forms.Label();
			this._buttonPrompt = new System.Windows.Forms.Button();
			this._myPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _myPanel
			// 
			resources.ApplyResources( this._myPanel, "_myPanel" );
			this._myPanel.CaptionColorOne = System.Drawing.Color.White;
			this._myPanel.CaptionColorTwo = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 200 ) ) ) ), ( (int)( ( (byte)( 213 ) ) ) ), ( (int)( ( (byte)( 247 ) ) ) ) );
			this._myPanel.CaptionFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this._myPanel.CaptionSize = 20;
			this._myPanel.CaptionTextColor = System.Drawing.Color.Black;
			this._myPanel.Controls.Add( this._labelDataTable );
			this._myPanel.Controls.Add( this._buttonPrompt );
			this._myPanel.Controls.Add( this._sqlStatement );
			this._myPanel.Controls.Add( this._connectionString );
			this._myPanel.Controls.Add( this._labelSqlStatement );
			this._myPanel.Controls.Add( this._isolationLevel );
			this._myPanel.Controls.Add( this._labelIsolationLevel );
			this._myPanel.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this._myPanel.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			this._myPanel.BorderColor = System.Drawing.Color.Gray;
			this._myPanel.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Rounded;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this._myPanel.GraphicPath = graphicsPath1;
			this._myPanel.Name = "_myPanel";
			this._myPanel.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this._myPanel.RegionPath = graphicsPath2;
			this._myPanel.CornerSquare = 13;
			// 
			// _labelDataTable
			// 
			resources.ApplyResources( this._labelDataTable, "_labelDataTable" );
			this._labelDataTable.Name = "_labelDataTable";
			// 
			// _isolationLevel
			// 
			resources.ApplyResources( this._isolationLevel, "_isolationLevel" );
			this._isolationLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._isolationLevel.EnumType = null;
			this._isolationLevel.FormattingEnabled = true;
			this._isolationLevel.Name = "_isolationLevel";
			this._isolationLevel.SelectedEnumAsText = null;
			this._toolTip.SetToolTip( this._isolationLevel, resources.GetString( "_isolationLevel.ToolTip" ) );
			this._isolationLevel.SelectedIndexChanged += new EventHandler( OnUserChangeThroughUIControl );
			// 
			// _labelIsolationLevel
			// 
			resources.ApplyResources( this._labelIsolationLevel, "_labelIsolationLevel" );
			this._labelIsolationLevel.Name = "_labelIsolationLevel";
			// 
			// _sqlStatement
			// 
			resources.ApplyResources( this._sqlStatement, "_sqlStatement" );
			this._sqlStatement.AcceptsReturn = true;
			this._sqlStatement.AcceptsTab = true;
			this._sqlStatement.Name = "_sqlStatement";
			this._toolTip.SetToolTip( this._sqlStatement, resources.GetString( "_sqlStatement.ToolTip" ) );
			this._sqlStatement.TextChanged += new EventHandler( OnUserChangeThroughUIControl );
			// 
			// _connectionString
			// 
			resources.ApplyResources( this._connectionString, "_connectionString" );
			this._connectionString.Name = "_connectionString";
			this._toolTip.SetToolTip( this._connectionString, resources.GetString( "_connectionString.ToolTip" ) );
			this._connectionString.TextChanged += new EventHandler( OnUserChangeThroughUIControl );
			// 
			// _dataPanel
			// 
			resources.ApplyResources( this._dataPanel, "_dataPanel" );
			this._dataPanel.Name = "_dataPanel";
			// 
			// _labelSqlStatement
			// 
			resources.ApplyResources( this._labelSqlStatement, "_labelSqlStatement" );
			this._labelSqlStatement.Name = "_labelSqlStatement";
			// 
			// _buttonPrompt
			// 
			resources.ApplyResources( this._buttonPrompt, "_buttonPrompt" );
			this._buttonPrompt.Name = "_buttonPrompt";
			this._toolTip.SetToolTip( this._buttonPrompt, resources.GetString( "_buttonPrompt.ToolTip" ) );
			this._buttonPrompt.UseVisualStyleBackColor = true;
			this._buttonPrompt.Click += new EventHandler( this._oButtonPrompt_Click );
			// 
			// EditSensorDatabase
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._myPanel );
			this.Name = "EditSensorDatabase";
			this.Controls.SetChildIndex( this._myPanel, 0 );
			this._myPanel.ResumeLayout( false );
			this._myPanel.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion
	}
}
