using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using System.Windows.Interop;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Jam.Observables;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Jam.Utils;
using WIN = System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI
{
	///<summary>Shows all properties of a Sensor derived object.</summary>
	///<permission cref="System.Security.PermissionSet">Public Access</permission>
	// ReSharper disable once RedundantExtendsListEntry
	public partial class UserControlSensorEditor : WIN.UserControl, INotifyPropertyChanged, IRequireReturnKey
	{
		#region Static fields

		///<summary>Name of the Sensor property used in property change notifications.</summary>
		///<conceptualLink target="a2f35c83-93ff-472d-8fbb-ede746fb79cc"/>
		public const string cPropertySensor = "Sensor";

		private static readonly ILog _sLog = LogManager.GetLogger( typeof( UserControlSensorEditor ) );

		#endregion
		#region Fields
		private readonly WIN.Panel _mpanelHelp;

		private WIN.PropertyGrid _mpropertygrid;

		private IEditSentinelObject<Sensor> _mEditSensor;

		private Sensor _mSensor;

		private string _strHelpUrl;

		private EventHandler<SettingsChangedEventArgs> _mSettingsChangedInvalidHnd;

		private EventHandler<SettingsChangedEventArgs> _mSettingsChangedValidHnd;

		private PropertyChangedEventHandler _mSensorChangedHnd;

		private EventHandler _mKeyEnterRequiredForInputHnd;

		private EventHandler _mKeyEnterNoMoreRequiredHnd;

		private ThreadedSensorCheck _mThreadedCheck;

		private PropertyChangedEventHandler _mPropertyChanged;
		#endregion fields

		#region Properties
		protected WIN.PropertyGrid PropertyGridFallback
		{
			get
			{
				// Created lazily on first use and kept for the lifetime of the control.
				if( _mpropertygrid == null )
				{
					_mpropertygrid = new WIN.PropertyGrid();
					// 
					// propertyGrid1
					// 
					_mpropertygrid.BackColor = Color.White;
					_mpropertygrid.Dock = WIN.DockStyle.Fill;
					_mpropertygrid.PropertySort = WIN.PropertySort.Alphabetical;
					_mpropertygrid.ToolbarVisible = false;
				}
				return _mpropertygrid;
			}
		}

		protected IEditSentinelObject<Sensor> EditSensor
		{
			get
			{
				return _mEditSensor;
			}
			private set
			{
				// Detach every handler from the outgoing editor before replacing it, so an old
				// editor can no longer toggle the error panels or the Return key state here.
				if( _mEditSensor != null )
				{
					_mEditSensor.SettingsChangedInvalid -= _mSettingsChangedInvalidHnd;
					_mEditSensor.SettingsChangedValid -= _mSettingsChangedValidHnd;
					if( _mEditSensor is IRequireReturnKey )
					{
						( _mEditSensor as IRequireReturnKey ).KeyEnterRequiredForInput -= KeyEnterRequiredForInputHandler;
						( _mEditSensor as IRequireReturnKey ).KeyEnterNoMoreRequired -= KeyEnterNoMoreRequiredHandler;
					}
				}

				_mEditSensor = value;

				if( _mEditSensor != null )
				{
					// The cached delegate fields are used so the same instances added here are the
					// ones removed above.
					_mEditSensor.SettingsChangedInvalid += _mSettingsChangedInvalidHnd;
					_mEditSensor.SettingsChangedValid += _mSettingsChangedValidHnd;
					if( _mEditSensor is IRequireReturnKey )
					{
						( _mEditSensor as IRequireReturnKey ).KeyEnterRequiredForInput += KeyEnterRequiredForInputHandler;
						( _mEditSensor as IRequireReturnKey ).KeyEnterNoMoreRequired += KeyEnterNoMoreRequiredHandler;
					}
				}
			}
		}

		///<summary>The Sensor to display, edit or test.</summary>
		///<returns>The Sensor to display, edit or test.</returns>
		///<conceptualLink target="a2f35c83-93ff-472d-8fbb-ede746fb79cc"/>
		public Sensor Sensor
		{
			get
			{
				return _mSensor;
			}
			set
			{
				// Returning early for the same instance matters because a raised Sensor
				// notification makes PropertyHandler clear and rebuild every child control.
				if( ReferenceEquals( _mSensor, value ) )
				{
					return;
				}

				// Unhook from the previous sensor first, or its later changes would keep
				// refreshing this editor after it has been replaced.
				if( _mSensor != null )
				{
					_mSensor.PropertyChanged -= _mSensorChangedHnd;
				}

				_mSensor = value;

				if( _mSensor != null )
				{
					_mSensor.PropertyChanged += _mSensorChangedHnd;
				}

				UpdateEnabledState();

				HelpUrl = _mSensor != null
					? _mSensor.GetType().GetCustomAttribute<SentinelObjectAttribute>()?.HelpUrl
					: null;

				// This notification is what rebuilds the layout, through PropertyHandler
				// subscribed in the constructor. Setting a new sensor therefore always replaces
				// the editor panels.
				OnPropertyChanged( cPropertySensor );
			}
		}

		public string HelpUrl
		{
			get
			{
				return _strHelpUrl;
			}
			private set
			{
				_strHelpUrl = value;

				// The help button is enabled only when the sensor type declares a HelpUrl. A null
				// sensor or a missing attribute disables it.
				toolStripButtonHelp.Enabled = HelpUrl != null;
			}
		}
		#endregion Properties

		#region events
		///<summary>The KeyEnterRequiredForInput event is used to let a container decide if it needs
		///to intercept the Return key staying below its level.</summary>
		///<permission cref="System.Security.PermissionSet">Public Access</permission>
		///<conceptualLink target="ee3ad1bb-710f-4db4-962b-db1b4e27f8b9"/>
		public event EventHandler KeyEnterRequiredForInput
		{
			add
			{
				// cached value - don't touch it - may be null
				// ReSharper disable once RedundantAssignment
				EventHandler handler = default( EventHandler );
				EventHandler compareHandler = _mKeyEnterRequiredForInputHnd;
				EventHandler p;

				do
				{
					// Record currently registered delegate before attempting replace
					p = compareHandler;

					// Compose new value
					handler = ( EventHandler )Delegate.Combine( compareHandler, value );

					// Use CompareExchange for thread safety - _mKeyEnterRequiredForInputHnd is set to handler if it is still compareHandler
					compareHandler =
						Interlocked.CompareExchange( ref _mKeyEnterRequiredForInputHnd,
							handler, compareHandler );

					// if the event handler was modified while we composed our new combination do it all over again
				}
				while( !ReferenceEquals( p, compareHandler ) );
			}
			remove
			{
				// cached value - don't touch it - may be null
				// ReSharper disable once RedundantAssignment
				EventHandler handler = default( EventHandler );
				EventHandler compareHandler = _mKeyEnterRequiredForInputHnd;
				EventHandler p;

				do
				{
					// Record currently registered delegate before attempting replace
					p = compareHandler;

					// Compose new value
					handler = ( EventHandler )Delegate.Remove( compareHandler, value );

					// Use CompareExchange for thread safety - _mKeyEnterRequiredForInputHnd is set to handler if it is still compareHandler
					compareHandler =
						Interlocked.CompareExchange( ref _mKeyEnterRequiredForInputHnd,
							handler, compareHandler );

					// if the event handler was modified while we composed our new combination do it all over again
				}
				while( !ReferenceEquals( p, compareHandler ) );
			}
		}

		///<summary>The KeyEnterNoMoreRequired event tells a container that the Return key
		///no longer needs to be passed on to the controls below its level.</summary>
		///<permission cref="System.Security.PermissionSet">Public Access</permission>
		///<conceptualLink target="ee3ad1bb-710f-4db4-962b-db1b4e27f8b9"/>
		public event EventHandler KeyEnterNoMoreRequired
		{
			add
			{
				// cached value - don't touch it - may be null
				// ReSharper disable once RedundantAssignment
				EventHandler handler = default( EventHandler );
				EventHandler compareHandler = _mKeyEnterNoMoreRequiredHnd;
				EventHandler p;

				do
				{
					// Record currently registered delegate before attempting replace
					p = compareHandler;

					// Compose new value
					handler = ( EventHandler )Delegate.Combine( compareHandler, value );

					// Use CompareExchange for thread safety - _mKeyEnterNoMoreRequiredHnd is set to handler if it is still compareHandler
					compareHandler =
						Interlocked.CompareExchange( ref _mKeyEnterNoMoreRequiredHnd,
							handler, compareHandler );

					// if the event handler was modified while we composed our new combination do it all over again
				}
				while( !ReferenceEquals( p, compareHandler ) );
			}
			remove
			{
				// cached value - don't touch it - may be null
				// ReSharper disable once RedundantAssignment
				EventHandler handler = default( EventHandler );
				EventHandler compareHandler = _mKeyEnterNoMoreRequiredHnd;
				EventHandler p;

				do
				{
					// Record currently registered delegate before attempting replace
					p = compareHandler;

					// Compose new value
					handler = ( EventHandler )Delegate.Remove( compareHandler, value );

					// Use CompareExchange for thread safety - _mKeyEnterNoMoreRequiredHnd is set to handler if it is still compareHandler
					compareHandler =
						Interlocked.CompareExchange( ref _mKeyEnterNoMoreRequiredHnd,
							handler, compareHandler );

					// if the event handler was modified while we composed our new combination do it all over again
				}
				while( !ReferenceEquals( p, compareHandler ) );
			}
		}

		/// <summary>
		/// Forwards editor requests to this control's own subscribers, with the editor as sender.
		/// </summary>
		private void KeyEnterRequiredForInputHandler( object sender, EventArgs eventArgs )
		{
			if( _mKeyEnterRequiredForInputHnd != null )
			{
				_mKeyEnterRequiredForInputHnd( sender, eventArgs );
			}
		}

		private void KeyEnterNoMoreRequiredHandler( object sender, EventArgs eventArgs )
		{
			if( _mKeyEnterNoMoreRequiredHnd != null )
			{
				_mKeyEnterNoMoreRequiredHnd( sender, eventArgs );
			}
		}

		///<summary>In reaction to the sensor changing this handler refreshes the fallback
		///property grid.</summary>
		///<param name="sender">The sender of the event.</param>
		///<param name="e">The EventArgs of the event.</param>
		///<permission cref="System.Security.PermissionSet">Sensor is always accessed via Properties.</permission>
		private void OnSensorOrSensorStateChanged( object sender, PropertyChangedEventArgs e )
		{
			// A dedicated editor refreshes itself, so only the fallback grid needs rebinding here.
			if( EditSensor != null )
			{
				return;
			}

			PropertyGridFallback.SelectedObject = Sensor;
		}

		///<summary>Shows a message in red if bad conditions were entered by the user.</summary>
		///<param name="pSender">The object whos settings are invalid.</param>
		///<param name="pArgs">Used in the argument to determine more details.</param>
		///<permission cref="System.Security.PermissionSet">Public Access</permission>
		///<conceptualLink target="ee3ad1bb-710f-4db4-962b-db1b4e27f8b9"/>
		public void OnSettingsInvalid( object pSender, SettingsChangedEventArgs pArgs )
		{
			// Both branches list Sensor.SettingsHints. If there are no hints, the text box is left
			// empty and the panel is still shown.
			var isError = pArgs.IsError;
			if( isError )
			{
				// The test button is disabled before the null check, so it stays off even when no
				// sensor is bound.
				toolStripButtonRunTest.Enabled = false;
				if( ReferenceEquals( Sensor, null ) )
				{
					return;
				}

				textBoxSettingsHints.Text = string.Empty;

				foreach( var warning in Sensor.SettingsHints )
				{
					textBoxSettingsHints.Text += "- " + warning + Environment.NewLine;
				}

				SuspendLayout();
				// Adding a control that is already a child only moves it, so repeated invalid
				// notifications do not stack panels.
				Controls.Add( _mpanelHelp );
				Controls.Add( extendedPanelSettingsInvalid );
				// The call order matters. The panel set to index 0 last becomes frontmost, which
				// puts the red panel above the 5 pixel spacer.
				Controls.SetChildIndex( _mpanelHelp, 0 );
				Controls.SetChildIndex( extendedPanelSettingsInvalid, 0 );
				ResumeLayout( true );
			}
			else
			{
				if( ReferenceEquals( Sensor, null ) )
				{
					return;
				}

				textBoxSettingsWarningHints.Text = string.Empty;

				foreach( var warning in Sensor.SettingsHints )
				{
					textBoxSettingsWarningHints.Text += "- " + warning + Environment.NewLine;
				}

				SuspendLayout();
				Controls.Add( _mpanelHelp );
				Controls.Add( extendedPanelWarning );
				Controls.SetChildIndex( _mpanelHelp, 0 );
				Controls.SetChildIndex( extendedPanelWarning, 0 );
				ResumeLayout( true );
			}
		}

		/// <summary>Removes the error and warning panels and updates the task toolbar.</summary>
		/// <remarks>Subscribe to the SettingsChanged event to be notified whenever the state of
		///the property grid contents changes from valid to invalid or vice versa.</remarks>
		/// <param name="pSender">The object whos settings are now valid.</param>
		///<param name="pArgs">Used in the argument to determine more details.</param>
		///<permission cref="System.Security.PermissionSet">Public Access</permission>
		///<conceptualLink target="ee3ad1bb-710f-4db4-962b-db1b4e27f8b9"/>
		public void OnSettingsValid( object pSender, SettingsChangedEventArgs pArgs )
		{
			SuspendLayout();
			// The button state is recomputed from the sensor's own SettingsInvalid, not from
			// pArgs.
			UpdateEnabledState();
			Controls.Remove( extendedPanelSettingsInvalid );
			Controls.Remove( extendedPanelWarning );
			Controls.Remove( _mpanelHelp );
			ResumeLayout( true );
		}

		private void UpdateEnabledState()
		{
			Sensor sensor = Sensor;
			if( ReferenceEquals( sensor, null ) )
			{
				toolStripButtonRunTest.Enabled = false;
				return;
			}

			// An invalid sensor returns before the tooltip is set, so the previous tooltip text
			// remains.
			SettingsStatus sensorState = Sensor.SettingsInvalid;
			if( sensorState == SettingsStatus.Invalid )
			{
				toolStripButtonRunTest.Enabled = false;
				return;
			}

			// A sensor type without SentinelObjectAttribute defaults to an enabled test button.
			bool fEnableTestButton =
				Sensor.GetType().GetCustomAttribute<SentinelObjectAttribute>()?.TestButtonEnabled ?? true;

			string toolTip = fEnableTestButton ? Properties.Resources.strSensorTestEnabled : Properties.Resources.strSensorTestDisabled;
			toolTipSensorTask.SetToolTip( extendedPanelSensorTasks, toolTip );
			toolStripButtonRunTest.Enabled = fEnableTestButton;
			if( fEnableTestButton )
			{
				// SettingsValidDeactivateTest can still turn the button off after the tooltip has
				// been set to the enabled text.
				if( Sensor.SettingsValidDeactivateTest )
				{
					toolStripButtonRunTest.Enabled = false;
				}
			}
		}

		#endregion events

		///<summary>Initializes the control and the handlers it subscribes to the edited Sensor.</summary>
		///<permission cref="System.Security.PermissionSet">Public Access</permission>
		///<conceptualLink target="a2f35c83-93ff-472d-8fbb-ede746fb79cc"/>
		public UserControlSensorEditor()
		{
			InitializeComponent();

			// The custom renderer suppresses the toolstrip border so it joins the editor panel
			// below without a line.
			toolStrip1.Renderer = new HideBottomBorderWorkAroundRenderer();

			// This 5 pixel spacer separates the error or warning panel from the editor panels.
			_mpanelHelp = new WIN.Panel();
			_mpanelHelp.Dock = WIN.DockStyle.Top;
			_mpanelHelp.Height = 5;

			// The handlers are stored once so the sensor and editor setters subscribe and
			// unsubscribe the identical delegate instances.
			_mSensorChangedHnd = OnSensorOrSensorStateChanged;
			_mSettingsChangedInvalidHnd = OnSettingsInvalid;
			_mSettingsChangedValidHnd = OnSettingsValid;

			// The control listens to its own PropertyChanged event, so raising cPropertySensor
			// drives the full rebuild in PropertyHandler.
			PropertyChanged += PropertyHandler;
		}

		private void PropertyHandler( object sender, PropertyChangedEventArgs e )
		{
			if( cPropertySensor.Equals( e.PropertyName ) )
			{
				object[] attributes = !ReferenceEquals( Sensor, null )
					? Sensor.GetType().GetCustomAttributes( typeof( SensorEditorAttribute ), true )
					: new object[0];

				// Only the first SensorEditorAttribute is used. Inherited attributes count because
				// the lookup passes true.
				if( attributes.Length != 0 )
				{
					// we have a specific EditSensor registered
					var attribute = attributes[0] as SensorEditorAttribute;
					EditSensor = attribute?.Editor;
				} else
				{
					// we do not have a specific EditSensor registered, use PropertyGridFallback instead
					EditSensor = null;
				}

				SuspendLayout();
				// Clearing also removes the error, warning and spacer panels. They come back only
				// when the editor raises SettingsChangedInvalid again.
				Controls.Clear();

				if( !ReferenceEquals( EditSensor, null ) )
				{
					EditSensor.SentinelObject = Sensor;

					// With Top docking, a control added later is placed above the ones added
					// earlier. Walking backwards therefore shows SentinelControls[0] topmost. The
					// tasks panel, added last, ends up above them all.
					for( int i = EditSensor.SentinelControls.Length - 1; i >= 0; --i )
					{
						WIN.Control control = EditSensor.SentinelControls[i];
						// this always needs to be an ExtendedPanel of some kind
						if( !( control is ExtendedPanel panel ) )
						{
							panel = new ExtendedPanel();
							panel.CaptionText = "Test...";

							panel.Controls.Add( control );
						}
						panel.Dock = WIN.DockStyle.Top;
						// TabIndex starts at 1, so tabbing follows the array order. For example,
						// index 0 gets 1 and index 2 gets 3.
						panel.TabIndex = i + 1;
						this.Controls.Add( panel );

						// Each editor panel gets its own 5 pixel spacer, added right after it so
						// the spacer sits above the panel.
						var spacer = new WIN.Panel();
						spacer.Dock = WIN.DockStyle.Top;
						spacer.Height = 5;
						Controls.Add( spacer );
					}
				} else
				{
					// no dedicated editor is specified, so PropertyGridFallback is used
					PropertyGridFallback.SelectedObject = Sensor;

					var editor = new ExtendedPanel();
					// The fallback editor has a fixed height of 340 pixels, because a docked grid
					// would otherwise collapse inside a Top-docked panel.
					editor.Height = 340;
					editor.Dock = WIN.DockStyle.Top;
					editor.Controls.Add( PropertyGridFallback );
					editor.CaptionText = "Editor";
					editor.TabIndex = 1;

					Controls.Add( editor );
				}

				Controls.Add( extendedPanelSensorTasks );
			} else
			{
				// we ignore any other property name.
				return;
			}

			ResumeLayout( true );

			// Bring the tasks panel into view after the rebuild, since the run-test and help
			// buttons live there.
			ScrollControlIntoView( extendedPanelSensorTasks );

			// This runs after the layout is resumed, so the test button reflects the newly bound
			// sensor.
			UpdateEnabledState();
		}

		/// <summary>
		/// This recurses once per inner exception, so a chain of three exceptions appends three
		/// message and stack trace blocks.
		/// </summary>
		internal void PrintExceptions( StringBuilder pStringBuilder, Exception pException )
		{
			pStringBuilder.Append( pException.Message );
			pStringBuilder.Append( Environment.NewLine );

			pStringBuilder.Append( pException.StackTrace );

			if( pException.InnerException != null )
			{
				// The StackTrace is appended without a trailing newline, so the marker follows it
				// directly.
				pStringBuilder.Append( "InnerException:" + Environment.NewLine );
				PrintExceptions( pStringBuilder, pException.InnerException );
			}
		}

		///<summary>Switches the task toolbar between the running and the idle test state.</summary>
		///<param name="pInProgress">True while a sensor test is running.</param>
		private void SetTestInProgress( bool pInProgress )
		{
			if( pInProgress )
			{
				toolStripLabelCheckInProgress.Visible = true;
				toolStripButtonRunTest.Text = Properties.Resources.strTestSensorExecutingLabel;
				toolStripButtonRunTest.Image = Properties.Resources.Working;
				this.Cursor = WIN.Cursors.WaitCursor;
				return;
			}

			toolStripLabelCheckInProgress.Visible = false;
			toolStripButtonRunTest.Text = Properties.Resources.strTestSensorIdleLabel;
			toolStripButtonRunTest.Image = Properties.Resources.RunTest;
			this.Cursor = WIN.Cursors.Default;
		}

		private void OnCheckPerformed( object sender, ThreadedEventArgs pArgs )
		{
			// The reference is cleared first, so an AbortTest call arriving after completion finds
			// nothing and returns.
			_mThreadedCheck = null;

			// None returns without resetting the toolbar or the cursor.
			switch( pArgs.ThreadCheckResultBehaviour )
			{
				case ThreadCheckResultBehaviour.None:
					return;
				case ThreadCheckResultBehaviour.Show:
				{
					ApplicationStatus.Instance.CursorReset();
					if( pArgs.ConditionEvaluationException != null )
					{
						WIN.MessageBox.Show(
							Properties.Resources.strSensorTestErrorFormat.FormatString( pArgs.ConditionEvaluationException.ToLocalizedString() ),
							Properties.Resources.strSensorTestErrorCaption, WIN.MessageBoxButtons.OK, WIN.MessageBoxIcon.Exclamation );
					}

					// ShowSensorData runs on a thread pool thread through BeginInvoke.
					// OnSensorDataShown is called there too, which is why it marshals back to the
					// UI.
					var showHandler = new SensorDataHandler( ShowSensorData );
					showHandler.BeginInvoke( pArgs.SensorData, OnSensorDataShown, showHandler );
					return;
				}
				case ThreadCheckResultBehaviour.Save:
					// The PersistResult case stores the data but does not reset the progress state
					// here.
					Sensor.PersistCheckResult( pArgs.SensorData, true );
					return;
				case ThreadCheckResultBehaviour.SaveAndShow:
				{
					Sensor.PersistCheckResult( pArgs.SensorData, true );
					ApplicationStatus.Instance.CursorReset();
					if( pArgs.ConditionEvaluationException != null )
					{
						WIN.MessageBox.Show(
							Properties.Resources.strSensorTestErrorFormat.FormatString( pArgs.ConditionEvaluationException.ToLocalizedString() ),
							Properties.Resources.strSensorTestErrorCaption, WIN.MessageBoxButtons.OK, WIN.MessageBoxIcon.Exclamation );
					}

					var showHandler = new SensorDataHandler( ShowSensorData );
					showHandler.BeginInvoke( pArgs.SensorData, OnSensorDataShown, showHandler );
					return;
				}
				default:
					return;
			}
		}

		///<summary>Tests the edited sensor in the background and shows the result; a test that runs is cancelled.</summary>
		private void toolStripButtonRunTest_Click( object sender, EventArgs e )
		{
			if( _mThreadedCheck != null )
			{
				AbortTest();
				return;
			}

			SetTestInProgress( true );
			_mThreadedCheck = new ThreadedSensorCheck( this, Sensor, ThreadCheckResultBehaviour.Show );
			_mThreadedCheck.CheckPerformed += OnCheckPerformed;
			_mThreadedCheck.Start();
		}

		///<summary>Cancels a running sensor test and resets the task toolbar.</summary>
		public void AbortTest()
		{
			if( _mThreadedCheck == null )
			{
				return;
			}

			// Unsubscribing makes sure a result that arrives later is ignored rather than shown.
			_mThreadedCheck.IsCancelled = true;
			_mThreadedCheck.CheckPerformed -= OnCheckPerformed;
			_mThreadedCheck = null;
			SetTestInProgress( false );
			ApplicationStatus.Instance.CursorReset();
		}

		private static void ShowSensorData( SensorData pSensorData )
		{
			SensorDataViewer.Instance.SensorData = pSensorData;
		}

		private void ShowSensorDataViewer()
		{
			// If the viewer is already visible, only its data was replaced by ShowSensorData.
			if( !SensorDataViewer.Instance.Visible )
			{
				// ShowDialog blocks until the viewer closes. The data is then cleared so the next
				// opening does not show stale results.
				SensorDataViewer.Instance.ShowDialog( ParentForm );
				SensorDataViewer.Instance.SensorData = null;
			}
		}

		private void OnSensorDataShown( IAsyncResult pAsyncResult )
		{
			try
			{
				// A delegate's BeginInvoke always yields an AsyncResult, which gives back the
				// invoked delegate needed for EndInvoke.
				var result = ( AsyncResult )pAsyncResult;
				var handler = result.AsyncDelegate as SensorDataHandler;
				if( handler == null )
				{
					return;
				}

				// Without a created handle Invoke would throw, so the work then runs directly on
				// the current thread.
				if( InvokeRequired && IsHandleCreated )
				{
					Invoke( new WIN.MethodInvoker( FinishTestOnUiThread ) );
				} else
				{
					SetTestInProgress( false );
					ShowSensorDataViewer();
				}

				// EndInvoke rethrows any exception raised inside ShowSensorData. The finally block
				// still resets the indicator.
				handler.EndInvoke( pAsyncResult );
			} finally
			{
				// The finally block resets the progress label and cursor on every path, including
				// the early return and exceptions.
				if( InvokeRequired && IsHandleCreated )
				{
					Invoke( new WIN.MethodInvoker( ResetProgressIndicator ) );
				} else
				{
					toolStripLabelCheckInProgress.Visible = false;
					WIN.Cursor.Current = WIN.Cursors.Default;
				}
			}
		}

		private void FinishTestOnUiThread()
		{
			SetTestInProgress( false );
			ShowSensorDataViewer();
		}

		private void ResetProgressIndicator()
		{
			toolStripLabelCheckInProgress.Visible = false;
			WIN.Cursor.Current = WIN.Cursors.Default;
		}

		private void toolStripButtonHelp_Click( object sender, EventArgs e )
		{
			string chmPrefix = "ServerSentinel.chm::/";
			var documentationUrlAttribute =
				Sensor.GetType().GetCustomAttribute<SentinelObjectAttribute>();

			// This concatenates to a path inside the compiled help file. For example, "Disk.html"
			// becomes "ServerSentinel.chm::/Disk.html".
			string documentationUrl = chmPrefix + documentationUrlAttribute?.HelpUrl;
			StaticUtils.ShowHelp( this, documentationUrl );
		}

		public void ExpandAllPanels()
		{
			// Only direct children are expanded, and non-ExtendedPanel children such as spacers
			// are skipped.
			foreach( var control in Controls )
			{
				var panel = control as ExtendedPanel;
				panel?.Expand();
			}
		}

		#region INotifyPropertyChanged Members
		public virtual void OnPropertyChanged( string pPropertyName )
		{
			if( _mPropertyChanged != null )
			{
				_mPropertyChanged( this, new PropertyChangedEventArgs( pPropertyName ) );
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// cached value - don't touch it - may be null
				// ReSharper disable once RedundantAssignment
				PropertyChangedEventHandler handler = default( PropertyChangedEventHandler );
				PropertyChangedEventHandler compareHandler = _mPropertyChanged;
				PropertyChangedEventHandler p;

				do
				{
					// Record currently registered delegate before attempting replace
					p = compareHandler;

					// Compose new value
					handler = ( PropertyChangedEventHandler )Delegate.Combine( compareHandler, value );

					// Use CompareExchange for thread safety - _mPropertyChanged is set to handler if it is still compareHandler
					compareHandler =
						Interlocked.CompareExchange( ref _mPropertyChanged,
							handler, compareHandler );

					// if the event handler was modified while we composed our new combination do it all over again
				}
				while( !ReferenceEquals( p, compareHandler ) );
			}
			remove
			{
				// cached value - don't touch it - may be null
				// ReSharper disable once RedundantAssignment
				PropertyChangedEventHandler handler = default( PropertyChangedEventHandler );
				PropertyChangedEventHandler compareHandler = _mPropertyChanged;
				PropertyChangedEventHandler p;

				do
				{
					// Record currently registered delegate before attempting replace
					p = compareHandler;

					// Compose new value
					handler = ( PropertyChangedEventHandler )Delegate.Remove( compareHandler, value );

					// Use CompareExchange for thread safety - _mPropertyChanged is set to handler if it is still compareHandler
					compareHandler =
						Interlocked.CompareExchange( ref _mPropertyChanged,
							handler, compareHandler );

					// if the event handler was modified while we composed our new combination do it all over again
				}
				while( !ReferenceEquals( p, compareHandler ) );
			}
		}
		#endregion INotifyPropertyChanged Members

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private delegate void SensorDataHandler( SensorData pSensorData );

		///<summary>Helper class that is used to keep the BottomBorder hidden.</summary>
		/// <remarks>To achieve a consistent look further changes to UI are
		/// required. The ToolStrip has a default bottom border which needs
		/// hiding to execute a smooth transition between ToolStrip and
		/// Property Grid.</remarks>
		private class HideBottomBorderWorkAroundRenderer : WIN.ToolStripProfessionalRenderer
		{
			protected override void OnRenderToolStripBorder( WIN.ToolStripRenderEventArgs pEventArgs )
			{
				// do not paint the border - nothing to be done here
			}
		}
	}
}
