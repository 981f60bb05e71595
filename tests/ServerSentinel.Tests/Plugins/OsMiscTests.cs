using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GSM;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Xunit;

namespace ServerSentinel.Tests.Plugins
{
	/// <summary>
	/// Runs the plug-ins as the service does: the service's folder (the repository's bin, ../../../bin from the
	/// tests' folder) is the current directory, from whose Libraries/ WatchConfig's LibraryManager loads them, on a
	/// fresh SQLite database; one per test class (the classes of the WatchConfig collection run one after another).
	/// </summary>
	public sealed class PluginHost
	{
		internal static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin"));

		static PluginHost()
		{
			// The plug-ins and the stand-ins they use are in the service's folder, not beside the tests: what the
			// tests' folder lacks is loaded from there (a plug-in from Libraries/, where LibraryManager loads it).
			AppDomain.CurrentDomain.AssemblyResolve += (pSender, pArgs) =>
			{
				string lName = new AssemblyName(pArgs.Name).Name + ".dll";
				string lFile = new[] { Bin, Path.Combine(Bin, "Libraries") }.Select(pFolder => Path.Combine(pFolder, lName)).FirstOrDefault(File.Exists);
				return lFile == null ? null : Assembly.LoadFrom(lFile);
			};
		}

		/// <summary>
		/// WatchConfig as the service creates it, with the plug-ins, on a new database (as ServiceTests.CreateDatabase,
		/// but in the service's folder). It is created before a test method is compiled (they name plug-in types),
		/// after the assemblies' resolver above.
		/// </summary>
		public PluginHost()
		{
			string lFolder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(lFolder);
			// The file of the stored database settings is named by a hidden (blanked) literal, so the test hands its
			// settings in itself; SensorDataRepository keeps the session factory of an earlier database.
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")));
			typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);
			// The product's own switch: WatchConfig.IsService reads the entry assembly's name, the test runner's here.
			WatchConfig.WatchConfigTestEnvironment = true;
			Environment.CurrentDirectory = Bin;
			Config = WatchConfig.CreateInstance();
			Config.GroupRepository.Initialize();
		}

		internal WatchConfig Config { get; }

		/// <summary>
		/// A sensor and its matched condition (with a criterion, as the condition editor leaves it) that fire an
		/// action: what the service's ProcessConditions hands to Action.Execute.
		/// </summary>
		internal static Condition Fire(out Sensor pSensor)
		{
			pSensor = new FileSensor { Name = "file" };
			return new ConditionRelation
			{
				Name = "not OK",
				Criterion = new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Inequality, new ConstantOperand("OK"))
			};
		}
	}

	/// <summary>
	/// The OS plug-in's write-event-log (O4) and SMS (O6) actions and the Misc plug-in's xAP sensor (X1).
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig is one per process.
	public class OsMiscTests : IClassFixture<PluginHost>
	{
		private readonly WatchConfig mConfig;

		public OsMiscTests(PluginHost pHost)
		{
			mConfig = pHost.Config;
		}

		[Fact]
		public void O4_WriteEventLogActionWritesAnEntryToTheLocalEventLog()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			// Mono's event log kept in files, in a folder of the test.
			string lLogs = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + lLogs);
			try
			{
				// As the action's editor leaves it: this computer, the entry type, the message.
				var lAction = new ActionWriteEventLog { Name = "event log", UncHost = "localhost", EventLogEntryType = EventLogEntryType.Warning, MessageTemplate = "disk full" };
				Assert.Equal(ActionResultTypes.OK, lAction.Execute(lSensor, lCondition).Type);

				EventLogEntry lEntry = new EventLog(EventLog.LogNameFromSourceName("ServerSentinel", ".")).Entries.Cast<EventLogEntry>().Single();
				Assert.Equal("ServerSentinel", lEntry.Source);
				Assert.Equal(EventLogEntryType.Warning, lEntry.EntryType);
				Assert.Equal("disk full", lEntry.Message);
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
			}
		}

		[Fact]
		public void O4_WriteEventLogActionReportsALogItCannotWrite()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			// The event log's folder is a file.
			string lLogs = Path.GetTempFileName();
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + lLogs);
			try
			{
				var lAction = new ActionWriteEventLog { Name = "event log", UncHost = "localhost", MessageTemplate = "disk full" };
				Assert.Equal(ActionResultTypes.Error, lAction.Execute(lSensor, lCondition).Type);
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
			}
		}

		/// <summary>
		/// A GSM modem on a pseudo-terminal: the GsmComm stand-in opens its slave side as the modem's serial port,
		/// the test answers on the master side: OK to every command, the prompt to AT+CMGS, after which it takes the
		/// PDU up to Ctrl-Z and confirms it.
		/// </summary>
		private sealed class PtyModem : IDisposable
		{
			private const int ReadWriteNoControllingTerminal = 2 | 0x100; // O_RDWR | O_NOCTTY
			private readonly int mMaster;
			private readonly int mSlave;

			public PtyModem()
			{
				mMaster = posix_openpt(ReadWriteNoControllingTerminal);
				Assert.True(mMaster >= 0 && grantpt(mMaster) == 0 && unlockpt(mMaster) == 0);
				Port = Marshal.PtrToStringAnsi(ptsname(mMaster));
				// The port set up as a modem's (raw, no echo), kept open: without a slave the master reads nothing.
				mSlave = open(Port, ReadWriteNoControllingTerminal);
				var lTermios = new byte[256];
				Assert.True(tcgetattr(mSlave, lTermios) == 0);
				cfmakeraw(lTermios);
				Assert.True(tcsetattr(mSlave, 0, lTermios) == 0);
				// On a thread of its own: the pool's threads may all be busy, and a modem answers in time.
				Pdu = Task.Factory.StartNew(Answer, TaskCreationOptions.LongRunning);
			}

			public string Port { get; }

			/// <summary>The PDU the modem received.</summary>
			public Task<string> Pdu { get; }

			private string Answer()
			{
				var lLine = new StringBuilder();
				var lByte = new byte[1];
				while ((long)read(mMaster, lByte, (IntPtr)1) == 1)
				{
					char c = (char)lByte[0];
					if (c == '\u001A')
					{
						Write("\r\n+CMGS: 1\r\n\r\nOK\r\n");
						return lLine.ToString();
					}
					if (c != '\r')
					{
						lLine.Append(c);
						continue;
					}
					Write(lLine.ToString().StartsWith("AT+CMGS=") ? "\r\n> " : "\r\nOK\r\n");
					lLine.Clear();
				}
				return null;
			}

			private void Write(string pText)
			{
				byte[] lBytes = Encoding.ASCII.GetBytes(pText);
				write(mMaster, lBytes, (IntPtr)lBytes.Length);
			}

			/// <summary>
			/// Closing the master (after the stand-in has read the last answer) ends the stand-in's reads too.
			/// </summary>
			public void Dispose()
			{
				close(mSlave);
				close(mMaster);
			}

			[DllImport("libc")] private static extern int posix_openpt(int pFlags);
			[DllImport("libc")] private static extern int grantpt(int pFd);
			[DllImport("libc")] private static extern int unlockpt(int pFd);
			[DllImport("libc")] private static extern IntPtr ptsname(int pFd);
			[DllImport("libc")] private static extern int open(string pPath, int pFlags);
			[DllImport("libc")] private static extern int close(int pFd);
			[DllImport("libc")] private static extern int tcgetattr(int pFd, byte[] pTermios);
			[DllImport("libc")] private static extern void cfmakeraw(byte[] pTermios);
			[DllImport("libc")] private static extern int tcsetattr(int pFd, int pWhen, byte[] pTermios);
			[DllImport("libc")] private static extern IntPtr read(int pFd, byte[] pBuffer, IntPtr pCount);
			[DllImport("libc")] private static extern IntPtr write(int pFd, byte[] pBuffer, IntPtr pCount);
		}

		[Fact]
		public void O6_SmsActionSendsThePduThroughTheGsmModem()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			using (var lModem = new PtyModem())
			{
				// As the editors leave them: the modem in the hardware devices, the action with the device, the
				// recipients, the price of a message and the text.
				var lDevice = new GsmDevice { Name = "modem", ComPort = lModem.Port, Credit = 100 };
				mConfig.HardwareDeviceRepository.Add(lDevice);
				var lAction = new ActionNotificationSms { Name = "sms", Device = lDevice, Recipients = "+49 170 1234567", Price = 0.09m, MessageTemplate = "hellohello" };

				Assert.Equal(ActionResultTypes.OK, lAction.Execute(lSensor, lCondition).Type);

				// SMS-SUBMIT to the international number 491701234567, the text in the GSM 7-bit alphabet (GSM 03.40).
				Assert.Equal("0011000C919471103254760000AA0AE8329BFD4697D9EC37", lModem.Pdu.Result);
				Assert.Equal(99.91m, ((GsmDevice)mConfig.HardwareDeviceRepository.Get(typeof(GsmDevice), lDevice.Guid)).Credit);
			}
			// Without a price a longer text is cut to one message of 160 septets as well.
			using (var lModem = new PtyModem())
			{
				var lDevice = new GsmDevice { Name = "modem", ComPort = lModem.Port };
				mConfig.HardwareDeviceRepository.Add(lDevice);
				var lAction = new ActionNotificationSms { Name = "sms", Device = lDevice, Recipients = "+49 170 1234567", MessageTemplate = new string('x', 200) };

				Assert.Equal(ActionResultTypes.OK, lAction.Execute(lSensor, lCondition).Type);

				Assert.True(lModem.Pdu.Wait(TimeSpan.FromSeconds(10)));
				Assert.StartsWith("0011000C919471103254760000AAA0", lModem.Pdu.Result);
			}
		}

		[Fact]
		public void O6_SmsActionWithLittleCreditLeftSendsOneMessageWithTheNotice()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			using (var lModem = new PtyModem())
			{
				// Credit for five messages: the low-credit notice (hidden, empty) follows "... ", the text is cut to fit.
				var lDevice = new GsmDevice { Name = "modem", ComPort = lModem.Port, Credit = 0.45m };
				mConfig.HardwareDeviceRepository.Add(lDevice);
				var lAction = new ActionNotificationSms { Name = "sms", Device = lDevice, Recipients = "+49 170 1234567", Price = 0.09m, MessageTemplate = new string('x', 200) };

				Assert.Equal(ActionResultTypes.OK, lAction.Execute(lSensor, lCondition).Type);

				Assert.Equal(0.36m, ((GsmDevice)mConfig.HardwareDeviceRepository.Get(typeof(GsmDevice), lDevice.Guid)).Credit);
				// One message of 160 septets (user data length A0).
				Assert.StartsWith("0011000C919471103254760000AAA0", lModem.Pdu.Result);
			}
		}

		/// <summary>
		/// A phone on the network (AndroidNetworkDevice): a listener of the test on loopback takes the request and
		/// answers with pAnswer; the task gives the three lines it received.
		/// </summary>
		private static Task<string[]> AnswerAsPhone(string pAnswer, out int pPort)
		{
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			pPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
			return Task.Factory.StartNew(() =>
			{
				using (TcpClient lClient = lListener.AcceptTcpClient())
				using (var lReader = new StreamReader(lClient.GetStream()))
				using (var lWriter = new StreamWriter(lClient.GetStream()) { NewLine = "\n" })
				{
					lListener.Stop();
					string[] lRequest = { lReader.ReadLine(), lReader.ReadLine(), lReader.ReadLine() };
					lWriter.WriteLine(pAnswer);
					lWriter.Flush();
					return lRequest;
				}
			}, TaskCreationOptions.LongRunning);
		}

		[Fact]
		public void O6_SmsActionSendsThroughTheAndroidPhone()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			Task<string[]> lPhone = AnswerAsPhone("OK", out int lPort);
			var lDevice = new AndroidNetworkDevice { Name = "phone", Host = "127.0.0.1", Port = lPort, Credit = 1 };
			mConfig.HardwareDeviceRepository.Add(lDevice);
			var lAction = new ActionNotificationSms { Name = "sms", Device = lDevice, Recipients = "+49 170 1234567", Price = 0.09m, MessageTemplate = "disk full" };

			Assert.Equal(ActionResultTypes.OK, lAction.Execute(lSensor, lCondition).Type);

			Assert.Equal(new[] { "SMS", "00491701234567", "disk full" }, lPhone.Result);
			Assert.Equal(0.91m, ((AndroidNetworkDevice)mConfig.HardwareDeviceRepository.Get(typeof(AndroidNetworkDevice), lDevice.Guid)).Credit);
		}

		[Fact]
		public void O6_SmsActionReportsThePhonesRefusal()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			AnswerAsPhone("ERROR no network", out int lPort);
			var lDevice = new AndroidNetworkDevice { Name = "phone", Host = "127.0.0.1", Port = lPort, Credit = 1 };
			mConfig.HardwareDeviceRepository.Add(lDevice);
			var lAction = new ActionNotificationSms { Name = "sms", Device = lDevice, Recipients = "+49 170 1234567", Price = 0.09m, MessageTemplate = "disk full" };

			ActionResult lResult = lAction.Execute(lSensor, lCondition);

			Assert.Equal(ActionResultTypes.Error, lResult.Type);
			Assert.Contains("no network", lResult.Message);
			Assert.Equal(1m, ((AndroidNetworkDevice)mConfig.HardwareDeviceRepository.Get(typeof(AndroidNetworkDevice), lDevice.Guid)).Credit);
		}

		private static void SendXap(string pSource, string pBody)
		{
			string lMessage = "xap-header\n{\nv=12\nhop=1\nuid=FF123400\nclass=xAPBSC.event\nsource=" + pSource + "\n}\n" + pBody;
			using (var lClient = new UdpClient())
				lClient.Send(Encoding.ASCII.GetBytes(lMessage), lMessage.Length, new IPEndPoint(IPAddress.Loopback, 3639));
		}

		[Fact]
		public void X1_XapMessageReachesTheSensorsData()
		{
			// As the editor leaves it: the initial host, the source chosen from those heard (XapListener.FilterCache).
			var lSensor = new XapSensor { Name = "xap", ParentGroup = mConfig.GroupRepository.Single(), State = SensorState.Activated };
			lSensor.SetupInitialValues();
			lSensor.MessageFilter = "acme.thermo.kitchen";
			mConfig.SensorRepository.Add(lSensor);
			// What the service does for an activated event-based sensor (OnEventbasedSensorAdding): the sensor
			// registers with the xAP listener, which listens on UDP port 3639.
			Assert.True(lSensor.LifetimeInitialize());
			try
			{
				// A message of another source is not the sensor's, but the editor lists its source.
				SendXap("acme.door.front", "input.state\n{\nstate=on\n}\n");
				SendXap("acme.thermo.kitchen", "input.state\n{\nstate=on\ntext=21.5\n}\n");

				Stopwatch lWatch = Stopwatch.StartNew();
				while (SensorDataRepository.Instance.Get(lSensor, 10).Count == 0)
				{
					Assert.True(lWatch.Elapsed < TimeSpan.FromSeconds(20), "Timed out waiting for the sensor's data");
					Thread.Sleep(100);
				}
				// The reading is a data class generated from the message's blocks; the message is saved with it.
				SensorData lData = lSensor.SensorData;
				Assert.Equal(21.5, lData.GetType().GetProperty("input_text").GetValue(lData));
				Assert.Equal("on", lData.GetType().GetProperty("input_state").GetValue(lData));
				Assert.Contains("source=acme.thermo.kitchen", ((XapSensorData)SensorDataRepository.Instance.Get(lSensor, 10).Single()).Result);
				Assert.Contains("acme.door.front", lSensor.XapListener.FilterCache);
			}
			finally
			{
				lSensor.LifetimeDestruct();
			}
		}
	}
}
