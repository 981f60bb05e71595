using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Briderix.Snmp;
using Briderix.Snmp.SimpleType;
using Xunit;

namespace ServerSentinel.Tests.Briderix
{
	/// <summary>
	/// The SNMP component (B1–B5) against real SNMP peers on 127.0.0.1: Debian's snmpd on port 16161
	/// (started by .ci/run: communities public/private, v3 users md5only, md5des and shaaes), the
	/// net-snmp tools, and an snmptrapd that a test starts itself.
	/// </summary>
	[Collection("Briderix licence")] // B5 resets the licence check; classes using Briderix join this collection so none runs beside it.
	public class BriderixTests
	{
		private const string SysDescr = "1.3.6.1.2.1.1.1.0";
		private const string SysName = "1.3.6.1.2.1.1.5.0";
		private const string SysLocation = "1.3.6.1.2.1.1.6.0";
		private const int AgentPort = 16171, ManagerPort = 16172, TrapdPort = 16173;
		private static readonly System.Net.IPEndPoint Snmpd = Local(16161);

		private static System.Net.IPEndPoint Local(int port)
		{
			return new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, port);
		}

		/// <summary>
		/// Begins behind Briderix's licence check by the test's own call: the internal
		/// LicenseManager.LastCheckTicks (the time of the last passed check) is set to now, so no check is made.
		/// </summary>
		private static void BeginBehindLicenceCheck()
		{
			LastCheckTicks.SetValue(null, DateTime.Now.Ticks);
		}

		private static readonly FieldInfo LastCheckTicks = typeof(Agent).Assembly
			.GetType("Briderix.Common.LicenseManager").GetField("LastCheckTicks", BindingFlags.Static | BindingFlags.NonPublic);

		/// <summary>Runs a net-snmp tool (no MIBs loaded, numeric OIDs) and returns its exit code and output.</summary>
		private static Tuple<int, string> Tool(string name, string arguments)
		{
			var lStart = new ProcessStartInfo(name, "-m \"\" -On " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (Process lTool = Process.Start(lStart))
			{
				var lError = lTool.StandardError.ReadToEndAsync();
				string lOutput = lTool.StandardOutput.ReadToEnd();
				lTool.WaitForExit();
				return Tuple.Create(lTool.ExitCode, lOutput + lError.Result);
			}
		}

		/// <summary>An agent on 127.0.0.1:<see cref="AgentPort"/> answering from its Variables.</summary>
		private static Agent StartAgent()
		{
			var lAgent = new Agent();
			lAgent.Variables.Add(new Variable(SysDescr, new OctetString("Briderix agent")));
			lAgent.Variables.Add(new Variable(SysName, new OctetString("agenthost")));
			lAgent.Variables.Add(new Variable("1.3.6.1.4.1.99999.1.0", new Integer(42)));
			lAgent.Start((agent, request, state) => agent.Send(agent.CreateResponse(request), request.Origin), Local(AgentPort), false, null);
			return lAgent;
		}

		private static ResponseMessage Get(SnmpSocket socket, System.Net.IPEndPoint target, SnmpVersion version, User user, params string[] ids)
		{
			var lGet = new GetMessage { Version = version, Community = "public" };
			if (user != null)
				lGet.Security = new Security { User = user };
			foreach (string lId in ids)
				lGet.Variables.Add(new Variable(lId));
			return socket.GetResponse(lGet, target, 1);
		}

		[Fact]
		public void B1_GetWalkAndTableAgainstSnmpd()
		{
			// Begins behind the licence check by its own call.
			BeginBehindLicenceCheck();
			using (var lManager = new Manager())
			using (var lSocket = new SnmpSocket(lManager, Local(0)))
			{
				Assert.Equal("TestLab", Get(lSocket, Snmpd, SnmpVersion.One, null, SysLocation).Variables[0].Value.ToString());
				Assert.Equal("TestLab", Get(lSocket, Snmpd, SnmpVersion.Three, new User("md5des", "authpass123", AuthenticationProtocol.Md5, "privpass123", PrivacyProtocol.Des), SysLocation).Variables[0].Value.ToString());

				var lNext = new GetNextMessage { Version = SnmpVersion.Two, Community = "public" };
				lNext.Variables.Add(new Variable("1.3.6.1.2.1.1.5"));
				Assert.Equal(SysName, lSocket.GetResponse(lNext, Snmpd).Variables[0].Id);

				var lBulk = new GetBulkMessage { Version = SnmpVersion.Two, Community = "public", Repetitions = 3 };
				lBulk.Variables.Add(new Variable("1.3.6.1.2.1.1"));
				Assert.Equal(new[] { SysDescr, "1.3.6.1.2.1.1.2.0", "1.3.6.1.2.1.1.3.0" }, lSocket.GetResponse(lBulk, Snmpd).Variables.Cast<Variable>().Select(v => v.Id));

				string lName = "b1-" + Guid.NewGuid().ToString("N").Substring(0, 8);
				var lSet = new SetMessage { Version = SnmpVersion.Two, Community = "private" };
				lSet.Variables.Add(new Variable(SysName, new OctetString(lName)));
				Assert.Equal(ErrorStatus.NoError, lSocket.GetResponse(lSet, Snmpd).ErrorStatus);

				VariableList lWalk = lSocket.Walk("1.3.6.1.2.1.1", SnmpVersion.Two, "public", null, Snmpd, 0);
				Assert.Equal(lName, lWalk[SysName].Value.ToString());
				Assert.Equal(lWalk.Keys, lSocket.Walk("1.3.6.1.2.1.1", SnmpVersion.Two, "public", null, Snmpd, 0, 5).Keys);

				// ifTable as [row, column]: ifIndex and ifDescr of the first interface.
				Variable[,] lTable = lSocket.GetTable("1.3.6.1.2.1.2.2", SnmpVersion.Two, "public", null, Snmpd, 0);
				Assert.Equal("1.3.6.1.2.1.2.2.1.1.1", lTable[0, 0].Id);
				Assert.Equal("1.3.6.1.2.1.2.2.1.2.1", lTable[0, 1].Id);

				// A value read as hex: an empty octet string gives an empty string, whatever the delimiter.
				Assert.Equal("", new OctetString(new byte[0]).ToHexString(":"));
				// A repeat count of zero, then octets the last hint segment formats one at a time.
				var lHinted = System.Threading.Tasks.Task.Run(() => new OctetString(new byte[] { 0, 1, 2 }).ToString("*1x:"));
				Assert.True(lHinted.Wait(5000));
				Assert.Equal("01:02", lHinted.Result);
			}
		}

		[Fact]
		public void B2_AgentAnswersSnmpgetAndSnmpwalk()
		{
			// Begins behind the licence check by its own call.
			BeginBehindLicenceCheck();
			Agent lAgent = StartAgent();
			lAgent.Security.AuthoritativeEngine.Users.Add("shaaes", new User("shaaes", "authpass123", AuthenticationProtocol.Sha, "privpass123", PrivacyProtocol.Aes128));
			try
			{
				Assert.Equal("\"agenthost\"", Tool("snmpget", "-v2c -c public -Oqv 127.0.0.1:16171 " + SysName).Item2.Trim());
				string lWalk = Tool("snmpwalk", "-v1 -c public -Oq 127.0.0.1:16171 .1").Item2;
				Assert.Contains(".1.3.6.1.2.1.1.1.0 \"Briderix agent\"", lWalk);
				Assert.Contains(".1.3.6.1.4.1.99999.1.0 42", lWalk);
				// snmpget first discovers the agent's engine (a report), then asks with SHA and AES.
				Assert.Equal("\"agenthost\"", Tool("snmpget", "-v3 -u shaaes -l authPriv -a SHA -A authpass123 -x AES -X privpass123 -Oqv 127.0.0.1:16171 " + SysName).Item2.Trim());
				// An unsigned value with the top bit set gets a leading 0x00; a small one takes the fewest bytes.
				Assert.Equal(new byte[] { 0x42, 0x05, 0x00, 0xB2, 0xD0, 0x5E, 0x00 }, new Gauge(3000000000).Encode());
				Assert.Equal(new byte[] { 0x41, 0x02, 0x00, 0xC8 }, new Counter(200).Encode());
			}
			finally
			{
				lAgent.Close();
			}
		}

		[Fact]
		public void B3_TrapsAndInformsBothWays()
		{
			// Begins behind the licence check by its own call.
			BeginBehindLicenceCheck();
			var lReceived = new BlockingCollection<MessageBase>();
			var lManager = new Manager();
			lManager.Start((manager, message, state) =>
			{
				if (message is InformMessage)
					manager.Send(manager.CreateResponse((InformMessage)message), message.Origin);
				lReceived.Add(message);
			}, Local(ManagerPort), false, null);
			try
			{
				Tool("snmptrap", "-v1 -c public 127.0.0.1:16172 1.3.6.1.4.1.99999 127.0.0.1 3 0 \"\" 1.3.6.1.2.1.2.2.1.1.3 i 3");
				MessageBase lTrap;
				Assert.True(lReceived.TryTake(out lTrap, 5000));
				Assert.IsType<global::Briderix.Snmp.Trap1.linkUp>(lTrap);
				Assert.Equal("1.3.6.1.4.1.99999", ((Trap1Message)lTrap).Enterprise);
				Assert.Equal("1.3.6.1.2.1.2.2.1.1.3", lTrap.Variables[0].Id);

				Tool("snmptrap", "-v2c -c public 127.0.0.1:16172 \"\" 1.3.6.1.6.3.1.1.5.1 1.3.6.1.2.1.1.5.0 s trapsender");
				Assert.True(lReceived.TryTake(out lTrap, 5000));
				Assert.IsType<global::Briderix.Snmp.Trap2.coldStart>(lTrap);

				// snmpinform exits 0 only when the manager acknowledged the inform.
				Assert.Equal(0, Tool("snmpinform", "-v2c -c public -t 2 -r 0 127.0.0.1:16172 \"\" 1.3.6.1.6.3.1.1.5.2").Item1);
				Assert.True(lReceived.TryTake(out lTrap, 5000));
				Assert.IsType<InformMessage>(lTrap);
			}
			finally
			{
				lManager.Close();
			}

			// The component sends to snmptrapd, started here as a child with a config in a temp folder.
			string lFolder = Path.Combine(Path.GetTempPath(), "snmptrapd-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(lFolder);
			string lConfig = Path.Combine(lFolder, "snmptrapd.conf"), lLog = Path.Combine(lFolder, "snmptrapd.log");
			File.WriteAllText(lConfig, "authCommunity log,net public\n");
			var lTrapd = Process.Start(new ProcessStartInfo("snmptrapd", "-f -C -c " + lConfig + " -m \"\" -On -Lf " + lLog + " udp:127.0.0.1:" + TrapdPort) { UseShellExecute = false });
			try
			{
				Func<string> lRead = () => File.Exists(lLog) ? File.ReadAllText(lLog) : "";
				for (int i = 0; i < 50 && !lRead().Contains("NET-SNMP version"); i++)
					Thread.Sleep(100);
				// The agent stays open until snmptrapd logged its traps: Send only queues the datagram.
				var lAgent = new Agent();
				lAgent.Open(Local(0), false);
				try
				{
					var lLinkDown = new global::Briderix.Snmp.Trap1.linkDown("1.3.6.1.4.1.99999", 1234) { AgentAddress = "127.0.0.1" };
					lLinkDown.Variables.Add(new Variable("1.3.6.1.2.1.2.2.1.1.3", new Integer(3)));
					lAgent.Send(lLinkDown, Local(TrapdPort));
					var lWarmStart = new global::Briderix.Snmp.Trap2.warmStart(5678);
					lWarmStart.Variables.Add(new Variable(SysName, new OctetString("trap2host")));
					lAgent.Send(lWarmStart, Local(TrapdPort));

					var lInform = new InformMessage { Community = "public" };
					lInform.Variables.Add(new Variable("1.3.6.1.2.1.1.3.0", new TimeTicks(99)));
					lInform.Variables.Add(new Variable("1.3.6.1.6.3.1.1.4.1.0", new Id("1.3.6.1.6.3.1.1.5.1")));
					lInform.Variables.Add(new Variable(SysName, new OctetString("informhost")));
					using (var lSocket = new SnmpSocket(lAgent, Local(0)))
						Assert.Equal(ErrorStatus.NoError, lSocket.GetResponse(lInform, Local(TrapdPort), 1).ErrorStatus);
					for (int i = 0; i < 50 && !(lRead().Contains("trap2host") && lRead().Contains("informhost")); i++)
						Thread.Sleep(100);
				}
				finally
				{
					lAgent.Close();
				}
				string lReceivedByTrapd = lRead();
				Assert.Contains("Link Down", lReceivedByTrapd);
				Assert.Contains("trap2host", lReceivedByTrapd);
				Assert.Contains("informhost", lReceivedByTrapd);
			}
			finally
			{
				lTrapd.Kill();
				lTrapd.WaitForExit();
				Directory.Delete(lFolder, true);
			}
		}

		[Fact]
		public void V3UsersAuthenticateAndEncryptAgainstSnmpd()
		{
			// Begins behind the licence check by its own call.
			BeginBehindLicenceCheck();
			using (var lManager = new Manager())
			using (var lSocket = new SnmpSocket(lManager, Local(0)))
			{
				foreach (User lUser in new[] {
					new User("md5only", "authpass123", AuthenticationProtocol.Md5),
					new User("shaaes", "authpass123", AuthenticationProtocol.Sha, "privpass123", PrivacyProtocol.Aes128) })
					Assert.Equal("TestLab", Get(lSocket, Snmpd, SnmpVersion.Three, lUser, SysLocation).Variables[0].Value.ToString());

				// A wrong password or an unknown user gets snmpd's report, not data.
				var lWrong = Get(lSocket, Snmpd, SnmpVersion.Three, new User("md5des", "wrongpass123", AuthenticationProtocol.Md5, "privpass123", PrivacyProtocol.Des), SysLocation);
				Assert.Equal(ReportType.AuthenticationFailed, Assert.IsType<ReportMessage>(lWrong).Type);
				var lUnknown = Get(lSocket, Snmpd, SnmpVersion.Three, new User("nobody", "authpass123", AuthenticationProtocol.Md5), SysLocation);
				Assert.Equal(ReportType.UnknownUsername, Assert.IsType<ReportMessage>(lUnknown).Type);
			}
		}

		[Fact]
		public void AgentV3UsersAndReports()
		{
			// Begins behind the licence check by its own call.
			BeginBehindLicenceCheck();
			Agent lAgent = StartAgent();
			lAgent.Security.AuthoritativeEngine.Users.Add("md5des", new User("md5des", "authpass123", AuthenticationProtocol.Md5, "privpass123", PrivacyProtocol.Des));
			lAgent.Security.AuthoritativeEngine.Users.Add("md5only", new User("md5only", "authpass123", AuthenticationProtocol.Md5));
			lAgent.Security.AuthoritativeEngine.Users.Add("sha256", new User("sha256", "authpass123", AuthenticationProtocol.Sha, "privpass123", PrivacyProtocol.Aes256));
			try
			{
				string lGet = "-Oqv 127.0.0.1:16171 " + SysName;
				Assert.Equal("\"agenthost\"", Tool("snmpget", "-v3 -u md5des -l authPriv -a MD5 -A authpass123 -x DES -X privpass123 " + lGet).Item2.Trim());
				Assert.Equal("\"agenthost\"", Tool("snmpget", "-v3 -u md5only -l authNoPriv -a MD5 -A authpass123 " + lGet).Item2.Trim());
				// AES-256 keys are extended as Cisco's (Reeder) scheme does: net-snmp's AES256C.
				Assert.Equal("\"agenthost\"", Tool("snmpget", "-v3 -u sha256 -l authPriv -a SHA -A authpass123 -x AES256C -X privpass123 " + lGet).Item2.Trim());
				Assert.Contains("Authentication failure", Tool("snmpget", "-v3 -u md5des -l authPriv -a MD5 -A wrongpass123 -x DES -X privpass123 " + lGet).Item2);
				Assert.Contains("Unknown user name", Tool("snmpget", "-v3 -u nobody -l authNoPriv -a MD5 -A authpass123 " + lGet).Item2);

				// The component's own manager (its time probe is authNoPriv for any user) with 3DES, which net-snmp lacks.
				lAgent.Security.AuthoritativeEngine.Users.Add("md53des", new User("md53des", "authpass123", AuthenticationProtocol.Md5, "privpass123", PrivacyProtocol.TripleDes));
				using (var lManager = new Manager())
				using (var lSocket = new SnmpSocket(lManager, Local(0)))
					Assert.Equal("agenthost", Get(lSocket, Local(AgentPort), SnmpVersion.Three, new User("md53des", "authpass123", AuthenticationProtocol.Md5, "privpass123", PrivacyProtocol.TripleDes), SysName).Variables[0].Value.ToString());
			}
			finally
			{
				lAgent.Close();
			}
		}

		[Fact]
		public void AgentErrorStatusesFollowTheVersion()
		{
			// Begins behind the licence check by its own call.
			BeginBehindLicenceCheck();
			Agent lAgent = StartAgent();
			try
			{
				using (var lSocket = new SnmpSocket(lAgent, Local(0)))
				{
					var lAgentEP = Local(AgentPort);
					// A missing object: v1 fails the request at its (zero-based) index, v2 marks the variable.
					ResponseMessage lGet = Get(lSocket, lAgentEP, SnmpVersion.One, null, SysName, "1.3.6.1.2.1.1.99.0");
					Assert.Equal(ErrorStatus.NoSuchName, lGet.ErrorStatus);
					Assert.Equal(1, lGet.ErrorIndex);
					Assert.IsType<NoSuchObject>(Get(lSocket, lAgentEP, SnmpVersion.Two, null, "1.3.6.1.2.1.1.99.0").Variables[0].Value);

					// A value its definition makes not accessible: v2 get marks it, get-next passes over it.
					lAgent.Variables.Add(new Variable("1.3.6.1.4.1.99999.1.1.0", new Integer(7)) { Definition = new MibNode(Usage.Object, "1.3.6.1.4.1.99999.1.1", "INTEGER", Access.NotAccessible, Status.Mandatory, null, "hidden", typeof(Integer), null, null, null, null, null, null, "TEST-MIB", null) });
					Assert.IsType<NoSuchObject>(Get(lSocket, lAgentEP, SnmpVersion.Two, null, "1.3.6.1.4.1.99999.1.1.0").Variables[0].Value);

					// Past the last readable variable: v1 NoSuchName, v2 EndOfMibView.
					foreach (SnmpVersion lVersion in new[] { SnmpVersion.One, SnmpVersion.Two })
					{
						var lNext = new GetNextMessage { Version = lVersion, Community = "public" };
						lNext.Variables.Add(new Variable("1.3.6.1.4.1.99999.1.0"));
						ResponseMessage lLast = lSocket.GetResponse(lNext, lAgentEP);
						if (lVersion == SnmpVersion.One)
							Assert.Equal(ErrorStatus.NoSuchName, lLast.ErrorStatus);
						else
							Assert.IsType<EndOfMibView>(lLast.Variables[0].Value);
					}

					// Set: the same type is written; another type or an unknown variable is refused, and nothing is written.
					Func<SnmpVersion, string, SimpleTaggedType, ResponseMessage> lSet = (version, id, value) =>
					{
						var lMessage = new SetMessage { Version = version, Community = "private" };
						lMessage.Variables.Add(new Variable(id, value));
						return lSocket.GetResponse(lMessage, lAgentEP);
					};
					Assert.Equal(ErrorStatus.NoError, lSet(SnmpVersion.Two, SysName, new OctetString("renamed")).ErrorStatus);
					Assert.Equal("renamed", lAgent.Variables[SysName].Value.ToString());
					Assert.Equal(ErrorStatus.WrongType, lSet(SnmpVersion.Two, SysName, new Integer(1)).ErrorStatus);
					Assert.Equal(ErrorStatus.BadValue, lSet(SnmpVersion.One, SysName, new Integer(1)).ErrorStatus);
					Assert.Equal(ErrorStatus.NoAccess, lSet(SnmpVersion.Two, "1.3.6.1.4.1.99999.2.0", new Integer(1)).ErrorStatus);
					Assert.Equal("renamed", lAgent.Variables[SysName].Value.ToString());
					Assert.False(lAgent.Variables.ContainsKey("1.3.6.1.4.1.99999.2.0"));
				}
			}
			finally
			{
				lAgent.Close();
			}
		}

		private const string TestMib = @"TEST-MIB DEFINITIONS ::= BEGIN
IMPORTS enterprises, OBJECT-TYPE, Counter FROM RFC1155-SMI
        DisplayString FROM RFC1213-MIB
        TRAP-TYPE FROM RFC-1215;

testCompany OBJECT IDENTIFIER ::= { enterprises 99999 }
testObjects OBJECT IDENTIFIER ::= { testCompany products(1) 2 }

testName OBJECT-TYPE
    SYNTAX  DisplayString (SIZE (0..64))
    ACCESS  read-write
    STATUS  mandatory
    DESCRIPTION ""The name of the test device.""
    ::= { testObjects 1 }

testTable OBJECT-TYPE
    SYNTAX  SEQUENCE OF TestEntry
    ACCESS  not-accessible
    STATUS  mandatory
    DESCRIPTION ""A table.""
    ::= { testObjects 3 }

testEntry OBJECT-TYPE
    SYNTAX  TestEntry
    ACCESS  not-accessible
    STATUS  mandatory
    DESCRIPTION ""A row.""
    INDEX   { testIndex }
    ::= { testTable 1 }

TestEntry ::= SEQUENCE { testIndex INTEGER, testCount Counter }

testIndex OBJECT-TYPE
    SYNTAX  INTEGER
    ACCESS  read-only
    STATUS  mandatory
    DESCRIPTION ""The index.""
    ::= { testEntry 1 }

testAlarm TRAP-TYPE
    ENTERPRISE testCompany
    VARIABLES { testName }
    DESCRIPTION ""An alarm.""
    ::= 7

END
";

		[Fact]
		public void B4_ParseMibBuildTreeAndGenerateSource()
		{
			var lMib = new MibNodes();
			lMib.Parse(new MemoryStream(Encoding.ASCII.GetBytes(TestMib)));
			// Debian's net-snmp MIBs (libsnmp-base), where present.
			foreach (string lFile in new[] { "NET-SNMP-TC.txt", "NET-SNMP-MIB.txt", "UCD-SNMP-MIB.txt" }.Select(f => "/usr/share/snmp/mibs/" + f).Where(File.Exists))
				using (Stream lStream = File.OpenRead(lFile))
					lMib.Parse(lStream);
			lMib.GenerateNodes();

			Func<string, MibNode> lNode = name => lMib.First(n => n.Name == name);
			Assert.Equal("1.3.6.1.4.1.99999.1.2.1", lNode("testName").Oid);
			Assert.Equal(Access.ReadWrite, lNode("testName").Access);
			Assert.Equal(Usage.Table, lNode("testTable").Usage);
			Assert.Equal(Usage.TableRow, lNode("testEntry").Usage);
			Assert.Equal(Usage.TableColumn, lNode("testIndex").Usage);
			Assert.Equal(Usage.Trap, lNode("testAlarm").Usage);
			if (File.Exists("/usr/share/snmp/mibs/UCD-SNMP-MIB.txt"))
				Assert.Equal("1.3.6.1.4.1.2021.4.5", lNode("memTotalReal").Oid);

			// The generated C# compiles and loads the same nodes.
			var lSource = new MemoryStream();
			lMib.GenerateCode(lSource, Language.CSharp);
			var lParameters = new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll", typeof(MibNodes).Assembly.Location }) { GenerateInMemory = true };
			var lResults = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(lParameters, Encoding.UTF8.GetString(lSource.ToArray()));
			Assert.Empty(lResults.Errors.Cast<System.CodeDom.Compiler.CompilerError>().Where(e => !e.IsWarning));
			var lLoaded = new MibNodes();
			lResults.CompiledAssembly.GetTypes().Single(t => t.Name == "CompiledMib").GetMethod("Load").Invoke(null, new object[] { lLoaded });
			Assert.Equal(lMib.Count, lLoaded.Count);

			// MibCompilerForm (internal) opens, under Xvfb as the README's test command runs.
			Type lFormType = typeof(MibNodes).Assembly.GetType("MibCompiler.MibCompilerForm");
			using (var lForm = (IDisposable)Activator.CreateInstance(lFormType, true))
			{
				lFormType.GetMethod("Show", Type.EmptyTypes).Invoke(lForm, null);
				lFormType.BaseType.Assembly.GetType("System.Windows.Forms.Application").GetMethod("DoEvents").Invoke(null, null);
				Assert.True((bool)lFormType.GetProperty("Visible").GetValue(lForm));
				lFormType.GetMethod("Close").Invoke(lForm, null);
			}
		}

		[Fact]
		public void GenerateNodesNamesAnUnparsedImport()
		{
			var lMib = new MibNodes();
			lMib.Parse(new MemoryStream(Encoding.ASCII.GetBytes("BAD-MIB DEFINITIONS ::= BEGIN\nIMPORTS fooBranch FROM FOO-MIB;\nbadObj OBJECT IDENTIFIER ::= { fooBranch 3 }\nEND\n")));
			var lError = Assert.Throws<ApplicationException>(() => lMib.GenerateNodes());
			Assert.Equal("Unable to resolve fooBranch, used by badObj in module BAD-MIB: it is imported from FOO-MIB, which has not been parsed.", lError.Message);
		}

		[Fact]
		public void B5_ComponentsRefuseWithoutLicence()
		{
			// No check has passed: the licence check runs, finds no licence and refuses.
			object lLastCheck = LastCheckTicks.GetValue(null);
			LastCheckTicks.SetValue(null, 0L);
			try
			{
				Assert.ThrowsAny<LicenseException>(() => new Agent());
				Assert.ThrowsAny<LicenseException>(() => new Manager());
				Assert.ThrowsAny<LicenseException>(() => new GetMessage());
			}
			finally
			{
				LastCheckTicks.SetValue(null, lLastCheck);
			}
		}
	}
}
