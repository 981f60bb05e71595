/*
 * Edits a file system sensor through one panel of controls and keeps the sensor and the controls
 * in step in both directions. OnSensorPropertyChanged copies sensor values into the controls with
 * SuppressUiChangeEvents set, so handlers that test that flag do not write the values back.
 * OnUserChangeThroughUI, OnNotifyFilterItemCheck and OnItemTypeChanged write user edits into the
 * sensor. The trigger settings decide, through UpdateNotifyFilterControls, whether the item type
 * radio group is enabled and whether the notify filter list is usable or greyed out. The static
 * settingNotifyFilters flag tells OnNotifyFilterItemCheck whether a check change comes from code
 * or from the user.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Text.PatternMatching;
using Jam.Shell;

namespace Cysaren.ServerSentinel.SensorControls
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	public class EditFileSystemSensor : EditExtendedSensor
	{
		/// <summary>
		/// Static, so one flag is shared by every instance of this editor; it is true while code,
		/// not the user, changes notify filter check states.
		/// </summary>
		private static bool settingNotifyFilters;
		private Control[ ] sentinelControls;
		private IContainer components = null;

		public override Control[ ] SentinelControls
		{
			get
			{
				// Built once on first access and then cached, so later changes to
				// base.SentinelControls are not picked up. Example: three base controls give an
				// array of four, with fileSystemPanel last.
				if ( sentinelControls == null )
				{
					sentinelControls = new Control[ base.SentinelControls.Length + 1 ];
					Array.Copy( base.SentinelControls, sentinelControls, base.SentinelControls.Length );
					sentinelControls[ sentinelControls.Length - 1 ] = fileSystemPanel;
				}

				return sentinelControls;
			}
		}

		private TextBox includePatternTextBox;
		private PathEdit pathEdit;
		private Jam.Forms.ExtendedPanel fileSystemPanel;
		private Label pathLabel;
		private Label includePatternLabel;
		private Components.SelectionLessCheckListBox notifyFilterCheckListBox;
		private CheckBox triggerOnChangeCheckBox;
		private CheckBox triggerOnRenameCheckBox;
		private CheckBox triggerOnDeleteCheckBox;
		private CheckBox triggerOnCreateCheckBox;
		private Label triggerLabel;
		private Label notifyFilterLabel;
		private Button showDataButton;
		private TextBox excludePatternTextBox;
		private Label excludePatternLabel;
		private ErrorProvider errorProvider;
		private RadioButton filesRadioButton;
		private RadioButton directoriesRadioButton;
		private RadioButton filesAndDirectoriesRadioButton;
		private Jam.Forms.RadioButtonGroup itemTypeRadioButtonGroup;
		private Jam.Forms.BevelLine bevelLine;
		private CheckBox includeSubdirectoriesCheckBox;

		protected override void OnSensorPropertyChanged( object pSender, PropertyChangedEventArgs pArgs )
		{
			base.OnSensorPropertyChanged( pSender, pArgs );

			FileSystemSensor sensor = base.SentinelObject as FileSystemSensor;
			if ( sensor == null ) return;

			// Set before any control is written, so the Text and Checked assignments below do not
			// come back through OnUserChangeThroughUI and write into the sensor.
			base.SuppressUiChangeEvents = true;

			pathEdit.TextBox.Text = sensor.Path;
			// The boxes are emptied only for a newly shown sensor, so text being typed in them stays.
			if ( "LifetimeOperation".Equals( pArgs.PropertyName ) )
			{
				includePatternTextBox.Text = string.Empty;
				excludePatternTextBox.Text = string.Empty;
			}
			if ( sensor.FilterPatterns.Any( ) )
			{
				// Only the last include and the last exclude pattern reach the boxes. When no
				// pattern of a type exists, its box is left empty.
				foreach ( PatternBase pattern in sensor.FilterPatterns )
				{
					if ( pattern.Type == PatternType.Include )
					{
						includePatternTextBox.Text = pattern.Pattern;
					}

					if ( pattern.Type == PatternType.Exclude )
					{
						excludePatternTextBox.Text = pattern.Pattern;
					}
				}
			}

			triggerOnCreateCheckBox.Checked = sensor.TriggerOnCreate;
			triggerOnDeleteCheckBox.Checked = sensor.TriggerOnDelete;
			triggerOnRenameCheckBox.Checked = sensor.TriggerOnRename;
			triggerOnChangeCheckBox.Checked = sensor.TriggerOnChange;
			includeSubdirectoriesCheckBox.Checked = sensor.IncludeSubdirectories;

			// UpdateNotifyFilterControls returns at once while events are suppressed, so
			// suppression is lifted just around this call.
			if ( pArgs.PropertyName.Equals( "TriggerOnChange" ) )
			{
				SuppressUiChangeEvents = false;
				UpdateNotifyFilterControls( );
				SuppressUiChangeEvents = true;
			}

			// Items whose flag is set are checked, but none are unchecked here, so an item stays
			// checked after its flag is cleared.
			for ( int index = 0; index < notifyFilterCheckListBox.Items.Count; index++ )
			{
				if ( sensor.NotifyFilters.HasFlag( ( notifyFilterCheckListBox.Items[ index ] as NotifyFilterItem ).Filter ) )
				{
					notifyFilterCheckListBox.SetItemChecked( index, true );
				}
			}

			settingNotifyFilters = true;
			// Both FileName and DirectoryName set selects the combined button; with neither set,
			// no radio button is touched.
			if ( sensor.NotifyFilters.HasFlag( NotifyFilters.FileName ) && sensor.NotifyFilters.HasFlag( NotifyFilters.DirectoryName ) )
			{
				filesAndDirectoriesRadioButton.Checked = true;
			}
			else if ( sensor.NotifyFilters.HasFlag( NotifyFilters.FileName ) )
			{
				filesRadioButton.Checked = true;
			}
			else if ( sensor.NotifyFilters.HasFlag( NotifyFilters.DirectoryName ) )
			{
				directoriesRadioButton.Checked = true;
			}

			settingNotifyFilters = false;
			base.SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUIControl( object pSender, EventArgs pArgs )
		{
			OnUserChangeThroughUI( pSender );
		}

		protected override void OnUserChangeThroughUI( object pSender )
		{
			FileSystemSensor sensor = base.SentinelObject as FileSystemSensor;
			if ( this.SuppressUiChangeEvents || sensor == null ) return;

			if ( pSender == pathEdit )
			{
				sensor.Path = pathEdit.TextBox.Text;
			}
			else if ( pSender == includePatternTextBox || pSender == excludePatternTextBox )
			{
				// Both boxes are turned back into patterns on every edit of either box. An invalid
				// pattern is left out of the sensor and flagged on its box.
				sensor.ClearRegexFilter( );
				errorProvider.SetError( includePatternTextBox, null );
				if ( includePatternTextBox.Text.IsNotNullOrEmpty( ) )
				{
					if ( RegexPattern.IsValid( includePatternTextBox.Text ) )
					{
						sensor.FilterPatterns.Add( new RegexPattern { Pattern = includePatternTextBox.Text, Type = PatternType.Include } );
					}
					else
					{
						errorProvider.SetError( includePatternTextBox, Resources.iwe );
					}
				}

				errorProvider.SetError( excludePatternTextBox, null );
				if ( excludePatternTextBox.Text.IsNotNullOrEmpty( ) )
				{
					if ( RegexPattern.IsValid( excludePatternTextBox.Text ) )
					{
						sensor.FilterPatterns.Add( new RegexPattern { Pattern = excludePatternTextBox.Text, Type = PatternType.Exclude } );
					}
					else
					{
						errorProvider.SetError( excludePatternTextBox, Resources.iwe );
					}
				}
			}
			else if ( pSender == triggerOnCreateCheckBox )
			{
				sensor.TriggerOnCreate = triggerOnCreateCheckBox.Checked;
			}
			else if ( pSender == triggerOnDeleteCheckBox )
			{
				sensor.TriggerOnDelete = triggerOnDeleteCheckBox.Checked;
			}
			else if ( pSender == triggerOnRenameCheckBox )
			{
				sensor.TriggerOnRename = triggerOnRenameCheckBox.Checked;
			}
			else if ( pSender == triggerOnChangeCheckBox )
			{
				sensor.TriggerOnChange = triggerOnChangeCheckBox.Checked;
				UpdateNotifyFilterControls( );
			}else if ( pSender == includeSubdirectoriesCheckBox ) 
			{
				sensor.IncludeSubdirectories = includeSubdirectoriesCheckBox.Checked;
			}

			// Create, delete and rename decide whether the item type group is enabled, so they
			// refresh the filter controls; the change trigger already did so above.
			if ( pSender == triggerOnCreateCheckBox || pSender == triggerOnDeleteCheckBox || pSender == triggerOnRenameCheckBox )
			{
				UpdateNotifyFilterControls( );
			}

			// Runs after every sender, including one that matched no branch.
			CheckSettingsValid( false );
		}

		private void UpdateNotifyFilterControls( )
		{
			FileSystemSensor sensor = base.SentinelObject as FileSystemSensor;
			settingNotifyFilters = true;
			if ( SuppressUiChangeEvents || sensor == null ) return;

			// With create, delete and rename all off, the current radio selection is written to
			// the filters once more and the group is greyed out.
			if ( ! ( sensor.TriggerOnCreate || sensor.TriggerOnDelete || sensor.TriggerOnRename ) )
			{
				OnItemTypeChanged( null, null );
				itemTypeRadioButtonGroup.Enabled = false;
			}
			else if ( !itemTypeRadioButtonGroup.Enabled )
			{
				itemTypeRadioButtonGroup.Enabled = true;
				// Unchecking first makes the following assignment a real change even when this
				// button was already selected.
				filesAndDirectoriesRadioButton.Checked = false;
				filesAndDirectoriesRadioButton.Checked = true;	
			}

			if ( sensor.TriggerOnChange )
			{
				// An indeterminate item 0 marks a list greyed by an earlier pass. Only then are
				// defaults applied: items 1 and 2 checked, 0, 3, 4 and 5 unchecked. The list must
				// hold at least six items.
				if ( notifyFilterCheckListBox.GetItemCheckState( 0 ) == CheckState.Indeterminate )
				{
					notifyFilterCheckListBox.SetItemCheckState( 0, CheckState.Unchecked );
					notifyFilterCheckListBox.SetItemCheckState( 1, CheckState.Checked );
					notifyFilterCheckListBox.SetItemCheckState( 2, CheckState.Checked );
					notifyFilterCheckListBox.SetItemCheckState( 3, CheckState.Unchecked );
					notifyFilterCheckListBox.SetItemCheckState( 4, CheckState.Unchecked );
					notifyFilterCheckListBox.SetItemCheckState( 5, CheckState.Unchecked );
				}
			}
			else
			{
				// Each call raises ItemCheck with settingNotifyFilters true. Because Indeterminate
				// is not Checked, OnNotifyFilterItemCheck removes that item's flag from the
				// sensor.
				notifyFilterCheckListBox.SetItemCheckState( 0, CheckState.Indeterminate );
				notifyFilterCheckListBox.SetItemCheckState( 1, CheckState.Indeterminate );
				notifyFilterCheckListBox.SetItemCheckState( 2, CheckState.Indeterminate );
				notifyFilterCheckListBox.SetItemCheckState( 3, CheckState.Indeterminate );
				notifyFilterCheckListBox.SetItemCheckState( 4, CheckState.Indeterminate );
				notifyFilterCheckListBox.SetItemCheckState( 5, CheckState.Indeterminate );
			}

			settingNotifyFilters = false;
		}

		private void OnNotifyFilterItemCheck( object pSender, ItemCheckEventArgs pArgs )
		{
			// A user click on a greyed item is undone by keeping its new value indeterminate.
			if ( ! settingNotifyFilters && pArgs.CurrentValue == CheckState.Indeterminate )
			{
				pArgs.NewValue = CheckState.Indeterminate;
				return;
			}

			if ( SuppressUiChangeEvents || ! ( SentinelObject is FileSystemSensor ) ) return;

			FileSystemSensor sensor = SentinelObject as FileSystemSensor;
			// Only edits made by the user call LifetimeDestruct before the filter changes.
			if ( ! settingNotifyFilters ) sensor.LifetimeDestruct( );
			// ItemCheck fires before the check state changes, so NewValue holds the state the item
			// is about to get.
			if ( pArgs.NewValue == CheckState.Checked )
				sensor.NotifyFilters |= ( notifyFilterCheckListBox.Items[ pArgs.Index ] as NotifyFilterItem ).Filter;
			else sensor.NotifyFilters &= ~( ( notifyFilterCheckListBox.Items[ pArgs.Index ] as NotifyFilterItem ).Filter );

			CheckSettingsValid( false );
		}

		private void OnShowDataClick( object pSender, EventArgs pArgs )
		{
			if ( !Directory.Exists( pathEdit.TextBox.Text ) )
			{
				MessageBox.Show( Resources.iun, Resources.iym );			
				return;
			}

			if ( !SensorDataViewer.Instance.Created )
			{
				SensorDataViewer viewer = new SensorDataViewer( SentinelObject );
				Form owner = showDataButton.FindForm( );
				viewer.Owner = owner;
				viewer.StartPosition = FormStartPosition.Manual;
				// Centres the viewer in the part of the owner right of the panel width. Example:
				// owner X 100 and width 800, panel 300, viewer 400 gives X = 100 + 300 + (800 -
				// 400 - 300) / 2 = 450.
				viewer.Location = new Point( owner.Location.X + fileSystemPanel.Width + ( owner.Width - viewer.Width - fileSystemPanel.Width ) / 2, owner.Location.Y + ( owner.Height - viewer.Height ) / 2 );

				// The viewer is shown at the computed spot if it overlaps any screen's working
				// area; otherwise it falls back to the owner's top left corner.
				Screen[ ] screens = Screen.AllScreens;
				for ( int index = 0; index < screens.Length; index++ )
				{
					Rectangle boundsOfScreen = screens[ index ].WorkingArea;
					if ( boundsOfScreen.IntersectsWith( new Rectangle( viewer.Location.X, viewer.Location.Y, viewer.Width, viewer.Height ) ) )
					{
						viewer.Show( );
						return;
					}
				}

				if ( !viewer.Visible )
				{
					viewer.Location = owner.Location;
					viewer.Show( );
				}

				return;
			}

			// A viewer already created is brought to focus rather than opened a second time.
			SensorDataViewer.Instance.Focus( );
		}

		private void OnItemTypeChanged( object pSender, EventArgs pArgs )
		{
			FileSystemSensor sensor = base.SentinelObject as FileSystemSensor;
			if ( sensor == null ) return;

			// Index plus one maps onto NotifyFilters: 0 gives FileName (1), 1 gives DirectoryName
			// (2), 2 gives both (3). Index -1 gives 0, so both flags end up cleared.
			NotifyFilters itemType = ( NotifyFilters )( itemTypeRadioButtonGroup.SelectedRadioButtonIndex + 1 );

			// Both item type flags are cleared first, so moving from both to one of them drops the
			// other.
			sensor.NotifyFilters &= ~( NotifyFilters.FileName | NotifyFilters.DirectoryName );
			sensor.NotifyFilters |= itemType;
		}

		private void OnNotifyFilterListVisibleChanged( object pSender, EventArgs pArgs )
		{
			FileSystemSensor sensor = base.SentinelObject as FileSystemSensor;
			if ( sensor == null ) return;

			// Re-applies the sensor's flags when the list's visibility changes. As in
			// OnSensorPropertyChanged, it only checks items and never unchecks them.
			for ( int index = 0; index < notifyFilterCheckListBox.Items.Count; index++ )
			{
				if ( sensor.NotifyFilters.HasFlag( ( ( NotifyFilterItem )notifyFilterCheckListBox.Items[ index ] ).Filter ) )
				{
					notifyFilterCheckListBox.SetItemChecked( index, true );
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose( );
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Text boxes, the path editor and the check boxes all route to
		/// OnUserChangeThroughUIControl. The list routes to OnNotifyFilterItemCheck and
		/// OnNotifyFilterListVisibleChanged, and the radio group to OnItemTypeChanged. The group
		/// starts with no selection (index -1).
		/// </summary>
		private void InitializeComponent( )
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof ( EditFileSystemSensor ) );
			System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath( );
			System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath( );
			this.components = new System.ComponentModel.Container( );
			this.includePatternTextBox = new System.Windows.Forms.TextBox( );
			this.pathEdit = new Jam.Shell.PathEdit( );
			this.fileSystemPanel = new Jam.Forms.ExtendedPanel( );
			this.includeSubdirectoriesCheckBox = new System.Windows.Forms.CheckBox( );
			this.triggerOnDeleteCheckBox = new System.Windows.Forms.CheckBox( );
			this.triggerOnCreateCheckBox = new System.Windows.Forms.CheckBox( );
			this.pathLabel = new System.Windows.Forms.Label( );
			this.includePatternLabel = new System.Windows.Forms.Label( );
			this.excludePatternTextBox = new System.Windows.Forms.TextBox( );
			this.excludePatternLabel = new System.Windows.Forms.Label( );
			this.showDataButton = new System.Windows.Forms.Button( );
			this.triggerLabel = new System.Windows.Forms.Label( );
			this.notifyFilterLabel = new System.Windows.Forms.Label( );
			this.triggerOnChangeCheckBox = new System.Windows.Forms.CheckBox( );
			this.triggerOnRenameCheckBox = new System.Windows.Forms.CheckBox( );
			this.bevelLine = new Jam.Forms.BevelLine( );
			this.notifyFilterCheckListBox = new Cysaren.ServerSentinel.Components.SelectionLessCheckListBox( );
			this.itemTypeRadioButtonGroup = new Jam.Forms.RadioButtonGroup( );
			this.filesRadioButton = new System.Windows.Forms.RadioButton( );
			this.directoriesRadioButton = new System.Windows.Forms.RadioButton( );
			this.filesAndDirectoriesRadioButton = new System.Windows.Forms.RadioButton( );
			this.errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
			this.fileSystemPanel.SuspendLayout( );
			this.itemTypeRadioButtonGroup.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.errorProvider )).BeginInit( );
			this.SuspendLayout( );
			// 
			// cb50
			// 
			resources.ApplyResources( this.includePatternTextBox, "cb50" );
			this.includePatternTextBox.Name = "cb50";
			this.includePatternTextBox.TextChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb53
			// 
			resources.ApplyResources( this.pathEdit, "cb53" );
			this.pathEdit.Button.Anchor = ( ( System.Windows.Forms.AnchorStyles )( resources.GetObject( "cb53.Button.Anchor" ) ) );
			this.pathEdit.Button.ImeMode = ( ( System.Windows.Forms.ImeMode )( resources.GetObject( "cb53.Button.ImeMode" ) ) );
			this.pathEdit.Button.Location = ( ( System.Drawing.Point )( resources.GetObject( "cb53.Button.Location" ) ) );
			this.pathEdit.Button.Name = "";
			this.pathEdit.Button.Size = ( ( System.Drawing.Size )( resources.GetObject( "cb53.Button.Size" ) ) );
			this.pathEdit.Button.TabIndex = ( ( int )( resources.GetObject( "cb53.Button.TabIndex" ) ) );
			this.pathEdit.Button.Text = resources.GetString( "cb53.Button.Text" );
			this.pathEdit.FolderMode = true;
			this.pathEdit.Name = "cb53";
			this.pathEdit.Path = "";
			this.pathEdit.Change += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb57
			// 
			resources.ApplyResources( this.fileSystemPanel, "cb57" );
			this.fileSystemPanel.BorderColor = System.Drawing.Color.Gray;
			this.fileSystemPanel.BufferPaintCornerStyle = Jam.Forms.CornerStyle.Soft;
			this.fileSystemPanel.CaptionColorOne = System.Drawing.Color.White;
			this.fileSystemPanel.CaptionColorTwo = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 155 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ), ( ( int )( ( ( byte )( 165 ) ) ) ), ( ( int )( ( ( byte )( 0 ) ) ) ) );
			this.fileSystemPanel.CaptionFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.fileSystemPanel.CaptionSize = 20;
			this.fileSystemPanel.CaptionTextColor = System.Drawing.Color.Black;
			this.fileSystemPanel.Controls.Add( this.includeSubdirectoriesCheckBox );
			this.fileSystemPanel.Controls.Add( this.bevelLine );
			this.fileSystemPanel.Controls.Add( this.notifyFilterCheckListBox );
			this.fileSystemPanel.Controls.Add( this.itemTypeRadioButtonGroup );
			this.fileSystemPanel.Controls.Add( this.excludePatternTextBox );
			this.fileSystemPanel.Controls.Add( this.excludePatternLabel );
			this.fileSystemPanel.Controls.Add( this.showDataButton );
			this.fileSystemPanel.Controls.Add( this.triggerLabel );
			this.fileSystemPanel.Controls.Add( this.notifyFilterLabel );
			this.fileSystemPanel.Controls.Add( this.triggerOnChangeCheckBox );
			this.fileSystemPanel.Controls.Add( this.triggerOnRenameCheckBox );
			this.fileSystemPanel.Controls.Add( this.triggerOnDeleteCheckBox );
			this.fileSystemPanel.Controls.Add( this.triggerOnCreateCheckBox );
			this.fileSystemPanel.Controls.Add( this.pathLabel );
			this.fileSystemPanel.Controls.Add( this.includePatternLabel );
			this.fileSystemPanel.Controls.Add( this.pathEdit );
			this.fileSystemPanel.Controls.Add( this.includePatternTextBox );
			this.fileSystemPanel.CornerSquare = 23;
			this.fileSystemPanel.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.fileSystemPanel.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.fileSystemPanel.GraphicPath = graphicsPath3;
			this.fileSystemPanel.Name = "cb57";
			this.fileSystemPanel.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.fileSystemPanel.RegionPath = graphicsPath4;
			// 
			// cb518
			// 
			resources.ApplyResources( this.includeSubdirectoriesCheckBox, "cb518" );
			this.includeSubdirectoriesCheckBox.Name = "cb518";
			this.includeSubdirectoriesCheckBox.UseVisualStyleBackColor = true;
			this.includeSubdirectoriesCheckBox.CheckedChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb56
			// 
			resources.ApplyResources( this.triggerOnDeleteCheckBox, "cb56" );
			this.triggerOnDeleteCheckBox.Name = "cb56";
			this.triggerOnDeleteCheckBox.UseVisualStyleBackColor = true;
			this.triggerOnDeleteCheckBox.CheckedChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb55
			// 
			resources.ApplyResources( this.triggerOnCreateCheckBox, "cb55" );
			this.triggerOnCreateCheckBox.Name = "cb55";
			this.triggerOnCreateCheckBox.UseVisualStyleBackColor = true;
			this.triggerOnCreateCheckBox.CheckedChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb41
			// 
			resources.ApplyResources( this.pathLabel, "cb41" );
			this.pathLabel.Name = "cb41";
			// 
			// cb54
			// 
			resources.ApplyResources( this.includePatternLabel, "cb54" );
			this.includePatternLabel.Name = "cb54";
			// 
			// cb512
			// 
			resources.ApplyResources( this.excludePatternTextBox, "cb512" );
			this.excludePatternTextBox.Name = "cb512";
			this.excludePatternTextBox.TextChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb514
			// 
			resources.ApplyResources( this.excludePatternLabel, "cb514" );
			this.excludePatternLabel.Name = "cb514";
			// 
			// cb52
			// 
			resources.ApplyResources( this.showDataButton, "cb52" );
			this.showDataButton.Name = "cb52";
			this.showDataButton.UseVisualStyleBackColor = true;
			this.showDataButton.Click += new System.EventHandler( this.OnShowDataClick );
			// 
			// cb511
			// 
			resources.ApplyResources( this.triggerLabel, "cb511" );
			this.triggerLabel.Name = "cb511";
			// 
			// cb513
			// 
			resources.ApplyResources( this.notifyFilterLabel, "cb513" );
			this.notifyFilterLabel.Name = "cb513";
			// 
			// CheckBox6
			// 
			resources.ApplyResources( this.triggerOnChangeCheckBox, "CheckBox6" );
			this.triggerOnChangeCheckBox.Name = "CheckBox6";
			this.triggerOnChangeCheckBox.UseVisualStyleBackColor = true;
			this.triggerOnChangeCheckBox.CheckedChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// CheckBox7
			// 
			resources.ApplyResources( this.triggerOnRenameCheckBox, "CheckBox7" );
			this.triggerOnRenameCheckBox.Name = "CheckBox7";
			this.triggerOnRenameCheckBox.UseVisualStyleBackColor = true;
			this.triggerOnRenameCheckBox.CheckedChanged += new System.EventHandler( this.OnUserChangeThroughUIControl );
			// 
			// cb58
			// 
			resources.ApplyResources( this.bevelLine, "cb58" );
			this.bevelLine.BackColor = System.Drawing.SystemColors.ControlLight;
			this.bevelLine.Name = "cb58";
			this.bevelLine.Vertical = false;
			// 
			// ConditionAfterEvent
			// 
			resources.ApplyResources( this.notifyFilterCheckListBox, "ConditionAfterEvent" );
			this.notifyFilterCheckListBox.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.notifyFilterCheckListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.notifyFilterCheckListBox.CheckOnClick = true;
			this.notifyFilterCheckListBox.FormattingEnabled = true;
			this.notifyFilterCheckListBox.Name = "ConditionAfterEvent";
			this.notifyFilterCheckListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.OnNotifyFilterItemCheck );
			this.notifyFilterCheckListBox.VisibleChanged += new System.EventHandler( this.OnNotifyFilterListVisibleChanged );
			// 
			// cb32
			// 
			resources.ApplyResources( this.itemTypeRadioButtonGroup, "cb32" );
			this.itemTypeRadioButtonGroup.BackColor = System.Drawing.Color.Transparent;
			this.itemTypeRadioButtonGroup.Controls.Add( this.filesRadioButton );
			this.itemTypeRadioButtonGroup.Controls.Add( this.directoriesRadioButton );
			this.itemTypeRadioButtonGroup.Controls.Add( this.filesAndDirectoriesRadioButton );
			this.itemTypeRadioButtonGroup.LeadingLineLength = 0;
			this.itemTypeRadioButtonGroup.LineColor = System.Drawing.Color.Transparent;
			this.itemTypeRadioButtonGroup.Name = "cb32";
			this.itemTypeRadioButtonGroup.SelectedRadioButtonIndex = -1;
			this.itemTypeRadioButtonGroup.TabStop = false;
			this.itemTypeRadioButtonGroup.TitleColor = System.Drawing.Color.Black;
			this.itemTypeRadioButtonGroup.TitleFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.itemTypeRadioButtonGroup.UseRadioButtonTagAsIndex = false;
			this.itemTypeRadioButtonGroup.SelectedRadioButtonIndexChanged += new System.EventHandler( this.OnItemTypeChanged );
			// 
			// cb33
			// 
			resources.ApplyResources( this.filesRadioButton, "cb33" );
			this.filesRadioButton.Name = "cb33";
			this.filesRadioButton.TabStop = true;
			this.filesRadioButton.UseVisualStyleBackColor = true;
			// 
			// cb34
			// 
			resources.ApplyResources( this.directoriesRadioButton, "cb34" );
			this.directoriesRadioButton.Name = "cb34";
			this.directoriesRadioButton.TabStop = true;
			this.directoriesRadioButton.UseVisualStyleBackColor = true;
			// 
			// cb35
			// 
			resources.ApplyResources( this.filesAndDirectoriesRadioButton, "cb35" );
			this.filesAndDirectoriesRadioButton.Name = "cb35";
			this.filesAndDirectoriesRadioButton.TabStop = true;
			this.filesAndDirectoriesRadioButton.UseVisualStyleBackColor = true;
			// 
			// cb46
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// cb14
			// 
			resources.ApplyResources( this, "cb14" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.fileSystemPanel );
			this.Name = "cb14";
			this.Controls.SetChildIndex( this.fileSystemPanel, 0 );
			this.fileSystemPanel.ResumeLayout( false );
			this.fileSystemPanel.PerformLayout( );
			this.itemTypeRadioButtonGroup.ResumeLayout( false );
			this.itemTypeRadioButtonGroup.PerformLayout( );
			((System.ComponentModel.ISupportInitialize)( this.errorProvider )).EndInit( );
			this.ResumeLayout( false );

		}

		/// <summary>
		/// Wraps one NotifyFilters flag as a list entry, with DisplayName taken from the flag's
		/// GetDisplayName extension.
		/// </summary>
		private class NotifyFilterItem
		{
			private NotifyFilters filter;

			public NotifyFilterItem( NotifyFilters pFilter )
			{
				Filter = pFilter;
			}

			public NotifyFilters Filter
			{
				get { return filter; }
				set { filter = value; }
			}

			public string DisplayName
			{
				get { return Filter.GetDisplayName( ); }
			}
		}
	}
}
