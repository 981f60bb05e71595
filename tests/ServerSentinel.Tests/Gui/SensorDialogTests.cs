using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.UserControls;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Components;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.SensorsOverview.DataView;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using Cysaren.ServerSentinel.Wcf;
using ServerSentinel.Tests.Service;
using Xunit;
using Condition = Cysaren.ServerSentinel.Conditions.Condition;
using Timer = System.Windows.Forms.Timer;

namespace ServerSentinel.Tests.Gui
{
	/// <summary>
	/// The GUI's sensor dialogs (G2, G6) and its client of the service's config-test endpoint (G3), created and called
	/// as the GUI's handlers do (015 OpenEditorCommand, ConditionControl, DataTableViewModel, SensorsViewModel) on a
	/// SQLite database opened as ServiceTests opens it, and driven through their controls under Xvfb.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig and the service are one per process.
	public class SensorDialogTests
	{
		#region Helpers

		/// <summary>
		/// Shows a dialog with pShow and runs pSteps one after the other while it is open, each on the tick of a
		/// WinForms timer in the dialog's message loop (where a user's clicks arrive). Each step has a timer of its own,
		/// so when a step opens another modal window (a message box) the next steps run in that window's loop (Mono
		/// does not tick a timer again while its handler runs). Returns what pShow returned.
		/// </summary>
		internal static DialogResult Drive(Func<DialogResult> pShow, params System.Action[] pSteps)
		{
			Exception lError = null;
			int lDone = 0;
			var lTimers = new List<Timer>();

			void Fail(Exception pError)
			{
				lError = lError ?? pError;
				foreach (Form lForm in Application.OpenForms.Cast<Form>().ToList())
					lForm.Close();
			}

			void Schedule(int pStep)
			{
				var lTimer = new Timer { Interval = pStep < pSteps.Length ? 100 : 10000 };
				lTimers.Add(lTimer);
				lTimer.Tick += (pSender, pArgs) =>
				{
					lTimer.Stop();
					if (lError != null)
						return;
					if (pStep == pSteps.Length)
					{
						Fail(new TimeoutException("The dialog stayed open after its last step."));
						return;
					}

					Schedule(pStep + 1);
					try
					{
						pSteps[pStep]();
						lDone++;
					}
					catch (Exception lException)
					{
						Fail(lException);
					}
				};
				lTimer.Start();
			}

			Schedule(0);
			DialogResult lResult = pShow();
			lTimers.ForEach(x => x.Dispose());
			if (lError != null)
				throw new InvalidOperationException("A step of the dialog failed", lError);
			Assert.Equal(pSteps.Length, lDone);
			return lResult;
		}

		/// <summary>The control and all controls below it.</summary>
		private static IEnumerable<Control> All(Control pRoot)
		{
			foreach (Control lChild in pRoot.Controls)
			{
				yield return lChild;
				foreach (Control lGrandChild in All(lChild))
					yield return lGrandChild;
			}
		}

		/// <summary>The one control of type T below pRoot that matches pWhich.</summary>
		private static T Find<T>(Control pRoot, Func<T, bool> pWhich = null) where T : Control
		{
			return All(pRoot).OfType<T>().Single(x => pWhich == null || pWhich(x));
		}

		/// <summary>
		/// A new sensor as the GUI creates one: the instance factory of the "new sensor" menu (CreateTypeBehavior), then
		/// SensorsOverviewModel.CreateSensor (activated, in the root group) without its default condition, which sends
		/// the default mail action this database lacks. Sensor has no constructor, so its rules are set as Sensor.CopyTo
		/// sets them.
		/// </summary>
		private static TSensor NewSensor<TSensor>(WatchConfig pConfig) where TSensor : Sensor
		{
			var lSensor = (TSensor)WatchConfig.InstanceFactory.InstantiateByName(typeof(TSensor).FullName);
			lSensor.State = SensorState.Activated;
			lSensor.ParentGroup = pConfig.GroupRepository.Single();
			lSensor.Timestamp = DateTime.Now;
			return lSensor;
		}

		/// <summary>A new database with a stored file sensor that watches a file of 5 bytes.</summary>
		private static FileSensor StoredFileSensor(out WatchConfig pConfig, out string pFolder)
		{
			pConfig = ServiceTests.CreateDatabase(out pFolder);
			FileSensor lSensor = ServiceTests.NewSensor(pConfig, "file");
			lSensor.ScanPath = Path.Combine(pFolder, "watched.txt");
			File.WriteAllText(lSensor.ScanPath, "12345");
			pConfig.SensorRepository.Add(lSensor);
			return lSensor;
		}

		/// <summary>
		/// The WinForms sensor editor as OpenEditorCommand.OpenSensorEditor opens it for a new sensor: the shared
		/// SensorEditor gets the sensor, is shown modally, and on OK the sensor is stamped and added to the repository.
		/// </summary>
		private static DialogResult OpenSensorEditor(Sensor pSensor, params System.Action[] pSteps)
		{
			SensorEditor.Instance.Sensor = pSensor;
			DialogResult lResult = Drive(() => SensorEditor.Instance.ShowDialog(), pSteps);
			if (lResult == DialogResult.OK)
			{
				pSensor.Timestamp = DateTime.Now;
				WatchConfig.Instance.SensorRepository.Add(pSensor);
			}
			return lResult;
		}

		/// <summary>Clicks "Add condition" in the sensor editor's condition panel (NtuConditionQuickEdit).</summary>
		private static void AddCondition()
		{
			var lQuickEdit = Find<NtuConditionQuickEdit>(SensorEditor.Instance);
			Find<ToolStrip>(lQuickEdit).Items["toolStripButtonAddCondition"].PerformClick();
		}

		/// <summary>The row of the condition panel that edits pCondition.</summary>
		private static NtuControlConditionRelation Row(Condition pCondition)
		{
			return Find<NtuControlConditionRelation>(SensorEditor.Instance, x => x.ConditionToEdit == pCondition);
		}

		/// <summary>Picks an entry of a combo box as a user does: the one whose text is pText.</summary>
		private static void Pick(ComboBox pCombo, string pText)
		{
			pCombo.SelectedIndex = pCombo.Items.Cast<object>().Select(x => x.ToString()).ToList().IndexOf(pText);
			Assert.NotEqual(-1, pCombo.SelectedIndex);
		}

		/// <summary>
		/// Runs pWork on a thread of its own, as the GUI calls the service off its UI thread (Task.Run), and rethrows
		/// its exception. A thread of its own because Mono's net.tcp binding always holds a transaction-flow element,
		/// whose channel factory leaves an ambient transaction scope on the thread that opens it (completed, not
		/// disposed, when the factory closes); database calls on that thread fail afterwards.
		/// </summary>
		internal static void OffThread(System.Action pWork)
		{
			Exception lError = null;
			var lThread = new System.Threading.Thread(() =>
			{
				try
				{
					pWork();
				}
				catch (Exception lException)
				{
					lError = lException;
				}
			});
			lThread.Start();
			lThread.Join();
			if (lError != null)
				throw new InvalidOperationException("The call failed", lError);
		}

		/// <summary>The address of the service's config-test endpoint in the GUI's settings, as its host editor writes it (not saved).</summary>
		private static void UsePort(int pPort)
		{
			Settings.Gui.WcfSettings.ConfigTestUri = new UriBuilder(Settings.Gui.WcfSettings.ConfigTestUri) { Port = pPort }.Uri.ToString();
		}

		/// <summary>
		/// The value that the sensor data viewer's property grid shows for the property pName. (Its SensorData getter
		/// reads null under Mono, whose PropertyGrid gives back the shown object, not the type descriptor around it.)
		/// </summary>
		private static object Shown(SensorDataViewer pViewer, string pName)
		{
			GridItem lRoot = Find<PropertyGrid>(pViewer).SelectedGridItem;
			while (lRoot.Parent != null)
				lRoot = lRoot.Parent;
			return Items(lRoot).Single(x => x.PropertyDescriptor?.Name == pName).Value;
		}

		private static IEnumerable<GridItem> Items(GridItem pItem)
		{
			foreach (GridItem lChild in pItem.GridItems)
			{
				yield return lChild;
				foreach (GridItem lGrandChild in Items(lChild))
					yield return lGrandChild;
			}
		}

		/// <summary>A form that is open, by its type.</summary>
		private static Form OpenForm(Func<Form, bool> pWhich)
		{
			return Application.OpenForms.Cast<Form>().Single(pWhich);
		}

		#endregion

		/// <summary>
		/// G2: a new sensor gets a condition with an action in the sensor editor's condition panel and is saved on OK;
		/// the condition's name and evaluation are then set in the condition editor, as the WPF condition row opens it
		/// (ConditionControl.PART_ConfigureButton_Click), and the sensor is saved again. The GUI opens the WinForms
		/// editor for sensor types with their own editor panel (SensorEditorAttribute); each of those panels begins
		/// with the general settings, which hold the trigger (interval) dialog, a WPF view in an ElementHost that Mono
		/// cannot load, so here the editor gets a ping sensor, which it shows in its property grid (README, GUI).
		/// </summary>
		[Fact]
		public void G2_SensorEditorSavesANewSensorWithItsConditionAndAction()
		{
			WatchConfig lConfig = ServiceTests.CreateDatabase(out string lFolder);
			var lAction = new ActionWriteToFile { Name = "write alert", FilePath = Path.Combine(lFolder, "alert.txt"), MessageTemplate = "alert" };
			lConfig.ActionRepository.Add(lAction);
			PingSensor lSensor = NewSensor<PingSensor>(lConfig);
			Condition lCondition = null;

			Assert.Equal(DialogResult.OK, OpenSensorEditor(lSensor,
				AddCondition,
				() =>
				{
					lCondition = lSensor.Rules.Single();
					NtuControlConditionRelation lRow = Row(lCondition);
					// The row's header holds the list of the sensor data's properties.
					Pick(Find<ComboBox>(lRow, x => x.GetType() == typeof(ComboBox) && x.Parent.Parent == lRow), typeof(PingSensorData).GetProperty("LostPackages").GetDisplayName());
					Find<ConditionOperatorEnumComboBox>(lRow).SelectedEnum = ConditionOperator.GREATER;
					Find<TextBox>(lRow).Text = "50";
					ComboBox lActions = Find<ActionComboBoxExtended>(lRow);
					lActions.DroppedDown = true;
					Pick(lActions, lAction.Name);
					lActions.DroppedDown = false;
				},
				() => SensorEditor.Instance.AcceptButton.PerformClick()));

			// The condition editor on the saved sensor's condition, as the WPF condition row opens it.
			ConditionEditor.Instance.Condition = lCondition;
			Drive(() => ConditionEditor.Instance.ShowDialog(),
				() => Find<TextBox>(ConditionEditor.Instance, x => x.Name == "textBoxName").Text = "packets lost",
				() => Find<RadioButton>(ConditionEditor.Instance, x => x.Name == "radioButtonWarnOnceAfter").Checked = true,
				() => ConditionEditor.Instance.AcceptButton.PerformClick());
			ConditionEditor.Instance.Condition = null;
			lSensor.Timestamp = DateTime.Now;
			lConfig.SensorRepository.Update(lSensor);

			var lSaved = new SensorRepository(lConfig.SessionFactory);
			lSaved.Initialize();
			var lSavedCondition = (ConditionRelation)lSaved.Get(typeof(PingSensor), lSensor.Id).Rules.Single();
			Assert.Equal("LostPackages", lSavedCondition.PropertyName);
			Assert.Equal(ConditionOperator.GREATER, lSavedCondition.Operator);
			Assert.Equal("50", lSavedCondition.Value);
			Assert.Equal("packets lost", lSavedCondition.Name);
			Assert.Equal(-4, lSavedCondition.ConsecutiveMatches);
			Assert.Equal(lAction.Guid, lSavedCondition.AssociatedActions.Single().Guid);
		}

		/// <summary>
		/// G2, the mistake the editor checks before saving: a condition without an action. OK shows the validation
		/// message and keeps the editor open; cancelled, nothing is saved.
		/// </summary>
		[Fact]
		public void G2_SensorEditorRefusesAConditionWithoutAction()
		{
			WatchConfig lConfig = ServiceTests.CreateDatabase(out string lFolder);
			PingSensor lSensor = NewSensor<PingSensor>(lConfig);
			string lTitle = null;

			Assert.Equal(DialogResult.Cancel, OpenSensorEditor(lSensor,
				AddCondition,
				() => SensorEditor.Instance.AcceptButton.PerformClick(),
				() =>
				{
					Form lMessage = OpenForm(x => x != SensorEditor.Instance);
					lTitle = lMessage.Text;
					lMessage.Close();
				},
				() => SensorEditor.Instance.CancelButton.PerformClick()));

			Assert.Equal(new System.Resources.ResourceManager("Jam.ServerSentinel.GUI.Properties.Resources", typeof(SensorEditor).Assembly).GetString("ValidationMessageTitle"), lTitle);
			var lSaved = new SensorRepository(lConfig.SessionFactory);
			lSaved.Initialize();
			Assert.Empty(lSaved);
		}

		/// <summary>
		/// G2, a sensor type with an editor panel of its own that holds the credential selector: the file sensor's panel
		/// (EditSensorFile), as UserControlSensorEditor takes it from the sensor's SensorEditorAttribute, shows the sensor's
		/// credential. Handing the sensor to the editor then stops at the panel's general settings, whose trigger view is
		/// WPF (README, GUI).
		/// </summary>
		[Fact]
		public void G2_FileSensorEditorPanelShowsTheSensorsCredential()
		{
			WatchConfig lConfig = ServiceTests.CreateDatabase(out string lFolder);
			var lCredential = new Credential { DisplayName = "share", Username = "reader" };
			lConfig.CredentialRepository.Add(lCredential);
			FileSensor lSensor = NewSensor<FileSensor>(lConfig);
			lSensor.ScanPath = @"\\fileserver\share\watched.txt";
			lSensor.Credential = lCredential;

			IEditSentinelObject<Sensor> lEditor = typeof(FileSensor).GetCustomAttribute<SensorEditorAttribute>().Editor;
			lEditor.SentinelObject = lSensor;
			Assert.Same(lCredential, Find<CredentialUserControl>((Control)lEditor).SelectedCredential);
		}

		/// <summary>
		/// G6: the data table and chart format a double reading with its property's converter (NullableNumberTypeConverter,
		/// a WPF IValueConverter, does not load under Mono).
		/// </summary>
		[Fact]
		public void G6_ConvertersFormatADoubleReading()
		{
			string lText = Convert.ToString(21.5);
			Assert.Equal(lText, new FormattedNumberTypeConverter().FormatObject(21.5).Value);
			Assert.Equal(lText, new FormattedTemperatureTypeConverter().FormatObject(21.5).Value);
		}

		/// <summary>
		/// G6: the saved data of a sensor the service's scheduled job checked, loaded as the data view loads it
		/// (DataViewModelManager) and shown by the data table's "details" command (DataTableViewModel.ShowDetails)
		/// in the sensor data viewer.
		/// </summary>
		[Fact]
		public void G6_SensorDataViewerShowsTheSavedDataOfACheckedSensor()
		{
			FileSensor lSensor = StoredFileSensor(out WatchConfig lConfig, out string lFolder);
			new SensorJob { SensorGuid = lSensor.Guid }.Execute(null).Wait();

			var lData = SensorDataRepository.Instance.Get(lSensor, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)).Single();
			SensorDataViewer lViewer = null;
			Drive(() =>
				{
					typeof(DataTableViewModel).GetMethod("ShowDetails", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { lData });
					return DialogResult.None;
				},
				() =>
				{
					lViewer = (SensorDataViewer)OpenForm(x => x is SensorDataViewer);
					Assert.Equal(5L, Convert.ToInt64(Shown(lViewer, "Size")));
				},
				() => lViewer.AcceptButton.PerformClick());
		}

		/// <summary>
		/// G3: with the service running (started as ServiceTests starts it), the GUI's client of its config-test endpoint
		/// (WcfClientFactory) checks the stored sensor now (SensorsViewModel.ExecuteRemoteCheckNowAsync) and tests a new
		/// sensor before it is saved (SensorEditorViewModel.TestSensorAsync); each result is shown in the sensor data
		/// viewer.
		/// </summary>
		[Fact]
		public void G3_GuiChecksASensorNowAndTestsItThroughTheService()
		{
			FileSensor lStored = StoredFileSensor(out WatchConfig lConfig, out string lFolder);
			FileSensor lNew = NewSensor<FileSensor>(lConfig);
			lNew.ScanPath = Path.Combine(lFolder, "missing.txt");
			string lUri = Settings.Gui.WcfSettings.ConfigTestUri;
			SensorData lChecked = null, lTested = null;

			try
			{
				ServiceTests.RunService(pPort =>
				{
					ServiceTests.WaitFor(() => ServiceTests.IsListening(pPort), "the config-test endpoint");
					// The GUI's setting of the service's address (not saved), at the path of the service's settings.
					Settings.Gui.WcfSettings.ConfigTestUri = new Uri(new UriBuilder(Uri.UriSchemeNetTcp, "localhost", pPort).Uri, Settings.Service.WcfSettings.ConfigTestUrlPath).ToString();
					OffThread(() =>
					{
						using (WcfClientProxy<IConfigTestService> lClient = WcfClientFactory.Create<IConfigTestService>())
						{
							lClient.Open();
							IConfigTestService lService = lClient.GetTransparentProxy();
							lChecked = lService.CheckNow(lStored.GetType(), lStored.Id, lStored.Guid);
							lTested = lService.Test(lNew);
						}
					});
				});
			}
			finally
			{
				Settings.Gui.WcfSettings.ConfigTestUri = lUri;
			}

			Assert.IsType<FileSensorData>(lChecked);
			Assert.IsType<FileSensorData>(lTested);
			using (var lViewer = new SensorDataViewer { SensorData = lChecked })
			{
				lViewer.Show();
				Assert.Equal(5L, Convert.ToInt64(Shown(lViewer, "Size")));
				Assert.Equal(SensorStatus.OK, Shown(lViewer, "StatusFlag"));
				lViewer.SensorData = lTested;
				Assert.NotEqual(SensorStatus.OK, Shown(lViewer, "StatusFlag"));
			}
		}

		/// <summary>
		/// G3, the mistake the client reports: the service is not running (or the GUI's address is wrong). After its
		/// retries the check fails with the client's explanation, which the sensors view shows as its error notification.
		/// </summary>
		[Fact]
		public void G3_CheckNowWithoutTheServiceSaysItCannotBeReached()
		{
			string lUri = Settings.Gui.WcfSettings.ConfigTestUri;
			try
			{
				UsePort(ConfigTestTests.FreePort());
				var lError = Assert.Throws<InvalidOperationException>(() => OffThread(() =>
				{
					using (WcfClientProxy<IConfigTestService> lClient = WcfClientFactory.Create<IConfigTestService>())
						lClient.Open();
				}));
				var lReason = Assert.IsType<WcfClientExtendedException>(lError.InnerException);
				Assert.Contains(new Uri(Settings.Gui.WcfSettings.ConfigTestUri).Authority, lReason.Reason);
				Assert.False(string.IsNullOrEmpty(lReason.Solution));
			}
			finally
			{
				Settings.Gui.WcfSettings.ConfigTestUri = lUri;
			}
		}
	}
}
