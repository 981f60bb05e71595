using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.SensorControls;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Editors {
  /// <summary>
  /// Base of the sensor editors. Its first panel is the general sensor settings (name, state,
  /// dependency, triggers); derived editors append their own panels to <see cref="SentinelControls"/>.
  /// While a sensor is assigned, each of its property changes is passed to
  /// <see cref="OnSensorPropertyChanged"/>; assigning a sensor passes the property name "initial".
  /// User edits arrive through <see cref="OnUserChangeThroughUIControl"/> and are ignored while
  /// <see cref="SuppressUiChangeEvents"/> is set (i.e. while the editor itself fills its controls).
  /// </summary>
  public class EditExtendedSensor : UserControl, IEditSentinelObject<Sensor> {
    #region Constants
    /// <summary>
    /// Property name passed to OnSensorPropertyChanged when a sensor is assigned.
    /// </summary>
    protected const string  cInitialPropertyName = "initial";
    #endregion // Constants

    #region Fields
    private Sensor  fSensor;
    private bool  fSuppressUiChangeEvents;
    private SettingsStatus  fLastSettingsStatus = SettingsStatus.None;
    private SensorGeneralSettingsUserControl  fGeneralSettings;
    #endregion // Fields

    #region Properties
    /// <summary>
    /// The panels of the editor; the base gives the general sensor settings.
    /// </summary>
    [Browsable (false)]
    public virtual Control[]  SentinelControls
      {
      get
        {
        if (fGeneralSettings == null)
          {
          fGeneralSettings = new SensorGeneralSettingsUserControl();
          fGeneralSettings.SentinelObject = fSensor;
          }
        return new Control[] {fGeneralSettings};
        }
      }

    [Browsable (false)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    public virtual Sensor  SentinelObject
      {
      get {return fSensor;}
      set
        {
        if (fSensor != null)
          fSensor.PropertyChanged -= OnSensorPropertyChangedHandler;

        fSensor = value;
        fLastSettingsStatus = SettingsStatus.None;

        if (fGeneralSettings != null)
          fGeneralSettings.SentinelObject = value;

        if (fSensor == null)
          return;

        fSensor.PropertyChanged += OnSensorPropertyChangedHandler;
        OnSensorPropertyChanged (this, new PropertyChangedEventArgs (cInitialPropertyName));
        CheckSettingsValid (true);
        }
      }

    /// <summary>
    /// While true, changes of the controls are not written into the sensor.
    /// </summary>
    protected bool  SuppressUiChangeEvents
      {
      get {return fSuppressUiChangeEvents;}
      set {fSuppressUiChangeEvents = value;}
      }
    #endregion // Properties

    #region Events
    public event EventHandler<SettingsChangedEventArgs>  SettingsChangedValid;

    public event EventHandler<SettingsChangedEventArgs>  SettingsChangedInvalid;
    #endregion // Events

    #region Methods
    /// <summary>
    /// Called for each property change of the sensor; derived editors load the sensor's values
    /// into their controls here. The base checks the settings again.
    /// </summary>
    protected virtual void  OnSensorPropertyChanged (object pSender, PropertyChangedEventArgs pArgs)
      {
      CheckSettingsValid (false);
      }

    /// <summary>
    /// Handler for the change events of the editor's controls: passes the change on to
    /// <see cref="OnUserChangeThroughUI"/> unless changes are suppressed or no sensor is assigned.
    /// </summary>
    protected virtual void  OnUserChangeThroughUIControl (object pSender, EventArgs pArgs)
      {
      if (SuppressUiChangeEvents)
        return;

      if (SentinelObject != null)
        OnUserChangeThroughUI (pSender);
      }

    /// <summary>
    /// Writes the value of the changed control (pSender) into the sensor; derived editors handle
    /// their own controls.
    /// </summary>
    protected virtual void  OnUserChangeThroughUI (object pSender)
      {
      }

    /// <summary>
    /// Reads the settings status of the sensor and raises SettingsChangedValid or
    /// SettingsChangedInvalid when it changed since the last check, or always when pForce is set.
    /// </summary>
    protected void  CheckSettingsValid (bool pForce)
      {
      if (fSensor == null)
        return;

      SettingsStatus  lStatus = fSensor.SettingsInvalid;
      if (!pForce && lStatus == fLastSettingsStatus)
        return;

      fLastSettingsStatus = lStatus;
      if (lStatus == SettingsStatus.Invalid)
        SettingsChangedInvalid?.Invoke (this, new SettingsChangedEventArgs (true));
      else
        SettingsChangedValid?.Invoke (this, new SettingsChangedEventArgs (false));
      }

    private void  OnSensorPropertyChangedHandler (object pSender, PropertyChangedEventArgs pArgs)
      {
      OnSensorPropertyChanged (pSender, pArgs);
      }

    protected override void  Dispose (bool pDisposing)
      {
      if (pDisposing && fSensor != null)
        fSensor.PropertyChanged -= OnSensorPropertyChangedHandler;

      base.Dispose (pDisposing);
      }
    #endregion // Methods
    }
  }
