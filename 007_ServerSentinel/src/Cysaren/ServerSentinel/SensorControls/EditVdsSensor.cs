using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.UserControls;
using Jam.Forms;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.VDS;

namespace Cysaren.ServerSentinel.SensorControls
{
    /// <summary>
    /// Control for editing <see cref="VDSSensor">VDSSensors</see>.
    /// </summary>
    public partial class EditVDSSensor : EditExtendedSensor
    {
        #region Properties
        /// <summary>
        /// Gets the <see cref="VDSSensor"/> associated with this <see cref="EditExtendedSensor"/>.
        /// </summary>
        private VDSSensor Sensor
        {
            // Null when the edited object is not a VDSSensor, so callers that may run before a
            // sensor is set must check for that.
            get { return SentinelObject as VDSSensor; }
        }

        public override Control[] SentinelControls
        {
            get
            {
                // Builds a new array each time, keeping the base controls in order and putting the
                // options panel last; with three base controls the panel is at index 3.
                var controlList = new Control[base.SentinelControls.Length + 1];
                Array.Copy(base.SentinelControls, controlList, base.SentinelControls.Length);
                controlList[controlList.Length - 1] = VDSSensorOptionsPanel;
                return controlList;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs the <c>EditVDSSensor</c>
        /// </summary>
        public EditVDSSensor()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Delagate Overrides
        /// <summary>
        /// This function treats all property changes and initalizes the controls if necessary.
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pEventArgs"></param>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pEventArgs)
        {
            base.OnSensorPropertyChanged(pSender, pEventArgs);
            // Setting the combo box and list below raises UI change events; the flag keeps those
            // from being written back to the sensor as user edits.
            SuppressUiChangeEvents = true;
            try
            {
                // "initial" marks the first load of the sensor, so the host selection and object
                // list are filled then as well as on each host change.
                if (pEventArgs.PropertyName.Equals("Host", StringComparison.CurrentCultureIgnoreCase) ||
                    pEventArgs.PropertyName.Equals("initial", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (string.IsNullOrEmpty(Sensor.Host))
                    {
                        // An empty host falls back to the first entry, which assumes the combo box
                        // has at least one item.
                        serverComputerComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        serverComputerComboBox.Text = Sensor.Host;
                    }

                    // Stays disabled until the load finishes, so the host cannot change while
                    // objects for the previous host are still being queried.
                    serverComputerComboBox.Enabled = false;
                    _listView.Items.Clear();

                    // A second call while a load is running is skipped, so a host change during a
                    // load does not start a new query.
                    if (!_loadVdsWorker.IsBusy)
                    {
                        _loadVdsWorker.RunWorkerAsync();
                    }
                }

                if (pEventArgs.PropertyName.Equals("initial", StringComparison.CurrentCultureIgnoreCase))
                {
                    credentialUserControl.SelectedCredential = Sensor.Credential;
                }
            }
            finally
            {
                SuppressUiChangeEvents = false;
            }
        }

        /// <summary>
        /// Handles the user change through ui, validates the controls and applies the source 
        /// changes to the sensor.
        /// </summary>
        /// <param name="pSender">The control that fired this event.</param>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);
            // Runs after the base handler, so the base still sees events that are ignored here
            // while the controls are being filled or no sensor is set.
            if (SuppressUiChangeEvents || Sensor == null)
                return;

            if (pSender == serverComputerComboBox)
            {
                Sensor.Host = serverComputerComboBox.Text;
            }

            if (pSender == credentialUserControl)
            {
                Sensor.Credential = credentialUserControl.SelectedCredential;
            }
        }

        /// <summary>
        /// Handles those change events that apply to controls which are used to change editable settings in the control.
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pEventArgs"></param>
        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pEventArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pEventArgs);
        }
        #endregion

        #region Private method/handler
        private void _listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Items added by the load arrive already checked, and this guard keeps them from being
            // added to ObservedObjects a second time.
            if (SuppressUiChangeEvents)
                return;

            var checkedItem = e.Item as ObservableListItem;
            if (checkedItem == null)
                return;

            if (checkedItem.Checked)
            {
                // Children follow the parent's checkbox, so unticking a parent also drops children
                // that were also ticked on their own rows.
                Sensor.ObservedObjects.Add(checkedItem.Observable);

                // Make sure to also observe the children
                foreach (VDSSensor_Observable childObservables in checkedItem.Observable.ChildObservables)
                {
                    Sensor.ObservedObjects.Add(childObservables);
                }
            }
            else
            {
                Sensor.ObservedObjects.Remove(checkedItem.Observable);
                foreach (VDSSensor_Observable childObservables in checkedItem.Observable.ChildObservables)
                {
                    Sensor.ObservedObjects.Remove(childObservables);
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread, so it must not touch controls; the object list goes back through
        /// e.Result.
        /// </summary>
        private void _loadVdsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            using (new CursorSwitch())
            {
                e.Result = Sensor.QueryAllObservableItems();
            }
        }

        private void _loadVdsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The item checks set here come from the sensor's saved state and must not count as
            // user changes.
            SuppressUiChangeEvents = true;
            try
            {
                if (e.Error == null)
                {
                    // Any other result type, or null, leaves the list empty without showing an
                    // error.
                    var result = e.Result as System.Collections.Generic.IList<VDSSensor_Observable>;
                    if (result != null)
                    {
                        // We're dealing here with a lot of items in the list. To preven flickering 
                        // lets do that in a loop but without sorting after each added item. We just 
                        // pass the completed list.
                        var vdsItems = new ObservableListItem[result.Count];
                        for (int i = 0; i < result.Count; i++)
                        {
                            vdsItems[i] = new ObservableListItem(result[i]);
                            vdsItems[i].Checked = Sensor.IsObjectObserved(result[i]);
                        }

                        // Finally add them.
                        _listView.Items.AddRange(vdsItems);

                        // Columns are sized only once there is content, so an empty result keeps
                        // the designer widths.
                        if (_listView.Items.Count > 0)
                        {
                            // Resize the columns according to their initial content
                            _listView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
                            _listView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
                            _listView.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
                        }
                    }
                }
                else
                {
                    // Runs even when the query fails, so the user can pick another host
                    // afterwards.
                    MessageBox.Show(VDSSensorResources.CouldNotQueryObjectsGUI + e.Error.Message);
                }
            }
            finally
            {
                // Done in finally so a failure while filling the list still re-enables host
                // selection and clears the suppress flag.
                serverComputerComboBox.Enabled = true;
                SuppressUiChangeEvents = false;
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}

/// <summary>
/// List row for one observable: first column is the friendly name, then additional information,
/// then the child names.
/// </summary>
sealed class ObservableListItem : ListViewItem
{
    #region Properties
    /// <summary>
    /// Gets the observerable VDS object that this ListViewItem represents.
    /// </summary>
    public VDSSensor_Observable Observable { get; set; }
    #endregion

    #region Constructor
    public ObservableListItem(VDSSensor_Observable pVdsObservable) : base(pVdsObservable.FriendlyName)
    {
        Observable = pVdsObservable;
        SubItems.Add(pVdsObservable.AdditionalInformation);

        // Child names are joined with ", "; children "C:" and "D:" give "C:, D:", and no children
        // gives an empty column.
        var childs = string.Empty;
        for (int i = 0; i < pVdsObservable.ChildObservables.Count; i++)
        {
            if (i > 0)
            {
                childs += ", ";
            }
            childs += pVdsObservable.ChildObservables[i].FriendlyName;
        }
        SubItems.Add(childs);
    }
    #endregion
}
