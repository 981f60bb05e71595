using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using LumiSoft.Net;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MimeKit;
using ServerSentinel.Tests.Service;
using Xunit;

namespace ServerSentinel.Tests.Mail
{
	/// <summary>
	/// The Mail plug-in's sensors and action (M1–M5) and the core's e-mail action (C22), against the mail
	/// servers .ci/run starts: postfix (SMTP on 127.0.0.1:12025, delivering to the Maildir of the test user
	/// ssmail) and dovecot (POP3 on 12110, IMAP with quota on 12143). The plug-in is loaded from bin/Libraries
	/// as the service loads it, so the test reaches its types through the instance factory and dynamic.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig is one per process.
	public class MailTests : IClassFixture<MailTests.Database>
	{
		private const string Host = "127.0.0.1";
		private const string User = "ssmail";
		private const string Password = "ssmail-pass";
		private const string Address = "ssmail@localhost";

		/// <summary>
		/// WatchConfig as the service creates it (WatchConfig.CreateInstance) in the repo's bin/, whose
		/// Libraries/ holds the plug-ins, on a new SQLite database; one for the tests of this class.
		/// </summary>
		public class Database
		{
			public readonly WatchConfig Config;

			public Database()
			{
				string lFolder = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(lFolder);
				// The stored database settings' file name is hidden (see ServiceTests.CreateDatabase).
				typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static)
					.SetValue(null, new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")));
				typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);
				WatchConfig.WatchConfigTestEnvironment = true;
				// The library manager reads Libraries/ from the current directory; the tests run in tests/ServerSentinel.Tests/bin.
				Environment.CurrentDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin"));
				Config = WatchConfig.CreateInstance();
				Config.GroupRepository.Initialize();
			}
		}

		private readonly WatchConfig mConfig;

		public MailTests(Database pDatabase)
		{
			mConfig = pDatabase.Config;
		}

		/// <summary>
		/// A new sensor or action as the GUI creates one (InstanceFactory.InstantiateByName with its type's
		/// full name); a sensor is then activated.
		/// </summary>
		private dynamic Create(string pTypeName)
		{
			object lObject = WatchConfig.InstanceFactory.InstantiateByName(pTypeName);
			Assert.NotNull(lObject);
			return lObject is Sensor lSensor ? Activate(lSensor) : lObject;
		}

		/// <summary>
		/// Activates the sensor in the root group, with the rules and triggers Sensor.CopyTo sets.
		/// </summary>
		private Sensor Activate(Sensor pSensor)
		{
			pSensor.ParentGroup = mConfig.GroupRepository.Single();
			pSensor.State = SensorState.Activated;
			return pSensor;
		}

		/// <summary>The test user's credential, saved as the credential editor saves it.</summary>
		private Credential NewCredential()
		{
			var lCredential = new Credential { Username = User, PasswordPlain = Password };
			mConfig.CredentialRepository.Add(lCredential);
			return lCredential;
		}

		/// <summary>
		/// Saves the sensor and runs it as the service's scheduled check does (SensorJob); returns its data.
		/// </summary>
		private dynamic Check(Sensor pSensor)
		{
			if (!mConfig.SensorRepository.ContainsGuid(pSensor.Guid))
				mConfig.SensorRepository.Add(pSensor);
			new SensorJob { SensorGuid = pSensor.Guid }.Execute(null).Wait();
			return pSensor.SensorData;
		}

		/// <summary>
		/// Runs a file sensor named "mail check" without a path (its check reports WARNING) whose condition
		/// "status is not OK" fires <paramref name="pAction"/>; returns the action's log entry.
		/// </summary>
		private ActionLog Fire(Cysaren.ServerSentinel.Actions.Action pAction)
		{
			mConfig.ActionRepository.Add(pAction);
			Sensor lSensor = Activate(new FileSensor { Name = "mail check" });
			var lCondition = new ConditionRelation
			{
				Name = "not OK",
				PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString(),
				Criterion = new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Inequality, new ConstantOperand(SensorStatus.OK.ToString()))
			};
			lCondition.AssociatedActions.Add(pAction);
			lSensor.Rules.Add(lCondition);
			Check(lSensor);
			return ActionLogRepository.Get().Single(i => i.ActionName == pAction.Name);
		}

		/// <summary>The test user's IMAP inbox, opened read-write.</summary>
		private static ImapClient OpenInbox()
		{
			var lClient = new ImapClient();
			lClient.Connect(Host, 12143, MailKit.Security.SecureSocketOptions.None);
			lClient.Authenticate(User, Password);
			lClient.Inbox.Open(FolderAccess.ReadWrite);
			return lClient;
		}

		/// <summary>
		/// Empties the test user's inbox, subscribes it and stores one unseen message in it; returns the
		/// message's size as the server counts it.
		/// </summary>
		private static long ResetInbox()
		{
			using (ImapClient lClient = OpenInbox())
			{
				lClient.Inbox.AddFlags(UniqueIdRange.All, MessageFlags.Deleted, true);
				lClient.Inbox.Expunge();
				lClient.Inbox.Subscribe();
				var lMessage = new MimeMessage { Subject = "stored" };
				lMessage.From.Add(MailboxAddress.Parse(Address));
				lMessage.To.Add(MailboxAddress.Parse(Address));
				lMessage.Body = new TextPart("plain") { Text = "A stored message." };
				lClient.Inbox.Append(lMessage);
				return lClient.Inbox.Fetch(0, -1, MessageSummaryItems.Size).Single().Size.Value;
			}
		}

		[Fact]
		public void M1_SmtpSensorReportsGreetingFeaturesAndAuthMethods()
		{
			// As the SMTP sensor's editor leaves it: server, port, no encryption, a credential, the EHLO name.
			dynamic lSensor = Create("Cysaren.ServerSentinel.Sensors.SmtpSensor");
			lSensor.RemoteHost = Host;
			lSensor.RemotePort = 12025;
			lSensor.Encryption = SslMode.None;
			lSensor.Credential = NewCredential();
			lSensor.RegisteredDnsHostname = "sentinel.test";

			dynamic lData = Check(lSensor);
			Assert.Equal(SensorStatus.OK, (SensorStatus)lData.StatusFlag);
			Assert.Equal("localhost ESMTP Postfix", (string)lData.GreetingText);
			Assert.True((bool)lData.EsmtpSupported);
			Assert.Contains("PIPELINING", (string)lData.EsmtpFeatures);
			Assert.Equal(10240000, (int)lData.MaxAllowedMessageSize);
			Assert.Equal("PLAIN LOGIN", (string)lData.SaslAuthMethods);

			// STARTTLS asked of a server that does not offer it.
			lSensor.Encryption = SslMode.TLS;
			lData = Check(lSensor);
			Assert.Equal(SensorStatus.ERROR, (SensorStatus)lData.StatusFlag);
			Assert.StartsWith("Unable to check the SMTP server 127.0.0.1.", (string)lData.ErrorMessage);
		}

		[Fact]
		public void M2_Pop3SensorReportsGreetingCapabilitiesAndMailbox()
		{
			long lSize = ResetInbox();
			// As the POP3 sensor's editor leaves it: server, port, no encryption, the credential.
			dynamic lSensor = Create("Cysaren.ServerSentinel.Sensors.Pop3Sensor");
			lSensor.RemoteHost = Host;
			lSensor.RemotePort = 12110;
			lSensor.Encryption = SslMode.None;
			lSensor.Credential = NewCredential();

			dynamic lData = Check(lSensor);
			Assert.Equal(SensorStatus.OK, (SensorStatus)lData.StatusFlag);
			Assert.Equal("Dovecot (Debian) ready.", (string)lData.GreetingsText);
			Assert.Contains("USER", ((string)lData.ExtendedCapabilities).Split(new[] { Environment.NewLine }, StringSplitOptions.None));
			Assert.Equal(1, (int)lData.NumberOfMessagesTotal);
			Assert.Equal(lSize, (long)lData.SizeMessagesTotal);
			// The default condition (it sends the default mail) holds while mail is in the mailbox, not for an empty one.
			Criterion lDefault = ((ConditionRelation)lSensor.CreateDefaultCondition()).Criterion;
			Assert.True(lDefault.IsMatch(lData));
			Assert.False(lDefault.IsMatch(lSensor.CreateSensorData()));

			// STLS asked of a server that does not offer it.
			lSensor.Encryption = SslMode.TLS;
			lData = Check(lSensor);
			Assert.Equal(SensorStatus.ERROR, (SensorStatus)lData.StatusFlag);
			Assert.StartsWith("The POP3 server 127.0.0.1 does not support TLS", (string)lData.ErrorMessage);
		}

		[Fact]
		public void M3_ImapSensorReportsFolderStatusSizeAndQuota()
		{
			long lSize = ResetInbox();
			// As the IMAP sensor's editor leaves it: server, port, no encryption, the credential and a
			// folder chosen from the list the editor fetches (ImapSensor.GetAllFolders).
			dynamic lSensor = Create("Cysaren.ServerSentinel.Sensors.ImapSensor");
			lSensor.RemoteHost = Host;
			lSensor.Encryption = SslMode.None;
			lSensor.RemotePort = 12143;
			lSensor.Credential = NewCredential();
			Assert.Contains("INBOX", (IEnumerable<string>)lSensor.GetAllFolders());
			lSensor.ImapFolder = "INBOX";

			dynamic lData = Check(lSensor);
			Assert.Equal(SensorStatus.OK, (SensorStatus)lData.StatusFlag);
			Assert.Equal(1L, (long)lData.FolderMessages);
			Assert.Equal(1L, (long)lData.MessagesCountUnseen);
			Assert.Equal(lSize, (long)lData.MessagesTotalSize);
			Assert.Equal("INBOX" + Environment.NewLine, (string)lData.SubscribedFolders);
			// A longer list of folders is cut to the length of its column (ImapSensorDataMapping: 511).
			lData.SubscribedFolders = string.Concat(Enumerable.Repeat("INBOX/Archive" + Environment.NewLine, 40));
			Assert.Equal(Int16.MaxValue / 64, ((string)lData.SubscribedFolders).Length);
			// dovecot's quota (.ci/run): 10 MB (counted in KB) and 1000 messages for the root "User quota".
			Assert.Equal("User quota", (string)lData.FolderQuotaRootName);
			Assert.Equal(10240L, (long)lData.FolderMaxStorage);
			// The reading as saved and read back.
			Assert.Equal(10240L, (long)((dynamic)SensorDataRepository.Instance.Get((Sensor)lSensor, 1).Single()).FolderMaxStorage);
			Assert.Equal(1000L, (long)lData.FolderMaxMessages);
			Assert.Equal(1L, (long)lData.FolderStorage);

			// A folder the server does not have.
			lSensor.ImapFolder = "NoSuchFolder";
			lData = Check(lSensor);
			Assert.Equal(SensorStatus.ERROR, (SensorStatus)lData.StatusFlag);
			Assert.StartsWith("Unable to check the IMAP server 127.0.0.1.", (string)lData.ErrorMessage);
		}

		[Fact]
		public void M4_MailFlowSensorFindsItsMailInTheInbox()
		{
			// As the mail-flow sensor's editor leaves it: the outgoing server with its credential, sender and
			// recipient, then the incoming server (IMAP, then POP3) with its credential and timeout.
			dynamic lSensor = Create("Cysaren.ServerSentinel.Sensors.MailFlowSensor");
			lSensor.SmtpHost = Host;
			lSensor.SmtpPort = 12025;
			lSensor.SmtpSslMode = SslMode.None;
			lSensor.SmtpNetworkCredentials = NewCredential();
			lSensor.SenderEmailAddress = "sentinel@localhost";
			lSensor.RecipientEmailAddress = Address;
			lSensor.RemoteHost = Host;
			lSensor.RemotePort = 12143;
			lSensor.IncomingMailServerSslMode = SslMode.None;
			lSensor.Credential = lSensor.SmtpNetworkCredentials;
			lSensor.IncomingMailServerTimeout = 20;

			dynamic lData = Check(lSensor);
			Assert.Equal(SensorStatus.OK, (SensorStatus)lData.StatusFlag);
			Assert.True((bool)lData.EmailArrived);

			lSensor.IncomingMailServerProtocol = (dynamic)Enum.Parse(((object)lSensor.IncomingMailServerProtocol).GetType(), "POP3");
			lSensor.RemotePort = 12110;
			lData = Check(lSensor);
			Assert.Equal(SensorStatus.OK, (SensorStatus)lData.StatusFlag);
			Assert.True((bool)lData.EmailArrived);

			// A recipient the server does not know: the mail is refused.
			lSensor.RecipientEmailAddress = "nosuchuser@localhost";
			lData = Check(lSensor);
			Assert.Equal(SensorStatus.ERROR, (SensorStatus)lData.StatusFlag);
			Assert.Contains("User unknown", (string)lData.ErrorMessage);
		}

		[Fact]
		public void M5_ExchangeTaskActionSendsCreateItem()
		{
			// The action calls https://<server>/ews/Exchange.asmx. Mono cannot make a certificate here
			// (CertificateRequest is not supported), so the test's https address is handed to its HTTP
			// listener through the framework's own hook, WebRequest.RegisterPrefix.
			int lPort = ConfigTestTests.FreePort();
			WebRequest.RegisterPrefix("https://" + Host + ":" + lPort + "/", new ToHttp());
			var lListener = new HttpListener();
			lListener.Prefixes.Add("http://" + Host + ":" + lPort + "/");
			lListener.Start();
			try
			{
				string lRequest = null;
				Task lServed = lListener.GetContextAsync().ContinueWith(pContext =>
				{
					using (var lReader = new StreamReader(pContext.Result.Request.InputStream))
						lRequest = lReader.ReadToEnd();
					byte[] lAnswer = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
						"<m:CreateItemResponse xmlns:m=\"http://schemas.microsoft.com/exchange/services/2006/messages\"><m:ResponseMessages>" +
						"<m:CreateItemResponseMessage ResponseClass=\"Success\" /></m:ResponseMessages></m:CreateItemResponse></s:Body></s:Envelope>");
					pContext.Result.Response.ContentType = "text/xml; charset=utf-8";
					pContext.Result.Response.OutputStream.Write(lAnswer, 0, lAnswer.Length);
					pContext.Result.Response.Close();
				});

				// As the task action's editor leaves it: server, mailbox, subject and body with variables,
				// priority, start and due days, a reminder.
				dynamic lAction = Create("Cysaren.ServerSentinel.Actions.OutlookTaskAction");
				lAction.Name = "task";
				lAction.ExchangeServer = Host + ":" + lPort;
				lAction.TargetMailbox = Address;
				lAction.SubjectTemplate = "[$Name$] is [$StatusFlag$]";
				lAction.MessageTemplate = "Check [$Name$].";
				lAction.Priority = (dynamic)Enum.Parse(((object)lAction.Priority).GetType(), "High");
				lAction.StartInXDays = 1;
				lAction.DueInXDays = 2;
				lAction.IsReminderEnabled = true;
				lAction.RemindInXDays = 1;
				lAction.ReminderTime = TimeSpan.FromHours(9);

				ActionLog lEntry = Fire(lAction);
				Assert.True(lServed.Wait(TimeSpan.FromSeconds(10)));
				Assert.Equal(ActionResultTypes.OK, lEntry.ResultType);
				XNamespace lTypes = "http://schemas.microsoft.com/exchange/services/2006/types";
				XElement lTask = XDocument.Parse(lRequest).Descendants(lTypes + "Task").Single();
				Assert.Equal("mail check is Warning", (string)lTask.Element(lTypes + "Subject"));
				Assert.Equal("Check mail check.", (string)lTask.Element(lTypes + "Body"));
				Assert.Equal("High", (string)lTask.Element(lTypes + "Importance"));
				string lTomorrow = DateTime.UtcNow.Date.AddDays(1).ToString("yyyy-MM-dd");
				Assert.Equal(lTomorrow + "T00:00:00Z", (string)lTask.Element(lTypes + "StartDate"));
				Assert.Equal(lTomorrow + "T09:00:00Z", (string)lTask.Element(lTypes + "ReminderDueBy"));
				Assert.Equal(Address, XDocument.Parse(lRequest).Descendants(lTypes + "EmailAddress").Single().Value);
			}
			finally
			{
				lListener.Close();
			}

			// Nothing answers at the server's address any more.
			dynamic lUnreachable = Create("Cysaren.ServerSentinel.Actions.OutlookTaskAction");
			lUnreachable.Name = "task without server";
			lUnreachable.ExchangeServer = Host + ":" + lPort;
			Assert.Equal(ActionResultTypes.Error, Fire(lUnreachable).ResultType);
		}

		/// <summary>Creates a plain HTTP request for an https address (see M5).</summary>
		private class ToHttp : IWebRequestCreate
		{
			public WebRequest Create(Uri pUri)
			{
				return WebRequest.CreateHttp(new UriBuilder(pUri) { Scheme = "http" }.Uri);
			}
		}

		[Fact]
		public void C22_EmailActionDeliversRenderedSubjectAndBody()
		{
			// The mail settings as the settings dialog saves them (MailSettingsControl.SaveSettings), which a
			// new e-mail action takes over (ActionNotificationEmail.SetupInitialValues).
			Settings.Template.SmtpServer = Host;
			Settings.Template.SmtpPort = 12025;
			Settings.Template.SmtpEncryptionMode = SslMode.None;
			Settings.Template.EmailFrom = "Sentinel <sentinel@localhost>";
			Settings.Template.EmailRecipients = Address;
			// Then the action's editor: its name, subject and body with variables.
			ActionNotificationEmail lAction = Create(typeof(ActionNotificationEmail).FullName);
			lAction.Name = "mail";
			string lSubject = "[$Name$] is [$StatusFlag$] " + Guid.NewGuid();
			lAction.SubjectTemplate = lSubject;
			lAction.MessageTemplate = "Check [$Name$].";

			Assert.Equal(ActionResultTypes.OK, Fire(lAction).ResultType);
			lSubject = lSubject.Replace("[$Name$] is [$StatusFlag$]", "mail check is Warning");
			MimeMessage lMessage = null;
			for (int i = 0; i < 50 && lMessage == null; i++, Thread.Sleep(200))
			{
				using (ImapClient lClient = OpenInbox())
				{
					UniqueId lFound = lClient.Inbox.Search(SearchQuery.SubjectContains(lSubject)).SingleOrDefault();
					if (lFound.IsValid)
						lMessage = lClient.Inbox.GetMessage(lFound);
				}
			}
			Assert.NotNull(lMessage);
			Assert.Equal(lSubject, lMessage.Subject);
			Assert.Equal("sentinel@localhost", lMessage.From.Mailboxes.Single().Address);
			// Every body is taken as HTML (the prefix it is compared with is hidden, README): the HTML part
			// is the rendered body, the text part is made from it.
			Assert.Equal("Check mail check.", lMessage.HtmlBody);
			Assert.Equal("Check mail check.", lMessage.TextBody.Trim());

			// Nothing listens at the action's port: the send fails.
			ActionNotificationEmail lClosed = Create(typeof(ActionNotificationEmail).FullName);
			lClosed.Name = "mail to a closed port";
			lClosed.SMTPPort = ConfigTestTests.FreePort();
			Assert.Equal(ActionResultTypes.Error, Fire(lClosed).ResultType);
		}
	}
}
