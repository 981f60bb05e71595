using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Briderix.Snmp;
using IPEndPoint = System.Net.IPEndPoint;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using Quartz;
using ServerSentinel.Tests.Mail;
using Xunit;

namespace ServerSentinel.Tests.Network
{
	/// <summary>
	/// The Network plug-in's sensors, actions and MIB import (N1–N5) against Debian's snmpd on 127.0.0.1:16161
	/// (started by .ci/run: communities public and private, v3 users md5only, md5des and shaaes) and Debian's
	/// snmptrap. The plug-in is loaded from bin/Libraries as the service loads it, so the test reaches its
	/// types by name and through dynamic.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig is one per process.
	public class NetworkTests : IClassFixture<MailTests.Database> // WatchConfig in bin/ with the plug-ins, a new SQLite database.
	{
		private const string SysLocation = "1.3.6.1.2.1.1.6.0", SysContact = "1.3.6.1.2.1.1.4.0";

		private readonly WatchConfig mConfig;
		private readonly Assembly mNetwork;

		public NetworkTests(MailTests.Database pDatabase)
		{
			mConfig = pDatabase.Config;
			mNetwork = LibraryManager.Instance.LibraryAssemblies.Single(pAssembly => pAssembly.GetName().Name == "Cysaren.ServerSentinel.NetworkLibrary");
			// Begins behind Briderix's licence check by the test's own call: the internal
			// LicenseManager.LastCheckTicks (the time of the last passed check) is set to now.
			typeof(Manager).Assembly.GetType("Briderix.Common.LicenseManager")
				.GetField("LastCheckTicks", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, DateTime.Now.Ticks);
		}

		/// <summary>A new object of the plug-in's type (sensors and actions as the GUI creates them, by the instance factory).</summary>
		private dynamic New(string pTypeName, params object[] pArguments)
		{
			return WatchConfig.InstanceFactory.InstantiateByName(pTypeName) ?? Activator.CreateInstance(mNetwork.GetType(pTypeName, true), pArguments);
		}

		/// <summary>A member of one of the plug-in's enums.</summary>
		private object Enum(string pTypeName, string pMember)
		{
			return System.Enum.Parse(mNetwork.GetType(pTypeName, true), pMember);
		}

		/// <summary>
		/// Adds the sensor, activated in the root group with the rules and triggers Sensor.CopyTo sets
		/// (as ServiceTests.NewSensor), to the repository.
		/// </summary>
		private Sensor Add(Sensor pSensor, params Condition[] pRules)
		{
			pSensor.Name = pSensor.GetType().Name;
			pSensor.ParentGroup = mConfig.GroupRepository.Single();
			pSensor.State = SensorState.Activated;
			pSensor.Rules = new ObservableCollection<Condition>(pRules);
			mConfig.SensorRepository.Add(pSensor);
			return pSensor;
		}

		/// <summary>Runs the sensor as the service's scheduled check does (SensorJob); returns what the job threw.</summary>
		private static Exception RunJob(Sensor pSensor)
		{
			return Record.Exception(() => new SensorJob { SensorGuid = pSensor.Guid }.Execute(null).Wait());
		}

		/// <summary>The condition of ServiceTests.S2: the sensor's status is not OK.</summary>
		private static ConditionRelation NotOk()
		{
			return new ConditionRelation
			{
				Name = "not OK",
				PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString(),
				Criterion = new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Inequality, new ConstantOperand(SensorStatus.OK.ToString()))
			};
		}

		/// <summary>
		/// Fires the action as the service does: a file sensor without a path (WARNING) whose condition "not OK"
		/// holds the action, run by the scheduled check; returns what the job threw.
		/// </summary>
		private Exception Fire(Cysaren.ServerSentinel.Actions.Action pAction)
		{
			pAction.Name = pAction.GetType().Name;
			mConfig.ActionRepository.Add(pAction);
			ConditionRelation lCondition = NotOk();
			lCondition.AssociatedActions.Add(pAction);
			return RunJob(Add(new FileSensor(), lCondition));
		}

		/// <summary>The value snmpd holds for the OID (a v2c Get with Briderix).</summary>
		private static string Get(string pOid)
		{
			using (var lManager = new Manager())
			using (var lSocket = new SnmpSocket(lManager))
			{
				var lGet = new GetMessage { Version = SnmpVersion.Two, Community = "public" };
				lGet.Variables.Add(new Variable(pOid));
				return lSocket.GetResponse(lGet, new IPEndPoint(IPAddress.Loopback, 16161)).Variables[0].Value.ToString();
			}
		}

		private static int FreeUdpPort()
		{
			using (var lSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				return ((IPEndPoint)lSocket.Client.LocalEndPoint).Port;
		}

		/// <summary>A new request sensor (with its initial values: 127.0.0.1, v2c, public) asking snmpd for sysLocation.</summary>
		private dynamic NewRequestSensor()
		{
			dynamic lSensor = New("Cysaren.ServerSentinel.Sensors.SnmpRequestSensor");
			lSensor.Port = 16161;
			// OidNode strips the first character of every OID (its prefix is hidden and empty, README), so the
			// OID is written with net-snmp's leading dot, which is what that prefix strips.
			lSensor.Oids.Add("." + SysLocation);
			return lSensor;
		}

		/// <summary>An SNMPv3 credential as its editor saves it.</summary>
		private dynamic NewCredential(string pUser, string pAuthentication, string pPrivacy)
		{
			dynamic lCredential = New("Cysaren.ServerSentinel.SNMP.SnmpV3Credential");
			lCredential.Username = pUser;
			lCredential.AuthenticationMethod = (dynamic)Enum("Cysaren.ServerSentinel.General.AuthenticationMethod", pAuthentication);
			lCredential.AuthenticationPasswordPlain = "authpass123";
			lCredential.EncryptionMethod = (dynamic)Enum("Cysaren.ServerSentinel.General.EncryptionsMethod", pPrivacy);
			lCredential.EncryptionPasswordPlain = "privpass123";
			mConfig.CredentialRepository.Add(lCredential);
			return lCredential;
		}

		/// <summary>An SNMP set action on snmpd (v2c, its initial version) that sets sysContact.</summary>
		private dynamic NewSnmpAction(string pCommunity, string pContact)
		{
			dynamic lAction = New("Cysaren.ServerSentinel.Actions.ActionSnmp");
			lAction.IP = "127.0.0.1";
			lAction.Port = 16161;
			lAction.Community = pCommunity;
			dynamic lNode = New("Cysaren.ServerSentinel.Actions.ActionOidNode");
			lNode.Oid = SysContact;
			lNode.Name = "sysContact";
			lNode.Data = pContact;
			lAction.Oids.Add(lNode);
			return lAction;
		}

		[Fact]
		public void N1_RequestSensorReadsItsOidsUpToItsDataClass()
		{
			dynamic lSensor = NewRequestSensor();
			lSensor.Credential = NewCredential("shaaes", "SHA", "AES");
			Add(lSensor);

			// The sensor's check (v2c, then v3) up to the data class of its values: the scheduled run creates
			// the sensor's data through that class, whose name is hidden, so here the check gets a plain one.
			// The values are kept in the class specification before the class is named.
			foreach (string lVersion in new[] { "Version2", "Version3" })
			{
				lSensor.SnmpVersion = (dynamic)Enum("Cysaren.ServerSentinel.SNMP.Enum.SnmpProtocolVersion", lVersion);
				lSensor.ClassSpecification = string.Empty;
				lSensor.SensorData = New("Cysaren.ServerSentinel.Sensors.SnmpSensorData");
				Assert.Throws<NullReferenceException>(() => lSensor.Check());
				Assert.Contains("|TestLab|", (string)lSensor.ClassSpecification);
			}

			// So the scheduled check fails on the hidden name (README), and the sensor gets no data.
			var lError = Assert.IsType<JobExecutionException>(RunJob(lSensor));
			Assert.IsType<NullReferenceException>(lError.InnerException);
			Assert.Contains("CreateClassSpecifier", lError.InnerException.StackTrace);
		}

		[Fact]
		public void N1_RequestSensorWarnsWhenTheAgentRefusesItsSecurityLevel()
		{
			dynamic lSensor = NewRequestSensor();
			lSensor.SnmpVersion = (dynamic)Enum("Cysaren.ServerSentinel.SNMP.Enum.SnmpProtocolVersion", "Version3");
			// snmpd's user md5only has no privacy password: it reports the security level unsupported.
			lSensor.Credential = NewCredential("md5only", "MD5", "DES");

			CheckResult lResult = lSensor.Check();

			// The check's own result (a scheduled run then fails on the data class, as above).
			Assert.Equal(SensorStatus.WARNING, lResult.Status);
		}

		[Fact]
		public void N2_TrapSensorReceivesATrapUpToItsDataClass()
		{
			dynamic lSensor = New("Cysaren.ServerSentinel.Sensors.SnmpTrapSensor");
			lSensor.TrapPort = FreeUdpPort();
			Add(lSensor);
			// As the service starts an event-based sensor (ServerSentinelService.OnEventbasedSensorAdding).
			Assert.True((bool)lSensor.LifetimeInitialize());
			try
			{
				var lStart = new ProcessStartInfo("snmptrap", "-m \"\" -v 2c -c public 127.0.0.1:" + lSensor.TrapPort + " '' 1.3.6.1.6.3.1.1.5.1 1.3.6.1.2.1.1.5.0 s trap-host") { UseShellExecute = false };
				using (Process lTrap = Process.Start(lStart))
					lTrap.WaitForExit();

				// The accepted trap's values become the sensor's class specification; naming the data class of
				// them fails on the hidden prefix (README), so the sensor's data and conditions do not see them.
				Stopwatch lWatch = Stopwatch.StartNew();
				while (string.IsNullOrEmpty((string)lSensor.ClassSpecification) && lWatch.Elapsed < TimeSpan.FromSeconds(10))
					Thread.Sleep(100);
				Assert.Contains("|trap-host|", (string)lSensor.ClassSpecification);
			}
			finally
			{
				lSensor.LifetimeDestruct();
			}
		}

		[Fact]
		public void N3_SnmpActionSetsTheValue()
		{
			string lContact = "sentinel-" + Guid.NewGuid().ToString("N");

			Exception lError = Fire(NewSnmpAction("private", lContact));

			Assert.Equal(lContact, Get(SysContact));
			// The action's log entry holds its description, a hidden format string (README): writing it fails.
			Assert.IsType<ArgumentNullException>(Assert.IsType<JobExecutionException>(lError).InnerException);
		}

		[Fact]
		public void N3_SnmpActionFailsWhenTheAgentRefusesTheSet()
		{
			// snmpd's read-only community.
			dynamic lAction = NewSnmpAction("public", "refused");

			// As the service's condition check runs a matching condition's action (Sensor.ProcessConditions).
			ActionResult lResult = lAction.Execute(new FileSensor(), NotOk());

			Assert.Equal(ActionResultTypes.Error, lResult.Type);
		}

		[Fact]
		public void N4_WakeOnLanActionSendsTheMagicPacket()
		{
			using (var lListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				dynamic lAction = New("Cysaren.ServerSentinel.Actions.WolAction");
				lAction.MacAddress = "00-1A-2B-3C-4D-5E";
				lAction.Port = ((IPEndPoint)lListener.Client.LocalEndPoint).Port;
				// The action sends to the address it names, IPAddress.Broadcast; for the test that address is
				// pointed at 127.0.0.1 (Mono's IPAddress fields), so nothing leaves the machine.
				FieldInfo lAddress = typeof(IPAddress).GetField("_addressOrScopeId", BindingFlags.Instance | BindingFlags.NonPublic);
				FieldInfo lText = typeof(IPAddress).GetField("_toString", BindingFlags.Instance | BindingFlags.NonPublic);
				object lBroadcast = lAddress.GetValue(IPAddress.Broadcast), lBroadcastText = lText.GetValue(IPAddress.Broadcast);
				Exception lError;
				try
				{
					lAddress.SetValue(IPAddress.Broadcast, BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0));
					lText.SetValue(IPAddress.Broadcast, null);
					lError = Fire(lAction);
				}
				finally
				{
					lAddress.SetValue(IPAddress.Broadcast, lBroadcast);
					lText.SetValue(IPAddress.Broadcast, lBroadcastText);
				}

				Assert.Null(lError);
				lListener.Client.ReceiveTimeout = 5000;
				IPEndPoint lFrom = null;
				byte[] lMac = { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E };
				Assert.Equal(Enumerable.Repeat((byte)0xFF, 6).Concat(Enumerable.Range(0, 16).SelectMany(pIndex => lMac)), lListener.Receive(ref lFrom));
			}
		}

		[Fact]
		public void N5_MibImportNamesTheModulesOids()
		{
			string lFile = Path.Combine(Path.GetTempPath(), "SENTINEL-TEST-MIB-" + Guid.NewGuid().ToString("N") + ".mib");
			File.WriteAllText(lFile, string.Join("\n",
				"SENTINEL-TEST-MIB DEFINITIONS ::= BEGIN",
				"IMPORTS",
				"    MODULE-IDENTITY, OBJECT-TYPE, Integer32, enterprises FROM SNMPv2-SMI;",
				"sentinelTest MODULE-IDENTITY",
				"    LAST-UPDATED \"202601010000Z\"",
				"    ORGANIZATION \"test\"",
				"    CONTACT-INFO \"test\"",
				"    DESCRIPTION \"A module of the Network tests.\"",
				"    ::= { enterprises 99999 }",
				"sentinelValue OBJECT-TYPE",
				"    SYNTAX Integer32",
				"    MAX-ACCESS read-only",
				"    STATUS current",
				"    DESCRIPTION \"A value.\"",
				"    ::= { sentinelTest 1 }",
				"END", ""));
			// What the SNMP browser's "manage MIBs" command opens (SnmpBrowserWindowModel.ManageMibs), on the
			// repository the library loaded for the database.
			dynamic lRepository = mNetwork.GetType("Cysaren.ServerSentinel.NetworkLibrary", true).GetProperty("LoadedMibRepository", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			dynamic lImport = New("Cysaren.ServerSentinel.SNMP.MibImportViewModel", (object)lRepository);

			lImport.AddCommand.Execute(new[] { lFile });
			// The save command's own body: the command (AsyncDelegateCommand) raises WPF's CommandManager,
			// which does not load under Mono.
			((Task)((object)lImport).GetType().GetMethod("HandleFileSave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lImport, null)).Wait();

			Assert.True((bool)lImport.WasSaveSuccessful);
			Assert.Equal("sentinelValue", (string)lRepository.GetOrNull("1.3.6.1.4.1.99999.1.0").Name);

			// Its error path: a module whose name is listed already is refused; the notice's text is hidden
			// (README), so formatting it fails and the command ends with that error.
			int lCount = lImport.MibFiles.Count;
			Assert.Throws<ArgumentNullException>(() => { lImport.AddCommand.Execute(new[] { lFile }); });
			Assert.Equal(lCount, (int)lImport.MibFiles.Count);
		}
	}
}
