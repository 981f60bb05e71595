/*
 * Supplies the editor for an XAP sensor by adding one collapsible panel to the controls the base
 * editor already provides. The panel holds a message-filter drop-down and a property grid showing
 * the sensor's latest data. Assigning SentinelObject moves the event subscriptions from the old
 * sensor to the new one and fills the drop-down from the listener's filter cache. Listener and
 * data-change events are passed to the UI thread with BeginInvoke before they touch any control.
 * Changes flow both ways: sensor property changes set the combo text while SuppressUiChangeEvents
 * is raised, and user edits of the combo write MessageFilter back to the sensor.
 */
namespace Cysaren.ServerSentinel.SensorControls
	{
	using System ;
	using System.ComponentModel ;
	using System.Drawing ;
	using System.Windows.Forms ;
	using DataModel.Editors ;
	using Jam.Forms ;
	using Sensors ;

	/// <summary>
	/// Default user control to allow user to interact with <see cref="Jam.ServerSentinel.Sensors.XapSensor"/>. </summary>
	/// <seealso cref="EditExtendedSensor"/>
	/// <seealso cref="ConfigurePanelHandler"/>
	public class EditSensorXap : EditExtendedSensor
		{
		#region Construction
		/// <overloads>
		/// Default constructor </overloads>
		/// <summary>
		/// Default constructor </summary>
		public EditSensorXap ()
			{
			// The panel, grid and combo exist only after this call, so the SentinelControls and
			// SentinelObject members that use them depend on it having run.
			InitializeComponent () ;
			}
		#endregion
		#region Properties
		/// <summary>
		/// Overridden. Returns the control for the current <see cref="ICHandler"/>. </summary>
		public override Control [] SentinelControls
			{
			get
				{
				// The array is built once and cached in sentinelControls, so later calls return
				// the same instance and see no later change in what the base returns.
				if ( sentinelControls == null )
					{
					// The array gets one slot more than the base set, for example 3 base controls
					// give a 4-element array with the XAP panel at index 3.
					sentinelControls = new Control [ base.SentinelControls.Length + 1 ] ;
					Array.Copy ( base.SentinelControls, sentinelControls, base.SentinelControls.Length ) ;
					sentinelControls [ sentinelControls.Length - 1 ] = extendedPanelXapOptions ;
					}
				return sentinelControls ;
				}
			}
		/// <summary>
		/// Overridden. Gets or Sets the <see cref="Jam.ServerSentinel.Sensors.Sensor"/>. </summary>
		public override Cysaren.ServerSentinel.Sensors.Sensor SentinelObject
			{
			get { return ( base.SentinelObject ) ; }
			set
				{
				// Detaches from the previous XAP sensor before replacing it; without this the old
				// sensor and its listener would keep calling into this editor.
				Cysaren.ServerSentinel.Sensors.XapSensor o = base.SentinelObject as Cysaren.ServerSentinel.Sensors.XapSensor ;
				if ( o != null )
					{
					o.PropertySensorDataChanged -= OnSensorDataChanged ;
					o.XapListener.FilterCacheChanged -= XapListenerFilterCacheChanged ;
					}
				// Only after the base has stored the new value can it be read back and cast to see
				// whether the new object is an XAP sensor.
				base.SentinelObject = value ;
				o = base.SentinelObject as Cysaren.ServerSentinel.Sensors.XapSensor ;
				if ( o != null )
					{
					o.PropertySensorDataChanged += OnSensorDataChanged ;
					// Fills the drop-down at once from the new sensor's current cache; later cache
					// changes refill it through XapListenerFilterCacheChanged.
					UpdatedThreadMessageFilter () ;
					o.XapListener.FilterCacheChanged += XapListenerFilterCacheChanged ;
					}
				}
			}
		/// <summary>
		/// Should the "Management path" panel be shown or not </summary>
		[DefaultValue(true)]
		 public bool ShowManagementPath
            {
            get	{	return ( showManagementPath ) ;	}
			set
				{
				// Acting only on a real change keeps a second hide from overwriting the saved
				// height with the collapsed 142.
				if (showManagementPath != value )
					{
					showManagementPath = value ;
					// update size
					if ( showManagementPath )
						extendedPanelXapOptions.Size = new Size ( extendedPanelXapOptions.Width, expandedHeight ) ;
					else
						{
						// Saves the current height so showing the path again can restore it; for
						// example a 300-pixel panel is hidden at 142 and comes back at 300.
						expandedHeight =	extendedPanelXapOptions.Height ;
						extendedPanelXapOptions.Size = new Size ( extendedPanelXapOptions.Width, 142 ) ;
						}
					}
				}
            }
		#endregion

		#region Fields
			/// <summary>
			/// Panel height saved when the management path was last hidden; it stays -1 until the
			/// first hide, and a show can only follow a hide because the flag starts true.
			/// </summary>
			int expandedHeight = -1 ;
			bool showManagementPath = true ;
		#endregion
		#region Implementation
		/// <summary>
		/// Rebuilds the drop-down from the listener's filter cache, keeping only entries that start
		/// with the given prefix in any letter case.
		/// </summary>
		private void UpdatedThreadMessageFilter ()
			{
			// Items.Clear drops the selection, so the selected item is kept here and assigned back
			// once the list is refilled.
			object oSelected = jamComboBoxMessageFilter.SelectedItem ;
			jamComboBoxMessageFilter.SuspendLayout () ;
			jamComboBoxMessageFilter.Items.Clear () ;
			// If the current object is not an XAP sensor, the list is simply left empty.
			Cysaren.ServerSentinel.Sensors.XapSensor o = SentinelObject as Cysaren.ServerSentinel.Sensors.XapSensor ;
			if ( o != null )
				{
				foreach ( string oo in o.XapListener.FilterCache )
					if ( oo.StartsWith ( "Almico.SpeedFan", StringComparison.OrdinalIgnoreCase ) )		// only keep SpeedFan entries
						jamComboBoxMessageFilter.Items.Add ( oo ) ;
				}
			jamComboBoxMessageFilter.ResumeLayout () ;
			jamComboBoxMessageFilter.SelectedItem = oSelected ;
			}

		/// <summary>
		/// Overridden. Performs specific UI data update for those changed sensor properties. </summary>
		protected override void OnSensorPropertyChanged ( object pSender, PropertyChangedEventArgs pArgs )
			{
			// The base runs first so its own controls are updated before the XAP-specific combo.
			base.OnSensorPropertyChanged ( pSender, pArgs ) ;
			Cysaren.ServerSentinel.Sensors.XapSensor o = SentinelObject as Cysaren.ServerSentinel.Sensors.XapSensor ;
			if ( o == null )
				return ;
			// While the flag is set, OnUserChangeThroughUI returns early, so text copied from the
			// sensor is not written back to it.
			SuppressUiChangeEvents = true ;
			jamComboBoxMessageFilter.Text = o.MessageFilter ;
			SuppressUiChangeEvents = false ;
			}

		/// <summary>
		/// Overridden. Performs specific UI data update. </summary>
		protected override void OnUserChangeThroughUI ( object pSender )
			{
			base.OnUserChangeThroughUI ( pSender ) ;
			Cysaren.ServerSentinel.Sensors.XapSensor o = SentinelObject as Cysaren.ServerSentinel.Sensors.XapSensor ;
			// Nothing is written when the object is not an XAP sensor or when the change comes
			// from OnSensorPropertyChanged.
			if ( o == null || SuppressUiChangeEvents )
				return ;
			if ( pSender == jamComboBoxMessageFilter )
				{
				o.MessageFilter = jamComboBoxMessageFilter.Text ;
				// Clearing the grid drops data gathered under the old filter; OnSensorDataChanged
				// fills it again when new data arrives.
				propertyGridSensorData1.SelectedObject = null ;
				}
			}
		/// <summary>
		/// Handles a change in the listener's filter cache by scheduling UpdatedThreadMessageFilter
		/// on the combo's UI thread.
		/// </summary>
		private void XapListenerFilterCacheChanged ( object pSender, EventArgs pArgs )
			{
			string o = pSender as string ;
			// Acts only when the sender is a string and the combo already has a window handle,
			// since BeginInvoke needs a handle to post to.
			if ( o != null && jamComboBoxMessageFilter.IsHandleCreated )
				jamComboBoxMessageFilter.BeginInvoke ( new MethodInvoker ( UpdatedThreadMessageFilter ) ) ;
			}
		private void OnSensorDataChanged ( object pSender, EventArgs pArgs )
			{
			// Marshals through the panel's parent, and is skipped while the panel has no parent or
			// that parent has no handle yet.
			if ( extendedPanelXapOptions.Parent != null )
				if ( extendedPanelXapOptions.Parent.IsHandleCreated )
					extendedPanelXapOptions.Parent.BeginInvoke ( new EventHandler ( Control_BeginInvoke ) ) ;
			}
		private void Control_BeginInvoke  ( object pSender, EventArgs pArgs )
			{
			// Assigning SelectedObject again makes the grid read the sensor's current data.
			propertyGridSensorData1.SelectedObject = SentinelObject.SensorData ;	// refresh required
			}
		/// <summary>
		/// Releases the resources used by the Form. </summary>
		/// <param name="disposing"> True if managed resources should be disposed</param>
		protected override void Dispose ( bool disposing )
			{
			// components owns the tooltip, so disposing it releases the tooltip as well.
			if ( disposing && components != null )
				components.Dispose () ;
			base.Dispose ( disposing ) ;
			}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
			{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( Cysaren.ServerSentinel.SensorControls.EditSensorXap ) ) ;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath () ;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath () ;
			this.components = new System.ComponentModel.Container () ;
			this.extendedPanelXapOptions = new Jam.Forms.ExtendedPanel () ;
			this.labelSource = new System.Windows.Forms.Label () ;
			this.propertyGridSensorData1 = new System.Windows.Forms.PropertyGrid () ;
			this.labelRecentValues = new System.Windows.Forms.Label () ;
			this.jamComboBoxMessageFilter = new Jam.Forms.JamComboBox () ;
			this.toolTip1 = new System.Windows.Forms.ToolTip ( this.components ) ;
			this.extendedPanelXapOptions.SuspendLayout () ;
			this.SuspendLayout () ;
			// 
			// extendedPanelXapOptions
			// 
			resources.ApplyResources ( this.extendedPanelXapOptions, "extendedPanelXapOptions" ) ;
			this.extendedPanelXapOptions.CaptionTextColor = System.Drawing.Color.Black ;
			this.extendedPanelXapOptions.Controls.Add ( this.labelSource ) ;
			this.extendedPanelXapOptions.Controls.Add ( this.propertyGridSensorData1 ) ;
			this.extendedPanelXapOptions.Controls.Add ( this.labelRecentValues ) ;
			this.extendedPanelXapOptions.Controls.Add ( this.jamComboBoxMessageFilter ) ;
			this.extendedPanelXapOptions.BorderColor = System.Drawing.Color.Gray ;
			this.extendedPanelXapOptions.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Round ;
			this.extendedPanelXapOptions.CornerSquare = 13 ;
			this.extendedPanelXapOptions.PufferPaintBorderColor = System.Drawing.Color.Gray ;
			this.extendedPanelXapOptions.CaptionColorOne = System.Drawing.Color.White ;
			this.extendedPanelXapOptions.CaptionColorTwo = System.Drawing.Color.FromArgb ( ( ( int ) ( ( byte ) ( 200 ) ) ), ( ( int ) ( ( byte ) ( 213 ) ) ), ( ( int ) ( ( byte ) ( 247 ) ) ) ) ;
			this.extendedPanelXapOptions.CaptionFont = new System.Drawing.Font ( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) ) ;
			this.extendedPanelXapOptions.CaptionSize = 20 ;
			this.extendedPanelXapOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray ;
			this.extendedPanelXapOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange ;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate ;
			this.extendedPanelXapOptions.GraphicPath = graphicsPath2 ;
			this.extendedPanelXapOptions.Name = "extendedPanelXapOptions" ;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate ;
			this.extendedPanelXapOptions.RegionPath = graphicsPath1 ;
			// 
			// labelSource
			// 
			resources.ApplyResources ( this.labelSource, "labelSource" ) ;
			this.labelSource.Name = "labelSource" ;
			// 
			// propertyGridSensorData1
			// 
			resources.ApplyResources ( this.propertyGridSensorData1, "propertyGridSensorData1" ) ;
			this.toolTip1.SetToolTip ( this.propertyGridSensorData1, resources.GetString ( "propertyGridSensorData1.ToolTip" ) ) ;
			this.propertyGridSensorData1.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption ;
			this.propertyGridSensorData1.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark ;
			this.propertyGridSensorData1.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption ;
			this.propertyGridSensorData1.Name = "propertyGridSensorData1" ;
			this.propertyGridSensorData1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical ;
			this.propertyGridSensorData1.ToolbarVisible = false ;
			// 
			// labelRecentValues
			// 
			resources.ApplyResources ( this.labelRecentValues, "labelRecentValues" ) ;
			this.labelRecentValues.Name = "labelRecentValues" ;
			// 
			// jamComboBoxMessageFilter
			// 
			resources.ApplyResources ( this.jamComboBoxMessageFilter, "jamComboBoxMessageFilter" ) ;
			this.toolTip1.SetToolTip ( this.jamComboBoxMessageFilter, resources.GetString ( "jamComboBoxMessageFilter.ToolTip" ) ) ;
			// With DropDownList the user can only pick entries that UpdatedThreadMessageFilter
			// placed in the list.
			this.jamComboBoxMessageFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
			this.jamComboBoxMessageFilter.FormattingEnabled = true ;
			this.jamComboBoxMessageFilter.Name = "jamComboBoxMessageFilter" ;
			// TextChanged fires for user picks and for programmatic Text assignments alike, which
			// is why OnSensorPropertyChanged raises SuppressUiChangeEvents around its assignment.
			this.jamComboBoxMessageFilter.TextChanged += new System.EventHandler ( this.OnUserChangeThroughUIControl ) ;
			// 
			// EditSensorXap
			// 
			resources.ApplyResources ( this, "$this" ) ;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font ;
			this.Controls.Add ( this.extendedPanelXapOptions ) ;
			this.Name = "EditSensorXap" ;
			// Index 0 puts the XAP panel at the front of the z-order among the controls on this
			// editor.
			this.Controls.SetChildIndex ( this.extendedPanelXapOptions, 0 ) ;
			this.extendedPanelXapOptions.ResumeLayout ( false ) ;
			this.extendedPanelXapOptions.PerformLayout () ;
			this.ResumeLayout ( false ) ;

			}
		#endregion

		// Required designer variable.
		private System.ComponentModel.IContainer components ;
		/// <summary>
		/// Cache for the SentinelControls getter, built on first access.
		/// </summary>
		private Control[] sentinelControls;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label labelSource;
		private Jam.Forms.ExtendedPanel extendedPanelXapOptions;
		private PropertyGrid propertyGridSensorData1;
		private System.Windows.Forms.Label labelRecentValues;
		private Jam.Forms.JamComboBox jamComboBoxMessageFilter;
		}
	}
