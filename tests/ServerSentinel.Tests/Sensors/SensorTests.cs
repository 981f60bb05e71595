using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using Cysaren.ServerSentinel.Text.PatternMatching;
using LumiSoft.Net.DNS;
using LumiSoft.Net.FTP;
using Xunit;

namespace ServerSentinel.Tests.Sensors
{
	/// <summary>
	/// The core's sensors (C9–C21), each created as the GUI's editor leaves it (its settings set, activated, in the root
	/// group, with a condition) and checked as the service's scheduled job checks it (SensorJob.Execute: the check, the
	/// conditions and their actions, the saved sensor data), on one SQLite database opened as the service opens it. The
	/// condition of each sensor sets the status WARNING through a set-status action when the sensor's data match it.
	/// Peers: vsftpd on 127.0.0.1:12021, dnsmasq on 127.0.0.1:12053 and MariaDB on 127.0.0.1:13306 (.ci/run starts
	/// them); the HTTP and TCP peers are loopback listeners of the tests.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig is one per process.
	public class SensorTests
	{
		/// <summary>The service's folder: the database, an empty Libraries folder and the helper sizebar.exe.</summary>
		private static readonly string sFolder = Path.Combine(Path.GetTempPath(), "sensors-" + Guid.NewGuid().ToString("N"));
		private static readonly Configuration sDatabase = new ConfigurationSQLite(Path.Combine(sFolder, "serversentinel.db"));
		private static readonly Lazy<WatchConfig> sConfig = new Lazy<WatchConfig>(() =>
		{
			Directory.CreateDirectory(Path.Combine(sFolder, "Libraries"));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sizebar.exe"), Path.Combine(sFolder, "sizebar.exe"));
			Use(sDatabase);
			WatchConfig lConfig = WatchConfig.CreateInstance();
			lConfig.GroupRepository.Initialize();
			return lConfig;
		});

		/// <summary>
		/// Points the service's globals at the given database as ServiceTests.CreateDatabase does: the stored database
		/// settings' file name is hidden, so the configurator is handed in; SensorDataRepository keeps the session
		/// factory of the first WatchConfig it sees; IsService reads the entry assembly, which is the test runner here.
		/// The service works in its own folder, where it finds Libraries and sizebar.exe.
		/// </summary>
		private static void Use(Configuration pDatabase)
		{
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pDatabase);
			typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);
			WatchConfig.WatchConfigTestEnvironment = true;
			Environment.CurrentDirectory = sFolder;
		}

		/// <summary>The service's WatchConfig, made current (other tests in the collection open their own).</summary>
		private static WatchConfig Config()
		{
			WatchConfig.Instance = sConfig.Value;
			Use(sDatabase);
			return sConfig.Value;
		}

		/// <summary>
		/// Adds the sensor as the GUI leaves it (activated, in the root group; Sensor has no constructor, so its rules and
		/// triggers are set as Sensor.CopyTo sets them) and returns it, ready for the service.
		/// </summary>
		private static TSensor Add<TSensor>(TSensor pSensor, params Condition[] pRules) where TSensor : Sensor
		{
			WatchConfig lConfig = Config();
			pSensor.Name = pSensor.GetType().Name;
			pSensor.ParentGroup = lConfig.GroupRepository.Single();
			pSensor.State = SensorState.Activated;
			pSensor.Timestamp = DateTime.Now;
			pSensor.Rules = new ObservableCollection<Condition>(pRules);
			lConfig.SensorRepository.Add(pSensor);
			return pSensor;
		}

		/// <summary>Adds the sensor and runs its scheduled check; returns the sensor data the check saved.</summary>
		private static TData Check<TData>(Sensor pSensor, params Condition[] pRules) where TData : SensorData
		{
			Add(pSensor, pRules);
			new SensorJob { SensorGuid = pSensor.Guid }.Execute(null).Wait();
			return Assert.IsAssignableFrom<TData>(Saved(pSensor).Single());
		}

		private static IList<SensorData> Saved(Sensor pSensor)
		{
			return SensorDataRepository.Instance.Get(pSensor, 10);
		}

		/// <summary>
		/// A condition as the condition editor leaves it (property, operator, value and their criterion) whose action
		/// sets the status WARNING.
		/// </summary>
		private static ConditionRelation Warn(string pProperty, ConditionOperator pOperator, object pValue)
		{
			var lAction = new ActionSetStatus { Name = "warn", StatusToSet = SensorStatus.WARNING };
			Config().ActionRepository.Add(lAction);
			BinaryOperator lBinary = pOperator == ConditionOperator.EQUAL ? BinaryOperator.Equality : BinaryOperator.GreaterThan;
			var lCondition = new ConditionRelation
			{
				Name = pProperty, PropertyName = pProperty, Operator = pOperator, Value = pValue.ToString(),
				Criterion = new BinaryCriterion(new PropertyOperand(pProperty), lBinary, new ConstantOperand(pValue.ToString()))
			};
			lCondition.AssociatedActions.Add(lAction);
			return lCondition;
		}

		/// <summary>A new folder below the service's folder.</summary>
		private static string NewFolder()
		{
			string lFolder = Path.Combine(sFolder, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(lFolder);
			return lFolder;
		}

		/// <summary>
		/// A loopback listener that answers each connection once, on a background thread, with what pAnswer makes of
		/// what the client sent first (a client that leaves early is skipped). Returns its port; it stops when the test's
		/// process ends.
		/// </summary>
		private static int Listen(Func<string, string> pAnswer)
		{
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			new Thread(() =>
			{
				while (true)
				{
					using (TcpClient lClient = lListener.AcceptTcpClient())
					using (NetworkStream lStream = lClient.GetStream())
					{
						try
						{
							var lBuffer = new byte[4096];
							int lRead = lStream.Read(lBuffer, 0, lBuffer.Length);
							byte[] lAnswer = Encoding.ASCII.GetBytes(pAnswer(Encoding.ASCII.GetString(lBuffer, 0, lRead)));
							lStream.Write(lAnswer, 0, lAnswer.Length);
						}
						catch (IOException)
						{
						}
					}
				}
			}) { IsBackground = true }.Start();
			return ((IPEndPoint)lListener.LocalEndpoint).Port;
		}

		[Fact]
		public void C9_DiskSensorReportsTheSpaceOfALocalMount()
		{
			var lData = Check<DiskSensorData>(new DiskSensor { Path = NewFolder() }, Warn("FreeBytes", ConditionOperator.GREATER, 0));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.True(lData.FreeBytes > 0 && lData.TotalBytes > lData.FreeBytes, lData.ErrorMessage);
			Assert.Equal(lData.TotalBytes - lData.FreeBytes, lData.UsedBytes);
		}

		[Fact]
		public void C9_DiskSensorReportsAPathThatDoesNotExist()
		{
			var lData = Check<DiskSensorData>(new DiskSensor { Path = Path.Combine(sFolder, "missing") });

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.Equal(0, lData.TotalBytes);
		}

		/// <summary>
		/// Checks a directory sensor with "Use SpaceObServer" off (the GUI's advanced settings): under Mono every ProgID
		/// gives a type, so with it on the sensor takes the SpaceObServer path, whose COM activation fails here.
		/// </summary>
		private static DirectorySensorData CheckDirectory(string pFolder, params Condition[] pRules)
		{
			ApplicationSettings.UseSOS = false;
			try
			{
				return Check<DirectorySensorData>(new DirectorySensor { ScanPath = pFolder }, pRules);
			}
			finally
			{
				ApplicationSettings.UseSOS = true;
			}
		}

		[Fact]
		public void C10_DirectorySensorReportsSizeAndFileCount()
		{
			string lFolder = NewFolder();
			Directory.CreateDirectory(Path.Combine(lFolder, "sub"));
			File.WriteAllText(Path.Combine(lFolder, "a.txt"), "12345");
			File.WriteAllText(Path.Combine(lFolder, "sub", "b.txt"), "123");

			var lData = CheckDirectory(lFolder, Warn("FileCount", ConditionOperator.EQUAL, 2));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal(8, lData.Size);
			Assert.Equal(1, lData.DirectoryCount);
			Assert.Equal(Directory.GetLastWriteTime(lFolder), lData.LastWrite.Value, TimeSpan.FromSeconds(1));
		}

		[Fact]
		public void C10_DirectorySensorReportsAFolderThatDoesNotExist()
		{
			var lData = CheckDirectory(Path.Combine(sFolder, "missing"));

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
		}

		[Fact]
		public void C11_FileSensorReportsSizeAgeAndContent()
		{
			string lFile = Path.Combine(NewFolder(), "value.txt");
			File.WriteAllText(lFile, "12345");
			DateTime lWritten = DateTime.Now.AddHours(-2);
			File.SetLastWriteTime(lFile, lWritten);

			var lSaved = Check<FileSensorData>(new FileSensor { ScanPath = lFile, PersistContent = true }, Warn("Size", ConditionOperator.EQUAL, 5));
			// The content is loaded lazily: read back as the sensor reads its saved data (GetLastPersistedSensorData).
			var lData = (FileSensorData)lSaved.FetchAll();

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal(5, lData.Size);
			Assert.Equal(lWritten, lData.LastWrite.Value, TimeSpan.FromSeconds(1));
			Assert.Equal(".txt", lData.Extension);
			Assert.Equal("12345", lData.Content);
			Assert.Equal(12345, lData.ContentNumeric);
		}

		[Fact]
		public void C11_FileSensorReportsAFileThatDoesNotExist()
		{
			var lData = Check<FileSensorData>(new FileSensor { ScanPath = Path.Combine(sFolder, "missing.txt") });

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.Equal(0, lData.Size);
		}

		[Fact]
		public void C12_FileSystemSensorSeesACreatedFile()
		{
			string lFolder = NewFolder();
			var lSensor = Add(new FileSystemSensor { Path = lFolder, TriggerOnCreate = true, NotifyFilters = NotifyFilters.FileName },
				Warn("Event", ConditionOperator.EQUAL, WatcherChangeTypes.Created));
			lSensor.FilterPatterns.Add(new WildcardPattern { Pattern = "*.txt", Active = true });

			// What the service does with an added event-based sensor (OnEventbasedSensorAdding).
			Assert.True(lSensor.LifetimeInitialize());
			try
			{
				File.WriteAllText(Path.Combine(lFolder, "ignored.log"), "");
				File.WriteAllText(Path.Combine(lFolder, "new.txt"), "");
				Stopwatch lWatch = Stopwatch.StartNew();
				while (!Saved(lSensor).Any() && lWatch.Elapsed < TimeSpan.FromSeconds(10))
					Thread.Sleep(100);
			}
			finally
			{
				lSensor.LifetimeDestruct();
			}

			var lData = Assert.IsType<FileSystemSensorData>(Saved(lSensor).Single());
			Assert.Equal(WatcherChangeTypes.Created, lData.Event);
			Assert.Equal(Path.Combine(lFolder, "new.txt"), lData.Path);
			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
		}

		[Fact]
		public void C12_FileSystemSensorReportsAFolderThatDoesNotExist()
		{
			var lSensor = Add(new FileSystemSensor { Path = Path.Combine(sFolder, "missing"), TriggerOnCreate = true, NotifyFilters = NotifyFilters.FileName });

			Assert.False(lSensor.LifetimeInitialize());

			Assert.Equal(SensorStatus.ERROR, Saved(lSensor).Single().StatusFlag);
		}

		/// <summary>The FTP server's user, stored as the GUI's credential editor stores it.</summary>
		private static Credential FtpUser()
		{
			var lCredential = new Credential { DisplayName = "ftp", Username = "sensorftp", PasswordPlain = "sensorftp" };
			Config().CredentialRepository.Add(lCredential);
			return lCredential;
		}

		/// <summary>
		/// /data holds a.txt (5 bytes) and sub/b.txt (3 bytes): with RecursiveLookup the subdirectory's file is summed
		/// too, without it only a.txt is, and sub is counted either way.
		/// </summary>
		[Theory]
		[InlineData(true, 2, 8)]
		[InlineData(false, 1, 5)]
		public void C13_FtpSizeSensorReportsTheSizeOfAFolder(bool pRecursiveLookup, int pFileCount, long pSize)
		{
			var lSensor = new FTPSizeSensor { Host = "127.0.0.1", Port = 12021, Path = "/data", TransferMode = FTP_TransferMode.Passive, Credential = FtpUser(), RecursiveLookup = pRecursiveLookup };

			var lData = Check<FTPSizeSensorData>(lSensor, Warn("FileCount", ConditionOperator.EQUAL, pFileCount));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal(pSize, lData.Size);
			Assert.Equal(1, lData.DirectoryCount);
		}

		[Fact]
		public void C13_FtpSizeSensorReportsAPathThatDoesNotExist()
		{
			var lSensor = new FTPSizeSensor { Host = "127.0.0.1", Port = 12021, Path = "/missing", TransferMode = FTP_TransferMode.Passive, Credential = FtpUser() };

			Assert.Equal(SensorStatus.ERROR, Check<FTPSizeSensorData>(lSensor).StatusFlag);
		}

		[Fact]
		public void C14_DnsSensorResolvesANameOfTheLocalZone()
		{
			var lSensor = new DNSSensor { ServerIps = "127.0.0.1:12053", QueryText = "www.sensor.test", QueryType = DNS_QType.A };

			var lData = Check<DNSSensorData>(lSensor, Warn("DnsResponseCode", ConditionOperator.EQUAL, DNS_RCode.NO_ERROR));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.True(lData.ConnectionOk);
			Assert.Contains("192.0.2.10", lData.Records);
		}

		[Fact]
		public void C14_DnsSensorReportsAQueryThatCannotBeSent()
		{
			var lData = Check<DNSSensorData>(new DNSSensor { ServerIps = "127.0.0.1:12053", QueryText = "" });

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.Equal(DNS_RCode.SERVER_FAILURE, lData.DnsResponseCode);
		}

		/// <summary>
		/// A connection as the database sensor's editor takes it: "assembly;connection type;connection string".
		/// </summary>
		private static string SqliteConnection()
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Data.SQLite.dll") + ";System.Data.SQLite.SQLiteConnection;Data Source="
				+ Path.Combine(NewFolder(), "query.db");
		}

		[Fact]
		public void C15_DatabaseSensorQueriesSqlite()
		{
			var lSensor = new DatabaseSensor { ConnectionString = SqliteConnection(), SqlStatement = "select 42 as Answer, 'sensor' as Name union all select 7, 'other'" };

			var lData = Check<DatabaseSensorData>(lSensor, Warn("RowsSelected", ConditionOperator.EQUAL, 2));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal("42;sensor", lData.Result);
		}

		[Fact]
		public void C15_DatabaseSensorQueriesMariaDb()
		{
			// MariaDB through its ODBC driver, the connection type named by the assembly that holds it.
			var lSensor = new DatabaseSensor
			{
				ConnectionString = typeof(OdbcConnection).Assembly.Location + ";System.Data.Odbc.OdbcConnection;Driver={MariaDB Unicode};Server=127.0.0.1;Port=13306;Database=serversentinel;Uid=serversentinel;Pwd=serversentinel",
				SqlStatement = "select 42 as Answer"
			};

			var lData = Check<DatabaseSensorData>(lSensor, Warn("Result", ConditionOperator.EQUAL, 42));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal(1, lData.RowsSelected);
		}

		[Fact]
		public void C15_DatabaseSensorReportsAQueryThatFails()
		{
			var lData = Check<DatabaseSensorData>(new DatabaseSensor { ConnectionString = SqliteConnection(), SqlStatement = "select * from missing" });

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.Contains("missing", lData.ErrorMessage);
		}

		[Fact]
		public void C16_ExecSensorRunsAProgram()
		{
			string lMarker = Path.Combine(NewFolder(), "ran");
			var lSensor = new ExecSensor { Filename = "/bin/sh", Arguments = "-c \"touch " + lMarker + "; echo 42; exit 3\"" };

			var lData = Check<ExecSensorData>(lSensor);

			Assert.True(File.Exists(lMarker));
			// An exit code other than 0 is an error when no condition reads ExitCode.
			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.Equal(3, lData.ExitCode);
			Assert.Equal("42", lData.OutputStreamContent);
		}

		[Fact]
		public void C17_HttpSensorRequestsAPage()
		{
			int lPort = Listen(pRequest => pRequest.StartsWith("GET /status HTTP/1.1")
				? "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: 9\r\nConnection: close\r\n\r\nload: 17\n"
				: "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
			var lSensor = new HttpSensor { URL = "http://127.0.0.1:" + lPort + "/status", DownloadRange = DownloadRange.Everything };
			lSensor.RegularExpressions.Add(new HttpSensorRegularExpression { Name = "load", RegularExpression = "load: (\\d+)" });

			var lData = Check<HttpSensorData>(lSensor);

			Assert.Contains("17", lSensor.ClassSpecification);
			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
		}

		[Fact]
		public void C19_TcpSensorSendsACommandAndReadsTheAnswer()
		{
			int lPort = Listen(pCommand => pCommand.StartsWith("PING") ? "PONG" : "?");

			var lData = Check<TCPSensorData>(new TCPSensor { RemoteIp = "127.0.0.1", RemotePort = lPort, Command = "PING" }, Warn("Response", ConditionOperator.EQUAL, "PONG"));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal("PONG", lData.Response);
			Assert.Equal(lPort, lData.RemotePort);
			Assert.Equal(0, lData.ErrorCode);
		}

		[Fact]
		public void C19_TcpSensorReportsARefusedConnection()
		{
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
			lListener.Stop();

			var lData = Check<TCPSensorData>(new TCPSensor { RemoteIp = "127.0.0.1", RemotePort = lPort });

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.NotEqual(0, lData.ErrorCode);
		}

		[Fact]
		public void C20_XmlSensorReadsAnXPath()
		{
			string lFile = Path.Combine(NewFolder(), "status.xml");
			File.WriteAllText(lFile, "<status><load>17</load><id>9007199254740993</id></status>");
			var lSensor = new XmlSensor { XmlPath = lFile };
			lSensor.XPaths.Add(new XPath("load", "/status/load"));
			// A relative expression is read from the document too.
			lSensor.XPaths.Add(new XPath("relative", "status/load"));
			// An integer beyond the range of int and of a double's exact integers (2^53 + 1).
			lSensor.XPaths.Add(new XPath("id", "/status/id"));

			// The XPath's value is a property of the generated data class, which the condition reads.
			var lData = Check<XmlSensorData>(lSensor, Warn("load", ConditionOperator.EQUAL, 17));

			Assert.Contains("17", lSensor.ClassSpecification);
			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Contains("relative", lSensor.ClassSpecification);
			// Read back, the generated class holds the integer exactly.
			SensorData lGenerated = lData.GenerateInterface();
			Assert.Equal(9007199254740993L, lGenerated.GetType().GetProperty("id").GetValue(lGenerated));
		}

		[Fact]
		public void C20_XmlSensorReportsAFileThatDoesNotExist()
		{
			var lSensor = new XmlSensor { XmlPath = Path.Combine(sFolder, "missing.xml") };

			Assert.Equal(SensorStatus.ERROR, Check<XmlSensorData>(lSensor).StatusFlag);
			Assert.Null(lSensor.ClassSpecification);
		}

		[Fact]
		public void C21_PingSensorPingsTheLoopback()
		{
			var lData = Check<PingSensorData>(new PingSensor { RemoteHost = "127.0.0.1", NumSamples = 2, IntermediateTime = 10 }, Warn("LostPackages", ConditionOperator.EQUAL, 0));

			Assert.Equal(SensorStatus.WARNING, lData.StatusFlag);
			Assert.Equal(2, lData.AnswerPackages);
		}

		[Fact]
		public void C21_PingSensorReportsAMissingHost()
		{
			Assert.Equal(SensorStatus.ERROR, Check<PingSensorData>(new PingSensor { RemoteHost = "" }).StatusFlag);
		}
	}
}
