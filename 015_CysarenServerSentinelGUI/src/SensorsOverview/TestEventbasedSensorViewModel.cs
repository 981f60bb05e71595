/*
 * Runs a live test of an event-based sensor through a WCF service with a callback channel and
 * shows the received readings in a grid. InitializeTest creates the client proxy, registers
 * ReceiveSensorData as the callback and starts the test. Each reading is added to a set on the UI
 * dispatcher, and the bound rows and columns are rebuilt from the whole set. The column layout is
 * read from an XML file named after the sensor's Guid and cached, and the cancel command writes it
 * back before stopping the test and releasing the proxy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.IO;
using System.Windows.Input;
using System.Windows.Threading;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.SensorsOverview.DataView;
using Cysaren.ServerSentinel.GUI.SensorsOverview;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Cysaren.UI.Commands;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
    public class TestEventbasedSensorViewModel : ObservableObject, IDisposable
    {

        private GridLayout mGridLayout;


        private static readonly ILog mLogger = LogManager.GetLogger<TestEventbasedSensorViewModel>();

        /// <summary>
        /// Captured when the object is constructed, so the view model must be created on the UI
        /// thread for the callback updates to be marshalled there.
        /// </summary>
        private readonly Dispatcher mDispatcher = Dispatcher.CurrentDispatcher;

        private static readonly string mSensorDataPath = Path.Combine(ApplicationSettings.ApplicationDataConfigurationPath, "sensorTest");

        private IEnumerable<ColumnInfo> mColumnHeaderCollection = new Collection<ColumnInfo>();

        /// <summary>
        /// A set, so a reading that compares equal to one already stored adds no new row.
        /// </summary>
        private readonly ICollection<SensorData> mReceivedSensorData = new HashSet<SensorData>();

        private string mSerializationPath;

        private IConfigTestEventbasedService mConfigTestEventbasedServiceProxy;

        private WcfClientProxy<IConfigTestEventbasedService> mWcfClientProxy;

        private ICollection<object> mViewSensorData;

        private string mTitle;

        private readonly ICommand mCancelCommand;


        /// <summary>
        /// Replaced with a new list on every reading instead of being changed in place, so the
        /// setter raises the change notification and the grid reloads.
        /// </summary>
        public ICollection<object> ReceivedSensorData
        {
            get { return mViewSensorData; }
            private set
            {
                mViewSensorData = value;
                OnPropertyChanged("ReceivedSensorData");
            }
        }

        public IEnumerable<ColumnInfo> ColumnHeaderCollection
        {
            get { return mColumnHeaderCollection; }
            private set
            {
                // Skips the notification when the same collection instance is assigned again.
                if (Equals(mColumnHeaderCollection, value))
                    return;
                mColumnHeaderCollection = value;
                OnPropertyChanged(() => ColumnHeaderCollection);
            }
        }

        public string Title
        {
            get { return mTitle; }
            private set { mTitle = value; }
        }

        public ICommand CancelCommand
        {
            get { return mCancelCommand; }
        }


        public TestEventbasedSensorViewModel()
        {
            mCancelCommand = new DelegateCommand(CancelTest);
        }

        /// <summary>
        /// If pSensor is not a Sensor, mSerializationPath and Title stay unset.
        /// </summary>
        public void InitializeTest(IEventbasedSensor pSensor)
        {
            if (!Directory.Exists(mSensorDataPath))
            {
                Directory.CreateDirectory(mSensorDataPath);
            }
            var lSensor = pSensor as Sensor;
            if (lSensor != null)
            {
                mSerializationPath = Path.Combine(mSensorDataPath, lSensor.Guid + ".xml");
                Title = lSensor.Name;
            }
            // Readings sent by the service arrive through ReceiveSensorData, possibly off the UI
            // thread.
            mWcfClientProxy = WcfClientFactory.Create<IConfigTestEventbasedService, IConfigTestCallback>(new ConfigTestCallback(ReceiveSensorData));
            mConfigTestEventbasedServiceProxy = mWcfClientProxy.GetTransparentProxy();
            mConfigTestEventbasedServiceProxy.StartTest(pSensor);
        }

        /// <summary>
        /// The layout is saved before the proxy is stopped. The finally block disposes and clears
        /// the proxy even when StopTest throws, and only WcfClientException is logged; other
        /// exceptions propagate after cleanup.
        /// </summary>
        private void CancelTest()
        {
            IEnumerable<ColumnInfo> lColumns = ColumnHeaderCollection;
            if (lColumns != null && lColumns.IsNotEmpty())
            {
                GridLayout lGridLayout = new GridLayout();
                lGridLayout.ColumnInfoCollection.AddRange(ColumnHeaderCollection);
                lGridLayout.Serialize(mSerializationPath);
            }
            try
            {
                if (mConfigTestEventbasedServiceProxy != null)
                {
                    mConfigTestEventbasedServiceProxy.StopTest();
                }
            }
            catch (WcfClientException lClientException)
            {
                mLogger.Error(lClientException);
            }
            finally
            {
                if (mWcfClientProxy != null)
                {
                    mWcfClientProxy.Dispose();
                }
                mConfigTestEventbasedServiceProxy = null;
                mWcfClientProxy = null;
            }
        }

        private void ReceiveSensorData(SensorData pSensorData)
        {
            // Loaded on the callback thread before dispatching. Only the first successful load
            // touches the file, and later readings reuse the cached layout.
            GridLayout lGridView = DeserializeGridView(mSerializationPath);
            IGenerateSubClassInterface lInterface = pSensorData as IGenerateSubClassInterface;
            if (lInterface != null)
            {
                // Invoke is synchronous, so the callback thread waits until the set and the bound
                // properties are updated.
                mDispatcher.Invoke(new Action(() =>
                {
                    // Stores the generated interface object, then converts the whole set to
                    // expando objects so the grid binds to their dynamic properties.
                    mReceivedSensorData.Add(lInterface.GenerateInterface());
                    IEnumerable<dynamic> lDataSource = ReflectionHelper.ToExpandoObject(mReceivedSensorData);
                    ReceivedSensorData = new List<object>(lDataSource);
                    ColumnHeaderCollection = ReflectionHelper.GetColumnInfoCollection(mReceivedSensorData, lGridView);
                }));
            }
            else
            {
                mDispatcher.Invoke(new Action(() =>
                {
                    // Readings without a generated interface are bound as they are.
                    mReceivedSensorData.Add(pSensorData);
                    ReceivedSensorData = new List<object>(mReceivedSensorData);
                    ColumnHeaderCollection = ReflectionHelper.GetColumnInfoCollection(mReceivedSensorData, lGridView);
                }));
            }
        }

        private GridLayout DeserializeGridView(string pGridViewStream)
        {
            // Returns the cached layout so the file is parsed at most once after it loads
            // successfully.
            if (mGridLayout != null)
                return mGridLayout;
            try
            {
                if (File.Exists(pGridViewStream))
                {
                    mGridLayout = GridLayout.Deserialize(pGridViewStream);
                }
                else
                {
                    mGridLayout = new GridLayout();
                }
            }
            catch (InvalidOperationException lInvalidOperationException)
            {
                // The fresh layout is returned without being cached, so the next reading tries the
                // file again.
                mLogger.WarnFormat("Could not load configuration for sensor {0}. Will create new one.", lInvalidOperationException, Title);
                return new GridLayout();
            }
            return mGridLayout;
        }



        /// <summary>
        /// Standard dispose pattern: the managed proxy is released only when called from Dispose,
        /// and the finalizer path does nothing.
        /// </summary>
        protected virtual void Dispose(bool pDisposing)
        {
            if (!pDisposing)
                return;

            if (mWcfClientProxy != null)
                mWcfClientProxy.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~TestEventbasedSensorViewModel()
        {
            Dispose(false);
        }
    }
}
