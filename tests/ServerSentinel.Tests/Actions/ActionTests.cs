using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using ServerSentinel.Tests.Service;
using Xunit;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace ServerSentinel.Tests.Actions
{
	/// <summary>
	/// The core's actions (C24–C30; C23 NetSend is Windows only) and its template engine (C8). Each action is created
	/// as the GUI creates one and set up as its editor leaves it, attached to a condition of a sensor and fired as the
	/// service fires it: the scheduler's SensorJob runs the sensor's check, its conditions and their actions, and
	/// writes the action log. The sensor is a FileSensor without a path, whose check reports WARNING; the condition
	/// matches any status but OK.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig and its database are one per process.
	public class ActionTests : IClassFixture<ActionTests.Database>
	{
		/// <summary>
		/// The database of these tests, opened once as the service opens it; each test has its own sensor.
		/// </summary>
		public class Database
		{
			public WatchConfig Config { get; } = ServiceTests.CreateDatabase(out string lFolder);
		}

		private readonly WatchConfig mConfig;

		/// <summary>
		/// The folder of this test's files.
		/// </summary>
		private readonly string mFolder = Path.Combine(Path.GetTempPath(), "actions-" + Guid.NewGuid().ToString("N"));

		public ActionTests(Database pDatabase)
		{
			mConfig = pDatabase.Config;
			Directory.CreateDirectory(mFolder);
		}

		/// <summary>
		/// A new action as the GUI's create command makes one (CreateTypeBehavior: InstanceFactory.InstantiateByName,
		/// which also sets up its initial values), named as the user names it.
		/// </summary>
		private static T NewAction<T>(string pName) where T : Action
		{
			var lAction = (T)WatchConfig.InstanceFactory.InstantiateByName(typeof(T).FullName);
			lAction.Name = pName;
			return lAction;
		}

		/// <summary>
		/// Saves the actions and a sensor whose condition ("not OK") runs them, in this order.
		/// </summary>
		private FileSensor SensorWith(params Action[] pActions)
		{
			FileSensor lSensor = ServiceTests.NewSensor(mConfig, "disk");
			var lCondition = new ConditionRelation
			{
				Name = "not OK",
				PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString(),
				Criterion = new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Inequality, new ConstantOperand(SensorStatus.OK.ToString()))
			};
			foreach (Action lAction in pActions)
			{
				mConfig.ActionRepository.Add(lAction);
				lCondition.AssociatedActions.Add(lAction);
			}
			lSensor.Rules.Add(lCondition);
			mConfig.SensorRepository.Add(lSensor);
			return lSensor;
		}

		/// <summary>
		/// One scheduled check of the sensor, as the service's scheduler runs it.
		/// </summary>
		private static void Fire(Sensor pSensor)
		{
			new SensorJob { SensorGuid = pSensor.Guid }.Execute(null).Wait();
		}

		/// <summary>
		/// The action log's entries of the sensor.
		/// </summary>
		private static IEnumerable<ActionLog> LogEntries(Sensor pSensor)
		{
			return ActionLogRepository.Get().Where(i => i.SensorId == pSensor.Id);
		}

		/// <summary>
		/// Fires the action once through a new sensor and returns its entry in the action log.
		/// </summary>
		private ActionLog FireOnce(Action pAction)
		{
			FileSensor lSensor = SensorWith(pAction);
			Fire(lSensor);
			return LogEntries(lSensor).Single();
		}

		/// <summary>
		/// An executable shell script in the test's folder.
		/// </summary>
		private string Script(string pBody)
		{
			string lScript = Path.Combine(mFolder, "program.sh");
			File.WriteAllText(lScript, "#!/bin/sh\n" + pBody + "\n");
			Process.Start("chmod", "+x " + lScript).WaitForExit();
			return lScript;
		}

		[Fact]
		public void C8_TemplateVariablesAreFilledInTheMessage()
		{
			var lAction = NewAction<ActionWriteToFile>("write");
			lAction.FilePath = Path.Combine(mFolder, "message.txt");
			// The sensor's name, its data's status and the condition's name; the engine checks no variable, so an
			// unknown one is left as written.
			lAction.MessageTemplate = "[$Name$] is [$StatusFlag$] ([$ConditionName$]) [$Unknown$]";

			ActionLog lEntry = FireOnce(lAction);

			Assert.Equal("disk is Warning (not OK) [$Unknown$]", File.ReadAllText(lAction.FilePath));
			Assert.Equal(ActionResultTypes.OK, lEntry.ResultType);
			// The variable of the data's full HTML form names the source that the engine fills with that form.
			Assert.Equal("[$SensorDataHTML$]", SensorData.SensorDataHTMLVariableName);
		}

		[Fact]
		public void C24_ExecuteProgramRunsTheCommandWithItsArguments()
		{
			string lOutput = Path.Combine(mFolder, "arguments.txt");
			var lAction = NewAction<ActionExecute>("run");
			lAction.Filename = Script("echo \"$@\" > '" + lOutput + ".new' && mv '" + lOutput + ".new' '" + lOutput + "'");
			lAction.Arguments = "[$Name$] [$StatusFlag$]";

			ActionLog lEntry = FireOnce(lAction);

			// The editor does not offer WaitForExit: the program is started and not waited for.
			ServiceTests.WaitFor(() => File.Exists(lOutput), "the program's output");
			Assert.Equal("disk Warning", File.ReadAllText(lOutput).Trim());
			Assert.Equal(ActionResultTypes.OK, lEntry.ResultType);
			Assert.Contains(lAction.Filename, lEntry.ActionDescription);
		}

		[Fact]
		public void C24_ExecuteProgramReportsAnExitCodeOtherThanZero()
		{
			var lAction = NewAction<ActionExecute>("run");
			lAction.Filename = Script("echo 'disk full' >&2; exit 3");
			// Only a waited-for program's exit code and error output are read; the editor hides WaitForExit, an
			// imported or stored action may have it set.
			lAction.WaitForExit = true;

			ActionLog lEntry = FireOnce(lAction);

			Assert.Equal(ActionResultTypes.Error, lEntry.ResultType);
			Assert.Contains("exit code 3", lEntry.ErrorMessage);
			Assert.Contains("disk full", lEntry.ErrorMessage);
		}

		[Fact]
		public void C24_ExecuteProgramThatCannotBeStartedIsLoggedAndTheDataSaved()
		{
			var lAction = NewAction<ActionExecute>("run");
			lAction.Filename = Path.Combine(mFolder, "no such program");
			FileSensor lSensor = SensorWith(lAction);

			// The action throws; the sensor's action-error report (its hidden format text reads "") goes on.
			Fire(lSensor);

			ActionLog lEntry = LogEntries(lSensor).Single();
			Assert.Equal(ActionResultTypes.Error, lEntry.ResultType);
			Assert.Contains("no such program", lEntry.ErrorMessage);
			Assert.Equal(SensorStatus.WARNING, SensorDataRepository.Instance.Get(lSensor, 10).Single().StatusFlag);
		}

		[Fact]
		public void C3_RelationConditionWithoutCriterionRunsItsActions()
		{
			var lAction = NewAction<ActionWriteToFile>("write");
			lAction.FilePath = Path.Combine(mFolder, "alert.txt");
			mConfig.ActionRepository.Add(lAction);
			// A new disk sensor with its default condition (a relation without criterion or name), as the GUI creates it,
			// given a threshold it meets and the action.
			var lSensor = new DiskSensor { Name = "disk", Path = mFolder, ParentGroup = mConfig.GroupRepository.Single(), State = SensorState.Activated, Timestamp = DateTime.Now };
			var lCondition = (ConditionRelation)lSensor.CreateDefaultCondition();
			lCondition.Value = "101";
			lCondition.AssociatedActions.Clear();
			lCondition.AssociatedActions.Add(lAction);
			lSensor.Rules.Add(lCondition);
			mConfig.SensorRepository.Add(lSensor);

			Fire(lSensor);

			Assert.True(File.Exists(lAction.FilePath));
			Assert.Equal(ActionResultTypes.OK, LogEntries(lSensor).Single().ResultType);
			Assert.Single(SensorDataRepository.Instance.Get(lSensor, 10));
		}

		/// <summary>
		/// A peer on a free loopback port that serves one connection with pServe.
		/// </summary>
		private static Task<T> Peer<T>(out int pPort, Func<StreamReader, StreamWriter, T> pServe)
		{
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			pPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
			return Task.Run(() =>
			{
				try
				{
					using (TcpClient lClient = lListener.AcceptTcpClient())
					using (var lReader = new StreamReader(lClient.GetStream()))
					using (var lWriter = new StreamWriter(lClient.GetStream()) { AutoFlush = true })
						return pServe(lReader, lWriter);
				}
				finally
				{
					lListener.Stop();
				}
			});
		}

		[Fact]
		public void C25_OpenWebsiteRequestsTheUrl()
		{
			// The web server answers one request and keeps its request line.
			Task<string> lServer = Peer(out int lPort, (pReader, pWriter) =>
			{
				string lRequest = pReader.ReadLine();
				while (pReader.ReadLine().Length > 0)
				{
				}
				pWriter.Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
				return lRequest;
			});
			var lAction = NewAction<ActionOpenWebsite>("website");
			lAction.Url = "http://127.0.0.1:" + lPort + "/alert?sensor=[$Name$]&status=[$ConditionName$]";

			ActionLog lEntry = FireOnce(lAction);

			Assert.True(lServer.Wait(TimeSpan.FromSeconds(10)));
			// The inserted values are escaped for the URL.
			Assert.Equal("GET /alert?sensor=disk&status=not%20OK HTTP/1.1", lServer.Result);
			Assert.Equal(ActionResultTypes.OK, lEntry.ResultType);

			// A server that asks for a login gets the action's credential.
			var lCredential = new Credential { DisplayName = "web", Username = "admin", PasswordPlain = "secret" };
			mConfig.CredentialRepository.Add(lCredential);
			using (var lWeb = new HttpListener { AuthenticationSchemes = AuthenticationSchemes.Basic })
			{
				lPort = ConfigTestTests.FreePort();
				lWeb.Prefixes.Add("http://127.0.0.1:" + lPort + "/");
				lWeb.Start();
				// Only a request with a login reaches the listener's caller; the others are refused.
				Task<string> lLogin = lWeb.GetContextAsync().ContinueWith(pContext =>
				{
					pContext.Result.Response.Close();
					var lIdentity = (HttpListenerBasicIdentity)pContext.Result.User.Identity;
					return lIdentity.Name + ":" + lIdentity.Password;
				});
				lAction = NewAction<ActionOpenWebsite>("website");
				lAction.Url = "http://127.0.0.1:" + lPort + "/alert";
				lAction.Credential = lCredential;

				FireOnce(lAction);

				Assert.True(lLogin.Wait(TimeSpan.FromSeconds(10)));
				Assert.Equal("admin:secret", lLogin.Result);
			}
		}

		[Fact]
		public void C25_OpenWebsiteReportsAnUnreachableServer()
		{
			var lAction = NewAction<ActionOpenWebsite>("website");
			lAction.Url = "http://127.0.0.1:" + ConfigTestTests.FreePort() + "/alert";

			ActionLog lEntry = FireOnce(lAction);

			Assert.Equal(ActionResultTypes.Error, lEntry.ResultType);
		}

		[Fact]
		public void C26_WriteToFileAppendsTheMessage()
		{
			var lAction = NewAction<ActionWriteToFile>("append");
			lAction.FilePath = Path.Combine(mFolder, "alerts.txt");
			lAction.OverwriteFile = false;
			lAction.MessageTemplate = "[$Name$] alert\n";
			File.WriteAllText(lAction.FilePath, "earlier\n");
			FileSensor lSensor = SensorWith(lAction);

			Fire(lSensor);
			Fire(lSensor);

			Assert.Equal("earlier\ndisk alert\ndisk alert\n", File.ReadAllText(lAction.FilePath));
			Assert.Equal(2, LogEntries(lSensor).Count(i => i.ResultType == ActionResultTypes.OK));
		}

		[Fact]
		public void C26_WriteToFileReportsAPathThatCannotBeWritten()
		{
			var lAction = NewAction<ActionWriteToFile>("write");
			lAction.FilePath = Path.Combine(mFolder, "no such folder", "alerts.txt");

			ActionLog lEntry = FireOnce(lAction);

			Assert.Equal(ActionResultTypes.Error, lEntry.ResultType);
			Assert.Contains("no such folder", lEntry.ErrorMessage);
		}

		[Fact]
		public void C27_TcpScriptSendsEachLineAndCollectsTheReplies()
		{
			// The peer greets, then answers each line it receives.
			Task<List<string>> lPeer = Peer(out int lPort, (pReader, pWriter) =>
			{
				var lReceived = new List<string>();
				pWriter.WriteLine("ready");
				for (string lLine; (lLine = pReader.ReadLine()) != null; )
				{
					lReceived.Add(lLine);
					pWriter.WriteLine("ok " + lLine);
				}
				return lReceived;
			});
			var lAction = NewAction<ActionTCP>("script");
			lAction.Host = "127.0.0.1";
			lAction.Port = lPort;
			// A delay line makes the action sleep, then it is sent as well.
			lAction.Commands = string.Join(Environment.NewLine, "hello", "Perform delay for|100", "bye");
			lAction.WaitForInput = true;
			// The time the action waits for replies after each line.
			lAction.Delay = 100;

			ActionLog lEntry = FireOnce(lAction);

			Assert.True(lPeer.Wait(TimeSpan.FromSeconds(10)));
			Assert.Equal(new[] { "hello", "Perform delay for|100", "bye" }, lPeer.Result);
			// The first line of the result is the action's own heading.
			Assert.Equal(new[] { "ready", "ok hello", "ok Perform delay for|100", "ok bye" }, lAction.Result.Cast<string>().Skip(1));
			Assert.Equal(ActionResultTypes.OK, lEntry.ResultType);

			// The simple run returns the second word of the fourth line, empty when that line has none.
			Peer(out lPort, (pReader, pWriter) =>
			{
				pWriter.WriteLine("ready");
				for (string lLine; (lLine = pReader.ReadLine()) != null; )
					pWriter.WriteLine(lLine);
				return 0;
			});
			lAction.Port = lPort;
			Assert.Equal(string.Empty, lAction.PerformSimpleTCPCommandsWithResult(new Jam.Utils.StringCollectionEx { "hello", "bye" }));
			Assert.Equal(new[] { "ready", "hello", "bye" }, lAction.Result.Cast<string>().Skip(1));
		}

		/// <summary>
		/// The power socket's device, saved as the GUI's device editor saves it, with its credential.
		/// </summary>
		private Netio230B NewDevice(int pPort)
		{
			var lCredential = new Credential { DisplayName = "netio", Username = "admin", PasswordPlain = "secret" };
			mConfig.CredentialRepository.Add(lCredential);
			var lDevice = (Netio230B)WatchConfig.InstanceFactory.InstantiateByName(typeof(Netio230B).FullName);
			lDevice.Name = "netio";
			lDevice.ConnectionMode = Netio230BConnectionMode.Tcp;
			lDevice.Host = "127.0.0.1";
			lDevice.Port = pPort;
			lDevice.Credential = lCredential;
			mConfig.HardwareDeviceRepository.Add(lDevice);
			return lDevice;
		}

		private static ActionNetworkPowerSocket NewPowerSocketAction(Netio230B pDevice)
		{
			var lAction = NewAction<ActionNetworkPowerSocket>("power");
			lAction.Device = pDevice;
			lAction.PowerSocket1 = SwitchPowerOperations.On;
			lAction.PowerSocket2 = SwitchPowerOperations.Off;
			lAction.PowerSocket4 = SwitchPowerOperations.On;
			return lAction;
		}

		[Fact]
		public void C28_NetworkPowerSocketSwitchesTheDevicesSockets()
		{
			// The device stand-in (stubs/Netio230B) on a free port, with its sockets off, on, on, off.
			var lStart = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Netio230B.exe") + "\" 0 admin secret 0110")
			{
				UseShellExecute = false, RedirectStandardOutput = true
			};
			using (Process lNetio = Process.Start(lStart))
			{
				try
				{
					string lListening = lNetio.StandardOutput.ReadLine();
					int lPort = int.Parse(lListening.Substring(lListening.LastIndexOf(':') + 1));
					Netio230B lDevice = NewDevice(lPort);

					ActionLog lEntry = FireOnce(NewPowerSocketAction(lDevice));

					// Socket 1 switched on, 2 off, 3 left as it was, 4 on.
					Assert.Equal(new[] { SwitchPowerOperations.On, SwitchPowerOperations.Off, SwitchPowerOperations.On, SwitchPowerOperations.On },
						lDevice.GetPortStatuses());
					Assert.Equal(ActionResultTypes.OK, lEntry.ResultType);
				}
				finally
				{
					lNetio.Kill();
				}
			}
		}

		[Fact]
		public void C28_NetworkPowerSocketReportsAnUnreachableDevice()
		{
			ActionLog lEntry = FireOnce(NewPowerSocketAction(NewDevice(ConfigTestTests.FreePort())));

			Assert.Equal(ActionResultTypes.Error, lEntry.ResultType);
		}

		[Fact]
		public void C29_SetStatusSetsTheSavedStatus()
		{
			var lAction = NewAction<ActionSetStatus>("set status");
			lAction.StatusToSet = SensorStatus.ERROR;
			FileSensor lSensor = SensorWith(lAction);
			// A subscriber of each new result (as SensorDataViewer subscribes to the sensor) that reads the status text
			// when it changes.
			var lStatusSeen = new List<string>();
			lSensor.PropertySensorDataChanged += (pSender, pArgs) => lSensor.SensorData.PropertyChanged += (pData, pChange) => lStatusSeen.Add(((SensorData)pData).Status);

			Fire(lSensor);

			// The check reported WARNING.
			SensorData lSaved = SensorDataRepository.Instance.Get(lSensor, 10).Single();
			Assert.Equal(SensorStatus.ERROR, lSaved.StatusFlag);
			Assert.Equal(ActionResultTypes.OK, LogEntries(lSensor).Single().ResultType);
			// The action wrote its description into the status text; the subscriber read it on the last change.
			Assert.Equal(lSaved.Status, lStatusSeen.Last());
		}

		[Fact]
		public void C30_DontSaveAndDontExecuteStopTheSaveAndTheFollowingActions()
		{
			var lWrite = NewAction<ActionWriteToFile>("write");
			lWrite.FilePath = Path.Combine(mFolder, "alert.txt");
			FileSensor lSensor = SensorWith(NewAction<ActionDontSave>("don't save"), NewAction<ActionDontExecute>("don't execute"), lWrite);

			Fire(lSensor);

			Assert.Empty(SensorDataRepository.Instance.Get(lSensor, 10));
			Assert.False(File.Exists(lWrite.FilePath));
			Assert.Equal(new[] { "don't execute", "don't save" }, LogEntries(lSensor).Select(i => i.ActionName).OrderBy(i => i));
		}
	}
}
