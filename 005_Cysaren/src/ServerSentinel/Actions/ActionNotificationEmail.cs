/*
 * Defines an email notification action that stores its SMTP, recipient, attachment and template
 * settings as persisted fields, and sends mail when a sensor condition fires. Execute renders the
 * subject and body from the templates, decides between plain text and HTML, and then calls
 * PerformOperation. PerformOperation copies the current settings into locals and passes them to
 * MailUtils.SendMail. Send failures of three known kinds are turned into a failed ActionResult and
 * recorded; any other exception propagates. The Encryption, SensitivityEnum and PriorityEnum
 * properties are enum views over the raw stored columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Mime;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using Cysaren.Data;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Jam.Net.Mail;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Jam.Utils;

using LumiSoft.Net;

using NHibernate.Exceptions;
using NHibernate.Mapping.Attributes;

// ReSharper disable once CheckNamespace
namespace Cysaren.ServerSentinel.Actions {
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;
	using Settings = Cysaren.ServerSentinel.Configuration.Settings;

	/// <summary>
	/// Mapped as a joined subclass of ActionNotification, so these columns sit in their own table,
	/// keyed by the parent row's id.
	/// </summary>
	[Serializable]
	[JoinedSubclass(0, ExtendsType = typeof(ActionNotification))]
	[Key(1, Column = "NotificationAction_Id")]
	[SentinelObject(HelpUrl = "Actions_EmailNotification.html")]
	[TypeCategory(ActionCategory.Notification)]
	[DataContract]
	public class ActionNotificationEmail : ActionNotification, IProvideInitialSetup, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive {
		#region Constants

		private const string cPropertyRecipients = "Recipients";
		/// <summary>
		/// Also one of the separators accepted when the Attachments text is parsed.
		/// </summary>
		private const string cSeparator = "|";

		#endregion

		#region Static Fields

		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ActionNotificationEmail));
		/// <summary>
		/// Recipient fields are split on either character, so "a;b,c" gives three entries. The
		/// entries are not trimmed, so "a; b" yields " b" with its leading space.
		/// </summary>
		private static readonly char[] cSplitChars = { ';', ',' };
		/// <summary>
		/// Attachments are parsed on a newline, ';' or '|', but always written back joined with
		/// ';', so "x|y" is stored again as "x;y".
		/// </summary>
		private static string[] cAvaibleSeparator = { Environment.NewLine, ";", cSeparator };

		#endregion

		#region Fields

		/// <summary>
		/// Matches the DefaultValue(25) on SMTPPort.
		/// </summary>
		private int m_SMTPPort = 25;
		private string m_Recipients;
		private string m_RecipientsCC;
		private string m_RecipientsBCC;
		private string m_MailFrom;
		private string m_MailSenderName;
		private bool m_DirectSMTPDelivery;
		private string m_HostName;
		private Credential m_Credentials;
		/// <summary>
		/// Holds the credential's Guid so it can be written to XML while the Credential object
		/// itself is XmlIgnored. It is kept in step by the Credential setter.
		/// </summary>
		private Guid? _Credential;
		private string m_SMTPServer;
		private bool m_UseSSL;
		private bool m_UseTLS;
		private string m_SubjectTemplate;
		private StringCollectionEx m_AttachmentsList;
		private int m_SensitivityInternal;
		private int m_PriorityInternal;

		#endregion

		#region Properties

		public override string ExecuteDescription => ActionNotificationEmailResources.String_ExecuteDescription.FormatString(m_SubjectTemplate, m_SMTPServer, m_SMTPPort, m_Recipients);

		[Browsable(false)]
		public virtual IEnumerable<string> RecipientsCollection => Recipients?.Split(cSplitChars, StringSplitOptions.RemoveEmptyEntries) ?? new string[] { };

		[Browsable(false)]
		public virtual IEnumerable<string> RecipientsCCCollection => RecipientsCC?.Split(cSplitChars, StringSplitOptions.RemoveEmptyEntries) ?? new string[] { };

		[Browsable(false)]
		public virtual IEnumerable<string> RecipientsBCCCollection => RecipientsBcc?.Split(cSplitChars, StringSplitOptions.RemoveEmptyEntries) ?? new string[] { };

		/// <summary>
		/// False for a null or empty string, and false as soon as one split entry fails validation.
		/// A value made only of separators, such as ";", passes the length check, produces no
		/// entries, and so returns true.
		/// </summary>
		private bool IsValidRecipients {
			get {
				// Check for valid recipient email addresses
				if (Recipients == null || Recipients.Length == 0) {
					return false;
				}

				foreach (string email in RecipientsCollection) {
					if (!StringUtils.ValidateEmailAddress(email)) {
						return false;
					}
				}

				return true;
			}
		}

		[Browsable(false)]
		public override SettingsStatus SettingsInvalid {
			get {
				SettingsStatus value = base.SettingsInvalid;

				if (!IsValidRecipients) {
					value = SettingsStatus.Invalid;
				}

				return value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public override IEnumerable<string> SettingsHints {
			get {
				// Copies the base hints into a new list so the added recipient hint does not
				// change the base sequence.
				List<string> result = new List<string>(base.SettingsHints);

				if (!IsValidRecipients) {
					result.Add(Resources.InvalidEmailRecipients);
				}

				return result;
			}
		}

		[Category("3 ActionNotificationEmail")]
		[Property(Length = 1024)]
		[DataMember]
		public virtual string Recipients {
			get {
				return m_Recipients;
			}
			set {
				// Truncated to the 1024-character column length, and property-change listeners are
				// notified.
				m_Recipients = value.Truncate(1024);
				OnPropertyChanged(global::pg.ihs(61180));
			}
		}

		[Category("3 ActionNotificationEmail")]
		[Property(Length = 1024)]
		[DataMember]
		public virtual string RecipientsCC {
			get {
				return m_RecipientsCC;
			}
			set {
				// Truncated to match the column length; unlike Recipients, no change notification
				// is raised.
				m_RecipientsCC = value.Truncate(1024);
			}
		}

		[Category("3 ActionNotificationEmail")]
		[Property(Length = 1024)]
		[Browsable(false)]
		[DataMember]
		public virtual string RecipientsBcc {
			get {
				return m_RecipientsBCC;
			}
			set {
				m_RecipientsBCC = value.Truncate(1024);
			}
		}

		[Category("3 ActionNotificationEmail")]
		[Property(Length = 1024)]
		[DataMember]
		public virtual string MailFrom {
			get {
				return m_MailFrom;
			}
			set {
				m_MailFrom = value.Truncate(1024);
			}
		}

		[Property(Length = 1024)]
		[Browsable(false)]
		[DataMember]
		public virtual string MailSenderName {
			get {
				return m_MailSenderName;
			}
			set {
				m_MailSenderName = value.Truncate(1024);
			}
		}

		[Property]
		[TypeConverter(typeof(BooleanToStringConverter))]
		[DataMember]
		public virtual bool DirectSMTPDelivery {
			get {
				return m_DirectSMTPDelivery;
			}
			set {
				m_DirectSMTPDelivery = value;
			}
		}

		[Property(Length = 255)]
		[DataMember]
		public virtual string HostName {
			get {
				return m_HostName;
			}
			set {
				m_HostName = value;
			}
		}

		[ManyToOne(Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = Laziness.Proxy)]
		[Visibility(Visibility.None)]
		[XmlIgnore]
		[DataMember]
		public virtual Credential Credential {
			get {
				return m_Credentials;
			}
			set {
				// Assigning null also clears CredentialGuid, so the object and its Guid never
				// disagree after this setter runs.
				m_Credentials = value;
				CredentialGuid = value?.Guid;
			}
		}

		/// <summary>
		/// Serialized under the element name "Credential" in place of the XmlIgnored Credential
		/// property.
		/// </summary>
		[XmlElement("Credential")]
		[Browsable(false)]
		public virtual Guid? CredentialGuid {
			get {
				return _Credential;
			}
			set {
				_Credential = value;
			}
		}

		[Category("3 ActionNotificationEmail")]
		[Property(Length = 255, Column = "Host")]
		[DataMember]
		public virtual string SMTPServer {
			get {
				return m_SMTPServer;
			}
			set {
				m_SMTPServer = value.Truncate(255);
			}
		}

		[Property]
		[DefaultValue(25)]
		[DataMember]
		public virtual int SMTPPort {
			get {
				return m_SMTPPort;
			}
			set {
				m_SMTPPort = value;
			}
		}

		[Browsable(false)]
		[Property]
		[XmlIgnore]
		public virtual bool UseSSL {
			get {
				return m_UseSSL;
			}
			set {
				m_UseSSL = value;
			}
		}

		[Browsable(false)]
		[Property]
		[XmlIgnore]
		public virtual bool UseTLS {
			get {
				return m_UseTLS;
			}
			set {
				m_UseTLS = value;
			}
		}

		[DefaultValue(SslMode.None)]
		[DataMember]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		public virtual SslMode Encryption {
			get {
				// Derived from the two stored flags; if both happen to be set, SSL wins.
				return UseSSL ? SslMode.SSL : UseTLS ? SslMode.TLS : SslMode.None;
			}
			set {
				// Skipping an unchanged value leaves the flags untouched. Otherwise exactly one
				// flag, or neither for None, is set.
				if (Encryption == value) {
					return;
				}

				UseSSL = (value == SslMode.SSL);
				UseTLS = (value == SslMode.TLS);
			}
		}

		[Property(Length = 1024)]
		[Category("3 ActionNotificationEmail")]
		[DataMember]
		public virtual string SubjectTemplate {
			get {
				return m_SubjectTemplate;
			}
			set {
				m_SubjectTemplate = value.Truncate(1024);
			}
		}

		[Property(Type = "StringClob")]
		[Category("3 ActionNotificationEmail")]
		[DataMember]
		public virtual string Attachments {
			get {
				// The list is built lazily, so reading this on a fresh object yields the join of
				// an empty list.
				return AttachmentsList.ToString(";");
			}
			set {
				AttachmentsList = new StringCollectionEx(value, cAvaibleSeparator);
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public virtual StringCollectionEx AttachmentsList {
			get {
				// Lazily created with the same separators the Attachments setter uses, so callers
				// never see null.
				if (m_AttachmentsList == null) {
					m_AttachmentsList = new StringCollectionEx();
					m_AttachmentsList.Separators = cAvaibleSeparator;
				}

				return m_AttachmentsList;
			}
			set {
				m_AttachmentsList = value;
			}
		}

		[Property]
		[Browsable(false)]
		[XmlIgnore]
		public virtual int Sensitivity {
			get {
				return m_SensitivityInternal;
			}
			set {
				m_SensitivityInternal = value;
			}
		}

		[DataMember]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		public virtual SensitivityFlag SensitivityEnum {
			get {
				// The stored integer is cast directly; values outside the enum pass through
				// unchecked.
				return (SensitivityFlag)Sensitivity;
			}
			set {
				Sensitivity = (int)value;
			}
		}

		[Property]
		[Browsable(false)]
		[XmlIgnore]
		public virtual int Priority {
			get {
				return m_PriorityInternal;
			}
			set {
				m_PriorityInternal = value;
			}
		}

		[DataMember]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		public virtual PriorityFlag PriorityEnum {
			get {
				// A stored 0, as in a record whose priority was never set, reads as Normal; any
				// other value is cast as is.
				return Priority == 0 ? PriorityFlag.Normal : (PriorityFlag)Priority;
			}
			set {
				Priority = (int)value;
			}
		}

		#endregion

		#region Methods

		public static char[] GetSplitChars() {
			// Returns the shared static array itself, so a caller that changes it also changes how
			// recipients are split.
			return cSplitChars;
		}

		/// <summary>
		/// Passed to SendMail as the TLS certificate callback; a certificate is accepted only when
		/// there are no policy errors at all.
		/// </summary>
		protected virtual bool ValidateRemoteCertificate(object pSender, X509Certificate pCertificate, X509Chain pChain, System.Net.Security.SslPolicyErrors pPolicyErrors) {
			return pPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}

		public virtual void FailureReporting(Exception pExc) {
			// NHibernate wraps database errors. The inner database exception is reported when it
			// can be extracted, otherwise the original exception is used.
			if (pExc is GenericADOException) {
				Exception exc = ADOExceptionHelper.ExtractDbException(pExc);
				pExc = exc ?? pExc;
			}

			ErrorReport.WriteErrorToRegistry(string.Format(CultureInfo.CurrentCulture, Resources.ActionError_0_1, Name, pExc.Message), pExc);
			cLogger.ErrorFormat(global::pg.ihs(129970), this, GetType(), pExc.Message);
		}

		/// <summary>
		/// Every setting is read once into locals before the send. Username and password are null
		/// when no credential is assigned, and encryption is passed as the two raw flags.
		/// </summary>
		public virtual void PerformOperation(string pSubject, string pMessage, string pHtmlMessage) {
			string from = MailFrom;
			IEnumerable<string> recipients = RecipientsCollection;
			IEnumerable<string> recipientsCC = RecipientsCCCollection;
			IEnumerable<string> recipientsBCC = RecipientsBCCCollection;
			string subject = pSubject;
			string message = pMessage;
			string htmlMessage = pHtmlMessage;
			StringCollectionEx sendAttachments = AttachmentsList;
			string smtpServer = SMTPServer;
			int port = SMTPPort;
			string username = Credential?.Username;
			string pass = Credential?.PasswordPlain;

			MailUtils.SendMail(from, recipients, recipientsCC, recipientsBCC, subject, message, htmlMessage, sendAttachments, smtpServer, port, username, pass, UseSSL, UseTLS, ValidateRemoteCertificate, PriorityEnum, SensitivityEnum, DirectSMTPDelivery, HostName);
		}

		/// <summary>
		/// Sendet die Email.
		/// </summary>
		/// <param name="pSensor">Die Konfiguration.</param>
		/// <param name="pCondition">Der Datensatz.</param>
		public override ActionResult Execute(Sensor pSensor, Condition pCondition) {
			// Stays null unless one of the handled exceptions below sets a failure, in which case
			// the final line returns Successful.
			ActionResult retVal = default(ActionResult);
			base.Execute(pSensor, pCondition);

			// The default template is written back to the action, so it stays set for later
			// executions.
			if (string.IsNullOrEmpty(SubjectTemplate)) {
				SubjectTemplate = Resources.DefaultEmailActionNotification;
			}

			string sSubject = PrepareTemplate(pSensor, pCondition, SubjectTemplate, this);

			// A multi-line subject has its empty lines dropped and the rest joined into a single
			// line, since a mail subject holds one line.
			if (sSubject != null && sSubject.Contains(Environment.NewLine, StringComparison.Ordinal)) {
				sSubject = sSubject.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToString(global::pg.ihs(129911));
			}

			// Outside the service process the mail is marked as a test.
			if (!WatchConfig.IsService) {
				sSubject = "$Test: " + sSubject;
			}

			string message = string.Empty;
			string htmlMessage = string.Empty;

			// With a fixed message the template text is sent as it is, without rendering.
			if (FixedDefinedMessage) {
				// A null template is sent as an empty body.
				string lFixedBody = MessageTemplate ?? string.Empty;

				// A body starting with this prefix is treated as HTML, and the plain-text part is
				// derived from it. Otherwise only a plain-text part is sent and htmlMessage stays
				// empty.
				if (lFixedBody.StartsWith(global::pg.ihs(22462), StringComparison.OrdinalIgnoreCase)) {
					htmlMessage = lFixedBody;
					message = Converting.HTMLToTxt(lFixedBody);
				} else {
					message = lFixedBody;
				}
			} else {
				// Rendered first with the final flag false. If the result is already HTML it is
				// used as the HTML part; otherwise the template is rendered a second time with the
				// flag true to build the HTML part.
				string lNotificationBody = PrepareTemplate(pSensor, pCondition, MessageTemplate, this, false);

				if (lNotificationBody.StartsWith(global::pg.ihs(22462), StringComparison.OrdinalIgnoreCase)) {
					htmlMessage = lNotificationBody;
					message = Converting.HTMLToTxt(lNotificationBody);
				} else {
					message = lNotificationBody;
					htmlMessage = PrepareTemplate(pSensor, pCondition, MessageTemplate, this, true);
				}

				cLogger.DebugFormat(global::pg.ihs(129795), Name, Id);
			}

			// Only these three exception types become a failed result; anything else leaves
			// Execute.
			try {
				PerformOperation(sSubject, message, htmlMessage);
			} catch (SendMailFailedException ex) {
				cLogger.Error(global::pg.ihs(129847), ex);
				retVal = ActionResult.Failed(ex.Message, ex);
				ErrorReport.WriteErrorToRegistry(global::pg.ihs(129847), ex);
			} catch (SocketException sex) {
				string errorMsg = string.Format(CultureInfo.CurrentCulture, global::pg.ihs(121694), Resources.NotSendMail_0_Error.FormatString(SMTPServer, SMTPPort), Environment.NewLine,
				                                Resources.ErrorMoreInformation);
				cLogger.Error(errorMsg, sex);
				retVal = ActionResult.Failed(errorMsg, sex);
				ErrorReport.WriteErrorToRegistry(errorMsg);
			} catch (LumiSoft.Net.SMTP.Client.SMTP_ClientException cex) {
				// Only reply code 535 on the first reply line is reported as a credentials
				// problem; every other SMTP client error is rethrown unchanged.
				if (cex.ReplyLines[0].ReplyCode != 535)
					throw;

				string sLogMsg = string.Format(CultureInfo.CurrentCulture, global::pg.ihs(121694), Resources.SmtpServer530_UserCredentials, Environment.NewLine, Resources.ErrorMoreInformation);
				cLogger.Error(sLogMsg, cex);
				ErrorReport.WriteErrorToRegistry(sLogMsg);
				retVal = ActionResult.Failed(sLogMsg, cex);
			}

			return retVal ?? ActionResult.Successful();
		}

		public override void SetupInitialValues() {
			// Copies server, credential, encryption, port, sender, recipients and templates from
			// the global settings template into this action.
			SMTPServer = Settings.Template.SmtpServer;

			long? lCredentialId = Settings.Template.SmtpCredentialId;

			// When the template has a credential id, the credential is looked up by that id; if
			// nothing matches, Credential becomes null. With no id, the current credential is left
			// as it is.
			if (lCredentialId != null) {
				Credential = (Credential)WatchConfig.Instance.CredentialRepository.FirstOrDefault(c => c.Id == Settings.Template.SmtpCredentialId);
			}

			// Set through Encryption so that UseSSL and UseTLS are updated together.
			Encryption = Settings.Template.SmtpEncryptionMode;
			SMTPPort = Settings.Template.SmtpPort;

			MailFrom = Settings.Template.EmailFrom;
			Recipients = Settings.Template.EmailRecipients;

			SubjectTemplate = Settings.Template.NotificationSubjectTemplate;
			MessageTemplate = Settings.Template.NotificationBodyTemplate;
		}

		#endregion Methods
	}
}
