/*
 * Opens a modal editor dialog chosen by the runtime type of the object the command is executed
 * with. The object is first unwrapped from an editable view model, then matched in turn against
 * actions, credentials, devices, sensor groups and sensors. Sensors whose class carries
 * SensorEditorAttribute go through the shared SensorEditor form, which reloads saved sensors and
 * writes them back to the repository on OK; other sensors use SensorEditorView. Either sensor path
 * first refreshes sensors with generated sub-class data by running a test check. The static Open
 * method lets other code open the action editor with condition and sensor context.
 */
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.GUI.ActionsOverview;
using Cysaren.ServerSentinel.GUI.CredentialsView;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.SensorsOverview;
using Cysaren.ServerSentinel.GUI.SensorsOverview.GroupsView;
using Cysaren.ServerSentinel.GUI.Views;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Cysaren.UI.Commands;
using Cysaren.UI.Windows.Input;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Action = Cysaren.ServerSentinel.Actions.Action;
using Condition = Cysaren.ServerSentinel.Conditions.Condition;

namespace Cysaren.ServerSentinel.GUI.Commands
{
    /// <summary>
    /// Open Editor for given Object.
    /// </summary>
    public class OpenEditorCommand : DelegateCommand<Object>
    {
        /// <summary>
        /// Used only by OpenSensor, which logs failed pre-editor checks at debug level.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(OpenEditorCommand));

        /// <summary>
        /// Initialise new instance of command.
        /// </summary>
        public OpenEditorCommand()
            : base(o => OpenAction(o), (o => (o != null)))
        {
        }

        /// <summary>
        /// Run command.
        /// </summary>
        private static async void OpenAction(object o)
        {
            // A wrapper view model is replaced by its EditableObject; if o is not such a wrapper,
            // or EditableObject is null, o itself is edited.
            object editableItem = (o as IEditableViewModel<Object>)?.EditableObject ?? o;

            // The type checks run in this order, so an object matching several is handled by the
            // first match; an object matching none opens no dialog.
            if (editableItem is Action)
            {
                // Owning the dialog by the main window keeps it tied to the application window;
                // ShowDialog blocks until the user closes it.
                ActionEditorView dlgProps = new ActionEditorView
                {
                    Owner = Application.Current.MainWindow,
                    DataContext = new ActionEditorViewModel((Action) editableItem)
                };

                dlgProps.ShowDialog();
            }
            else if (editableItem is CredentialBase)
            {
                CredentialEditor dlgProps = new CredentialEditor
                {
                    Owner = Application.Current.MainWindow, DataContext = new CredentialEditorModel((CredentialBase) editableItem)
                };

                dlgProps.ShowDialog();
            }
            else if (editableItem is IDevice)
            {
                HardwareDeviceEditorView dlgProps = new HardwareDeviceEditorView
                {
                    Owner = Application.Current.MainWindow, DataContext = new HardwareDeviceEditorViewModel((IDevice) editableItem)
                };

                dlgProps.ShowDialog();
            }
            else if (editableItem is SensorGroup)
            {
                GroupEditView dlgProps = new GroupEditView
                {
                    Owner = Application.Current.MainWindow, DataContext = new GroupEditViewModel((SensorGroup) editableItem)
                };

                dlgProps.ShowDialog();
            }
            else if (editableItem is Sensor sensor)
            {
                var sensorToUpdate = sensor;

                // The attribute on the concrete sensor class, not on a base class instance,
                // decides between the Windows Forms editor and the WPF view.
                if (sensorToUpdate.GetType().GetCustomAttribute<DataModel.Attributes.SensorEditorAttribute>() != null)
                {
                    await OpenSensorEditor(sensorToUpdate);
                }
                else
                {
                    SensorEditorViewModel viewModel = new SensorEditorViewModel(sensorToUpdate);

                    // The test run may replace the sensor's SensorData, so it happens before
                    // DataType is read.
                    if (sensorToUpdate.SensorData is DataModel.CodeGeneration.IGenerateSubClassInterface)
                        await OpenSensor(viewModel.Sensor);

                    // DataType reflects the data object after any replacement above, which can be
                    // a generated type.
                    viewModel.DataType = viewModel.Sensor.SensorData.GetType();

                    SensorEditorView dlgProps = new SensorEditorView
                    {
                        Owner = Application.Current.MainWindow,
                        DataContext = viewModel
                    };

                    dlgProps.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Open the action editor with the given condition and sensor context.
        /// </summary>
        public static void Open(Action pAction, Condition pCondition, Sensor pSensor)
        {
            // Sets ConditionContext and SensorContext, which the command's own action branch
            // leaves unset.
            ActionEditorView dlgProps = new ActionEditorView
            {
                DataContext = new ActionEditorViewModel(pAction)
                {
                    ConditionContext = pCondition,
                    SensorContext = pSensor
                },
                Owner = Application.Current.MainWindow
            };

            dlgProps.ShowDialog();
        }

        private static async Task OpenSensor(Sensor sensor)
        {
            try
            {
                using CursorSwitch cursorSwitch = new CursorSwitch();
                // With the service feature enabled the test runs remotely through the config test
                // service; otherwise the sensor checks itself locally.
                if (Jam.FeatureToggling.FeatureToggle.IsEnabled(Cysaren.DataModel.SentinelFeature.Wcf))
                {
                    using var wcfClient = WcfClientFactory.Create<IConfigTestService>();
                    // No retries, so an unreachable service fails at once into the catch below
                    // instead of delaying the editor.
                    wcfClient.Retries = 0;

                    // Opening and the Test call run on the thread pool, so the UI thread stays
                    // responsive while they are awaited.
                    var task = Task.Run(() => wcfClient.Open());

                    await task;

                    var proxy = wcfClient.GetTransparentProxy();

                    var data = await Task.Run(() => proxy.Test(sensor));

                    // Returned data implementing the generator interface is swapped for the object
                    // GenerateInterface produces before being stored on the sensor.
                    if (data is DataModel.CodeGeneration.IGenerateSubClassInterface generate)
                        data = generate.GenerateInterface();

                    sensor.SensorData = data;
                }
                else
                {
                    sensor.Check();
                }
            }
            catch (Exception x)
            {
                // Failures are swallowed, so the editor still opens with whatever data the sensor
                // already had.
                _Log.Debug("Exception while making a check before opening editor.", x);
            }
        }

        private static async Task OpenSensorEditor(Sensor sensor)
        {
            // Reload existing sensors to always get fresh data
            if (sensor.Id != -1)
            {
                // An Id of -1 marks a sensor not yet stored; a stored one is replaced by a fresh
                // copy from the repository, and that copy is what gets edited and saved.
                sensor = WatchConfig.Instance.SensorRepository.Get(sensor.GetType(), sensor.Id);
            }

            if (sensor.SensorData is DataModel.CodeGeneration.IGenerateSubClassInterface)
                await OpenSensor(sensor);

            // SensorEditor is a shared instance, so its Sensor must be set before every
            // ShowDialog.
            SensorEditor.Instance.Sensor = sensor;

            // Wpf32Window wraps the WPF main window so it can own this Windows Forms dialog.
            var dialogResult = SensorEditor.Instance.ShowDialog(new Wpf32Window(Application.Current.MainWindow));
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Only an OK result stamps and persists the sensor; any other result leaves the
                // repository untouched.
                sensor.Timestamp = DateTime.Now;

                // Unstored sensors are added and stored ones updated, matching the reload rule
                // above.
                if (sensor.Id == -1)
                {
                    WatchConfig.Instance.SensorRepository.Add(sensor);
                }
                else
                {
                    WatchConfig.Instance.SensorRepository.Update(sensor);
                }
            }
        }
    }
}
