/*
 * A Windows Forms editor for a WMI disk sensor that adds a disk-name combo box and a drive-type
 * enum combo box, in their own panel, to the inherited WMI sensor editor. Sensor property changes
 * are pushed into these combo boxes while the SuppressUiChangeEvents flag is set, and user edits
 * in them are written back to the sensor. Opening the disk-name list queries the sensor's host
 * over WMI and fills the list from the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Cysaren.DataModel;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.SensorControls {

   [Obsolete( "Because target sensor is marked obsolete." )]
   public class EditSensorWmiDisk : EditSensorWmi {

      private Control[] mSentinelControls;
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label labelDiskname;
      private System.Windows.Forms.Label labelDrivetype;
      private Jam.Forms.ExtendedPanel extendedPanelWmiDiskOptions;
      private Jam.Forms.EnumComboBox enumComboBoxDriveType;
      private System.Windows.Forms.ToolTip toolTipChannel;
      private System.Windows.Forms.ComboBox comboBoxDiskName;

      public EditSensorWmiDisk( ) {
         InitializeComponent( );
         // Hides the management path and disables both query text boxes, so this editor does not
         // expose the raw WMI query.
         ShowManagementPath = TextBoxManagementPath.Enabled = TextBoxObjectQuery.Enabled = false;
         // Set after InitializeComponent, because the designer code assigns EnumType = null.
         enumComboBoxDriveType.EnumType = typeof( DriveType );
      }

      /// <summary>
      /// Built once and cached, so later changes to the base list are not picked up. For example, 3
      /// base controls give an array of 4, with the disk options panel at index 3.
      /// </summary>
      public override Control[] SentinelControls {
         get {
            if( mSentinelControls == null ) {
               mSentinelControls = new Control[base.SentinelControls.Length + 1];
               Array.Copy( base.SentinelControls, mSentinelControls, base.SentinelControls.Length );
               mSentinelControls[mSentinelControls.Length - 1] = extendedPanelWmiDiskOptions;
            }
            return ( mSentinelControls );
         }
      }

      protected override void OnSensorPropertyChanged( object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs ) {
         base.OnSensorPropertyChanged( pSender, pArgs );
         WmiDiskSensor lDiskSensor = SentinelObject as WmiDiskSensor;
         if( lDiskSensor == null )
            return;

         // Stops these control updates from raising change events that would write the same values
         // back to the sensor through OnUserChangeThroughUI; the finally block clears the flag
         // even if a setter throws.
         SuppressUiChangeEvents = true;
         try {
            switch( pArgs.PropertyName ) {
               case "DiskType":
                  enumComboBoxDriveType.SelectedEnum = lDiskSensor.DiskType;
                  break;
               case "DiskName":
                  comboBoxDiskName.Text = lDiskSensor.DiskName;
                  break;
            }
         } finally {
            SuppressUiChangeEvents = false;
         }
      }

      /// <summary>
      /// Handles only this class's two combo boxes and passes every other sender to the base
      /// editor.
      /// </summary>
      protected override void OnUserChangeThroughUI( object pSender ) {
         WmiDiskSensor lDiskSensor = SentinelObject as WmiDiskSensor;
         if( SuppressUiChangeEvents || lDiskSensor == null )
            return;

         if( pSender == comboBoxDiskName ) {
            lDiskSensor.DiskName = comboBoxDiskName.Text;
            return;
         }
         if( pSender == enumComboBoxDriveType ) {
            lDiskSensor.DiskType = (DriveType)enumComboBoxDriveType.SelectedEnum;
            return;
         }
         base.OnUserChangeThroughUI( pSender );
      }

      /// <summary>
      /// Rebuilds the item list each time it drops down, using a WmiSession opened with the
      /// sensor's UncHost and Credential. Any failure shows an error dialog naming the host, and
      /// the wait cursor is reset in every case.
      /// </summary>
      private void OnDropDownComboBoxDiskName( object sender, EventArgs e ) {
         WmiDiskSensor lSensor = SentinelObject as WmiDiskSensor;
         ApplicationStatus.Instance.CursorSet( Cursors.WaitCursor );
         try {
            comboBoxDiskName.Items.Clear( );
            Cysaren.ServerSentinel.Management.WmiSession lSession = new Cysaren.ServerSentinel.Management.WmiSession( lSensor.UncHost, lSensor.Credential );
            var lDisks = lSession.Query<Cysaren.ServerSentinel.Management.CIMV2.Win32_LogicalDisk>( )
                  .Select( x => x.Name )
                  .Where( x => x.DriveType == System.IO.DriveType.Fixed )
                  .ToList( );
            var lAnotherList = lDisks.Select( x => x.Name ).ToArray( );
            comboBoxDiskName.Items.AddRange( lAnotherList );
         } catch( Exception lException ) {
            MessageBox.Show( String.Format( System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.EditSensorWmiDisk_OnDropDownComboBoxDiskName_Unable, lSensor.UncHost, lException.Message ), Properties.Resources.EditSensorWmiDisk_OnDropDownComboBoxDiskName_Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
         } finally {
            ApplicationStatus.Instance.CursorReset( );
         }
      }

      private void OnUserChangeThroughUIControl( object sender, EventArgs e ) {
         OnUserChangeThroughUI( sender );
      }

      /// <summary>
      /// Pressing Return commits typed text without leaving the control.
      /// </summary>
      private void OnKeyUpControl( object sender, KeyEventArgs e ) {
         if( e.KeyCode == Keys.Return ) {
            OnUserChangeThroughUIControl( sender, e );
         }
      }

      protected override void Dispose( bool disposing ) {
         if( disposing && ( components != null ) ) {
            components.Dispose( );
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// The disk-name combo box commits its text on selection change, Return, leaving the control
      /// and drag leave. Setting child index 0 brings the options panel to the front.
      /// </summary>
      private void InitializeComponent( ) {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( EditSensorWmiDisk ) );
         this.components = new System.ComponentModel.Container( );
         this.enumComboBoxDriveType = new Jam.Forms.EnumComboBox( );
         this.comboBoxDiskName = new System.Windows.Forms.ComboBox( );
         this.toolTipChannel = new System.Windows.Forms.ToolTip( this.components );
         this.labelDiskname = new System.Windows.Forms.Label( );
         this.labelDrivetype = new System.Windows.Forms.Label( );
         this.extendedPanelWmiDiskOptions = new Jam.Forms.ExtendedPanel( );
         this.extendedPanelWmiDiskOptions.SuspendLayout( );
         this.SuspendLayout( );
         // 
         // enumComboBoxDriveType
         // 
         this.enumComboBoxDriveType.FormattingEnabled = true;
         resources.ApplyResources( this.enumComboBoxDriveType, "enumComboBoxDriveType" );
         this.enumComboBoxDriveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.enumComboBoxDriveType.EnumType = null;
         this.enumComboBoxDriveType.Name = "enumComboBoxDriveType";
         this.enumComboBoxDriveType.SelectedEnumAsText = null;
         this.enumComboBoxDriveType.TabStop = false;
         this.enumComboBoxDriveType.SelectedIndexChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
         // 
         // comboBoxDiskName
         // 
         resources.ApplyResources( this.comboBoxDiskName, "comboBoxDiskName" );
         this.comboBoxDiskName.FormattingEnabled = true;
         this.comboBoxDiskName.Name = "comboBoxDiskName";
         this.toolTipChannel.SetToolTip( this.comboBoxDiskName, resources.GetString( "comboBoxDiskName.ToolTip" ) );
         this.comboBoxDiskName.SelectedIndexChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
         this.comboBoxDiskName.DragLeave += new System.EventHandler( this.OnUserChangeThroughUIControl );
         this.comboBoxDiskName.KeyUp += new System.Windows.Forms.KeyEventHandler( this.OnKeyUpControl );
         this.comboBoxDiskName.DropDown += new System.EventHandler( this.OnDropDownComboBoxDiskName );
         this.comboBoxDiskName.Leave += new System.EventHandler( this.OnUserChangeThroughUIControl );
         // 
         // labelDiskname
         // 
         this.labelDiskname.Name = "labelDiskname";
         resources.ApplyResources( this.labelDiskname, "labelDiskname" );
         // 
         // labelDrivetype
         // 
         this.labelDrivetype.Name = "labelDrivetype";
         resources.ApplyResources( this.labelDrivetype, "labelDrivetype" );
         // 
         // extendedPanelWmiDiskOptions
         // 
         this.extendedPanelWmiDiskOptions.BorderColor = System.Drawing.Color.Gray;
         resources.ApplyResources( this.extendedPanelWmiDiskOptions, "extendedPanelWmiDiskOptions" );
         this.extendedPanelWmiDiskOptions.BufferPaintCornerStyle = Jam.Forms.CornerStyle.All;
         this.extendedPanelWmiDiskOptions.CaptionColorOne = System.Drawing.Color.White;
         this.extendedPanelWmiDiskOptions.CaptionColorTwo = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 200 ) ) ) ), ( (int)( ( (byte)( 213 ) ) ) ), ( (int)( ( (byte)( 247 ) ) ) ) );
         this.extendedPanelWmiDiskOptions.CaptionFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
         this.extendedPanelWmiDiskOptions.CaptionSize = 20;
         this.extendedPanelWmiDiskOptions.CaptionTextColor = System.Drawing.Color.Black;
         this.extendedPanelWmiDiskOptions.Controls.Add( this.labelDiskname );
         this.extendedPanelWmiDiskOptions.Controls.Add( this.enumComboBoxDriveType );
         this.extendedPanelWmiDiskOptions.Controls.Add( this.labelDrivetype );
         this.extendedPanelWmiDiskOptions.Controls.Add( this.comboBoxDiskName );
         this.extendedPanelWmiDiskOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
         this.extendedPanelWmiDiskOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;

         System.Drawing.Drawing2D.GraphicsPath lPath = new System.Drawing.Drawing2D.GraphicsPath( );
         lPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelWmiDiskOptions.GraphicPath = lPath;

         this.extendedPanelWmiDiskOptions.CornerSquare = 13;
         System.Drawing.Drawing2D.GraphicsPath lPath2 = new System.Drawing.Drawing2D.GraphicsPath();
         lPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelWmiDiskOptions.RegionPath = lPath2;

         this.extendedPanelWmiDiskOptions.Name = "extendedPanelWmiDiskOptions";
         this.extendedPanelWmiDiskOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
         // 
         // EditSensorWmiDisk
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add( this.extendedPanelWmiDiskOptions );
         this.Name = "EditSensorWmiDisk";
         resources.ApplyResources( this, "$this" );
         this.Controls.SetChildIndex( this.extendedPanelWmiDiskOptions, 0 );
         this.extendedPanelWmiDiskOptions.ResumeLayout( false );
         this.extendedPanelWmiDiskOptions.PerformLayout( );
         this.ResumeLayout( false );

      }
   }
}
