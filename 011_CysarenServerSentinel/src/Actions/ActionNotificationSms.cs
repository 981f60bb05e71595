using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;
using Jam.Collections;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using NHibernate;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Jam.Net;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.GSM;
using Cysaren.ServerSentinel.Group;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Attributes;


namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// Action subclass, notifying via sms message
	/// </summary>
	[JoinedSubclass(0, ExtendsType = typeof(ActionNotification))]
	[Key(1, Column = "NotificationAction_Id")]
	[SentinelObject(HelpUrl = "Actions_SmsNotification.html")]
	[SentinelSince(Version = "1.6.0.7")]
	[TypeCategory(ActionCategory.Notification)]
	[DataContract]
	public class ActionNotificationSms : ActionNotification, IPerformDatabaseRefresh, IHasDevice<SmsDeviceBase>
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(ActionNotificationSms));
		private static readonly object SyncRoot = new object();
		private static readonly char[] RecipientSeparator = new[] { ';' };

		#region CMS-Error-Dictionaries
		private static readonly IDictionary<int, string> AtCommandListCMSErrorDescription = new Dictionary<int, string>
		{
			//GSM-Errors
			{ 1, ActionNotificationSmsResources.CMSERROR_1 },
			{ 8, ActionNotificationSmsResources.CMSERROR_8 },
			{ 10, ActionNotificationSmsResources.CMSERROR_10 },
			{ 21, ActionNotificationSmsResources.CMSERROR_21 },
			{ 27, ActionNotificationSmsResources.CMSERROR_27 },
			{ 28, ActionNotificationSmsResources.CMSERROR_28 },
			{ 29, ActionNotificationSmsResources.CMSERROR_29 },
			{ 30, ActionNotificationSmsResources.CMSERROR_30 },
			{ 38, ActionNotificationSmsResources.CMSERROR_38 },
			{ 41, ActionNotificationSmsResources.CMSERROR_41 },
			{ 42, ActionNotificationSmsResources.CMSERROR_42 },
			{ 47, ActionNotificationSmsResources.CMSERROR_47 },
			{ 50, ActionNotificationSmsResources.CMSERROR_50 },
			{ 69, ActionNotificationSmsResources.CMSERROR_69 },
			{ 81, ActionNotificationSmsResources.CMSERROR_81 },
			{ 95, ActionNotificationSmsResources.CMSERROR_95 },
			{ 96, ActionNotificationSmsResources.CMSERROR_96 },
			{ 97, ActionNotificationSmsResources.CMSERROR_97 },
			{ 98, ActionNotificationSmsResources.CMSERROR_98 },
			{ 99, ActionNotificationSmsResources.CMSERROR_99 },
			{ 111, ActionNotificationSmsResources.CMSERROR_111 },
			{ 127, ActionNotificationSmsResources.CMSERROR_127 },
			{ 128, ActionNotificationSmsResources.CMSERROR_128 },
			{ 129, ActionNotificationSmsResources.CMSERROR_129 },
			{ 130, ActionNotificationSmsResources.CMSERROR_130 },
			{ 143, ActionNotificationSmsResources.CMSERROR_143 },
			{ 144, ActionNotificationSmsResources.CMSERROR_144 },
			{ 145, ActionNotificationSmsResources.CMSERROR_145 },
			{ 159, ActionNotificationSmsResources.CMSERROR_159 },
			{ 160, ActionNotificationSmsResources.CMSERROR_160 },
			{ 161, ActionNotificationSmsResources.CMSERROR_161 },
			{ 175, ActionNotificationSmsResources.CMSERROR_175 },
			{ 176, ActionNotificationSmsResources.CMSERROR_176 },
			{ 192, ActionNotificationSmsResources.CMSERROR_192 },
			{ 193, ActionNotificationSmsResources.CMSERROR_193 },
			{ 194, ActionNotificationSmsResources.CMSERROR_194 },
			{ 195, ActionNotificationSmsResources.CMSERROR_195 },
			{ 196, ActionNotificationSmsResources.CMSERROR_196 },
			{ 197, ActionNotificationSmsResources.CMSERROR_197 },
			{ 198, ActionNotificationSmsResources.CMSERROR_198 },
			{ 199, ActionNotificationSmsResources.CMSERROR_199 },
			{ 208, ActionNotificationSmsResources.CMSERROR_208 },
			{ 209, ActionNotificationSmsResources.CMSERROR_209 },
			{ 210, ActionNotificationSmsResources.CMSERROR_210 },
			{ 211, ActionNotificationSmsResources.CMSERROR_211 },
			{ 212, ActionNotificationSmsResources.CMSERROR_212 },
			{ 213, ActionNotificationSmsResources.CMSERROR_213 },
			{ 255, ActionNotificationSmsResources.CMSERROR_255 },
			//GPRS-Errors
			{ 300, ActionNotificationSmsResources.CMSERROR_300 },
			{ 301, ActionNotificationSmsResources.CMSERROR_301 },
			{ 302, ActionNotificationSmsResources.CMSERROR_302 },
			{ 303, ActionNotificationSmsResources.CMSERROR_303 },
			{ 304, ActionNotificationSmsResources.CMSERROR_304 },
			{ 305, ActionNotificationSmsResources.CMSERROR_305 },
			{ 310, ActionNotificationSmsResources.CMSERROR_310 },
			{ 311, ActionNotificationSmsResources.CMSERROR_311 },
			{ 312, ActionNotificationSmsResources.CMSERROR_312 },
			{ 313, ActionNotificationSmsResources.CMSERROR_313 },
			{ 314, ActionNotificationSmsResources.CMSERROR_314 },
			{ 315, ActionNotificationSmsResources.CMSERROR_315 },
			{ 316, ActionNotificationSmsResources.CMSERROR_316 },
			{ 317, ActionNotificationSmsResources.CMSERROR_317 },
			{ 318, ActionNotificationSmsResources.CMSERROR_318 },
			{ 320, ActionNotificationSmsResources.CMSERROR_320 },
			{ 321, ActionNotificationSmsResources.CMSERROR_321 },
			{ 322, ActionNotificationSmsResources.CMSERROR_322 },
			{ 330, ActionNotificationSmsResources.CMSERROR_330 },
			{ 331, ActionNotificationSmsResources.CMSERROR_331 },
			{ 332, ActionNotificationSmsResources.CMSERROR_332 },
			{ 340, ActionNotificationSmsResources.CMSERROR_340 },
			//Errors
			{ 500, ActionNotificationSmsResources.CMSERROR_500 },
			{ 512, ActionNotificationSmsResources.CMSERROR_512 },
			{ 513, ActionNotificationSmsResources.CMSERROR_513 },
			{ 514, ActionNotificationSmsResources.CMSERROR_514 },
			{ 515, ActionNotificationSmsResources.CMSERROR_515 },
			{ 516, ActionNotificationSmsResources.CMSERROR_516 },
			{ 517, ActionNotificationSmsResources.CMSERROR_517 },
			{ 518, ActionNotificationSmsResources.CMSERROR_518 },
			{ 519, ActionNotificationSmsResources.CMSERROR_519 },
			{ 520, ActionNotificationSmsResources.CMSERROR_520 },
			{ 521, ActionNotificationSmsResources.CMSERROR_521 },
			{ 522, ActionNotificationSmsResources.CMSERROR_522 },
			{ 532, ActionNotificationSmsResources.CMSERROR_532 },
			{ 534, ActionNotificationSmsResources.CMSERROR_534 },
			{ 535, ActionNotificationSmsResources.CMSERROR_535 },
			{ 538, ActionNotificationSmsResources.CMSERROR_538 }
		};
		#endregion CMS-Error-Dictionaries

		private int retries = 3;
		private string smsC = string.Empty;

		private bool RecipientsComValid
		{
			get
			{
				// A null or empty value is treated as invalid, so a notification without
				// recipients cannot be marked valid.
				if (string.IsNullOrEmpty(Recipients)) return false;

				Regex onlyNumber = new Regex(@"^\d*$", RegexOptions.Compiled);

				string[] recipients = RecipientsArray;
				string recipient;

				for (int i = 0; i < recipients.Length; i++)
				{
					recipient = recipients[i];

					if (string.IsNullOrEmpty(recipient)) return false;

					// After normalization only digits are allowed. A letter anywhere marks the
					// whole list as invalid.
					if (onlyNumber.IsMatch(recipient) == false) return false;
				}

				return true;
			}
		}

		/// <summary>
		/// The device that should be used for sending the sms message.
		/// </summary>
		/// <value>The <see cref="SmsDeviceBase"/> instance.</value>
		[XmlIgnore]
		[ManyToOne(0, Lazy = Laziness.Proxy)]
		[DataMember]
		public virtual SmsDeviceBase Device
		{
			get
			{
				return device;
			}
			set
			{
				device = value;
				// The guid is kept in step with the device, so XML serialization, which ignores
				// the object itself, still records which device is meant.
				DeviceGuid = value == null ? (Guid?)null : value.Guid;
			}
		}
		private SmsDeviceBase device;

		/// <summary>
		/// The guid of the device that should be used for sending the sms message.
		/// </summary>
		/// <value>The guid of the device.</value>
		[XmlElement("Device")]
		[Browsable(false)]
		public virtual Guid? DeviceGuid { get; set; }

		/// <summary>
		/// Gets the description of this action, that will be executed.
		/// </summary>
		public override string ExecuteDescription
		{
			get { return ActionNotificationSmsResources.String_ExecuteDescription.FormatString(MessageTemplate, Recipients); }
		}

		/// <summary>
		/// Gets the lock object used for synchronization of access to serial port via Gsm library.
		/// </summary>
		/// <value>The lock object.</value>
		protected virtual object MessagingLock
		{
			get { return SyncRoot; }
		}

		/// <summary>
		/// Price of the sms message. This value is used to reduce the credit of <see cref="SmsDeviceBase"/>.
		/// </summary>
		[Property]
		[Browsable(false)]
		[DataMember]
		public virtual decimal Price { get; set; }

		/// <summary>
		/// All recipients, which should be informed about occured event in Sentinel. 
		/// Each recipients need to be separated by a semicolon. 
		/// 
		/// Following notations are accepted: 
		///		Phone numbers; a leading + is replaced by 00.
		///		
		/// Symbols accepted: "+ - ( ) /" and spaces. They will be removed at ends and inside of full number.
		/// If any recipient is no valid number, the settings of this action are reported as invalid.
		/// </summary>
		[Property(Length = 1024)]
		[DataMember]
		public virtual string Recipients
		{
			get
			{
				return recipients;
			}
			set
			{
				// The value is cut to 1024 characters to match the mapped column length.
				recipients = value.Truncate(1024);
			}
		}
		/// <summary>
		/// Recipients of notifications as array, with all those strings being trimmed.
		/// </summary>
		[Browsable(false)]
		public virtual string[] RecipientsArray
		{
			get
			{
				string __r = Recipients;

				// A null value yields an empty array, so callers never see null.
				if (__r == null) return new string[0];

				// remove -, (, ), / and spaces, replace + by 00.
				string __recipients = Regex.Replace(__r, "[-() /]", string.Empty).Replace("+", "00");

				// Empty entries, such as those left by ";;" or a trailing ';', are dropped rather
				// than counted as recipients.
				string[] __rr = __recipients.Split(
					RecipientSeparator, StringSplitOptions.RemoveEmptyEntries);
				
				return __rr.Select((s) => s.Trim()).ToArray();
			}
		}
		private string recipients;
		
		/// <summary>
		/// Gets or sets how often should the message be send, if it could not be send (defaults to <c>3</c>).
		/// </summary>
		[DefaultValue(3)]
		[Property]
		[DataMember]
		public virtual int Retries
		{
			get { return retries; }
			set
			{
				// Values below 1 are raised to 1, so at least one attempt is always configured.
				retries = value < 1 ? 1 : value;
			}
		}

		/// <summary>
		/// Gets hints concerning settings of this action.
		/// </summary>
		/// <value>The settings hints.</value>
		[Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get
			{
				var __list = new List<string>();
				// This uses the same check as SettingsInvalid, so a hint appears exactly when the
				// settings are reported invalid.
				if (RecipientsComValid == false)
				{
					__list.Add(ActionNotificationSmsResources.Hint_RecipientsFieldIsMandatory);
				}

				return __list;
			}
		}

		/// <summary>
		/// Gets the state of settings of this action.
		/// </summary>
		/// <value>The state of settings.</value>
		[Browsable(false)]
		public override SettingsStatus SettingsInvalid
		{
			get
			{
				var __settingsInvalid = base.SettingsInvalid;
				if (RecipientsComValid == false)
				{
					// An invalid recipient list overrides whatever state the base class reports.
					__settingsInvalid = SettingsStatus.Invalid;
				}

				return __settingsInvalid;
			}
		}

		/// <summary>
		/// The address of the SMS service center used for sending the messages.
		/// </summary>
		[Property(Length = 255)]
		[DataMember]
		[Browsable(false)]
		public virtual string SmsC
		{
			get
			{
				return smsC;
			}
			set
			{
				// The value is cut to 255 characters to match the mapped column length.
				smsC = value.Truncate(255);
			}
		}

		#region Initialization of GSM communication
		private static GsmCommMain InitializeGsmCommMain(GsmDevice pDevice)
		{
			GsmCommMain __comm = new GsmCommMain(pDevice.ComPort, (int)pDevice.BaudRate, (int)pDevice.Timeout.TotalMilliseconds);

			int __retries = 3;

			try
			{
				// The port is opened up to three times. Between attempts it is closed with short
				// pauses so the modem can settle.
				while (__retries-- > 0)
				{
					__comm.Open();

					if (__comm.IsConnected())
					{
						return __comm;
					}

					System.Threading.Thread.Sleep(100);
					__comm.Close();
					System.Threading.Thread.Sleep(150);
				}
			}
			catch (CommException ex)
			{
				// if any error ocurred, ensure that connection either is released or reset!
				Log.Error("Error while connecting to GSM modem.", ex);

				// ReSharper disable EmptyGeneralCatchClause
				try
				{
					__comm.Close();
				}
				catch (Exception) { }

				// A null return means opening threw. The port has already been closed on a
				// best-effort basis.
				return null;
			}

			// After the attempts run out the object is returned even if it is not connected. The
			// caller has to check IsConnected itself.
			return __comm;
		}


		private GsmCommMain InitializeGsmCommMain()
		{
			// ReSharper disable RedundantAssignment
			GsmCommMain __comm = null;
			GsmDevice __device = Device as GsmDevice;

			// ReSharper restore RedundantAssignment

			try
			{
				__comm = InitializeGsmCommMain(__device);
			}
			catch (CommException ex)
			{
				Log.Error("Error while connecting to GSM modem.", ex);
			}

			return __comm;
		}
		#endregion Initialization of GSM communication

		/// <summary>
		/// Executes the specified action.
		/// </summary>
		/// <param name="pSensor">The sensor, which was overflown.</param>
		/// <param name="pCondition">The condition, which caused invocation of this notification.</param>
		/// <returns>The result of execution.</returns>
		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			base.Execute(pSensor, pCondition);

			string __message = PrepareTemplate(pSensor, pCondition, MessageTemplate, this);
			List<ActionResult> __results = new List<ActionResult>();
			// The device is loaded fresh from the repository, keyed by the type and guid of the
			// assigned device. The GSM path still reads credit from the assigned Device property.
			SmsDeviceBase __device =
				(SmsDeviceBase)WatchConfig.Instance.HardwareDeviceRepository.Get(Device.GetType(), Device.Guid);

			// ----------SEND VIA DEVICE-----------
			if (!(__device is GsmDevice))
			{
				// An empty recipient list fails at once, before any device is contacted.
				if (RecipientsArray.IsEmpty())
				{
					return ActionResult.Failed(ActionNotificationSmsResources.Exception_NoRecipients);
				}
				string[] __recipients = RecipientsArray;
				string __recipient;
				int __recipientCounter = 0;

				while (__recipientCounter < __recipients.Length)
				{
					__recipient = __recipients[__recipientCounter];
					__results.Add(__device.Send(__recipient, __message, Price));

					__recipientCounter++;
				}

				// Every recipient is tried first. Only the failed results are then joined into one
				// message, separated by a comma and a line break.
				if (__results.Any(result => result.Type != ActionResultTypes.OK))
				{
					// if any is not successful, report only those.
					return
						ActionResult.Failed(
							__results.Where((result => result.Type != ActionResultTypes.OK)).Select(
								(delegate(ActionResult result) { return result.Message; })).ToString(",\r\n", null));
				}
				return ActionResult.Successful();
			}

			// ----------SEND DIRECTLY VIA GSM MODEM-----------
			GsmCommMain comm = null;

			#region Send the Sms Message

			decimal __price = Price;
			// Credit is read once before the loop, so the remaining count does not drop while one
			// execution is still running.
			decimal __currentCredit = Device.Credit;

			Log.Debug("Entering static messaging mutex.", null);
			// The lock object is static, so only one instance at a time can open the serial port
			// and send, across all SMS actions.
			lock (MessagingLock)
			{
				try
				{
					comm = InitializeGsmCommMain();

					if (comm == null || !comm.IsConnected())
					{
						return ActionResult.Failed(ActionNotificationSmsResources.Exception_UnableToConnect);
					}

					// Credit is deducted in the completion handler, once for each message the
					// modem confirms, and not when the message is queued.
					comm.MessageSendComplete += comm_MessageSend;
					comm.MessageSendFailed += comm_MessageSendFailed;
				}
				catch (CommException ex)
				{
					// ReSharper disable EmptyGeneralCatchClause
					try
					{
						if (comm != null)
						{
							comm.Close();
						}
					}
					catch (Exception) { }

					Log.Error(
						string.Format(CultureInfo.CurrentCulture,
							"Unable to connect to mobile phone and send sms message, reason: {0}", ex), null);

					return ActionResult.Failed(ActionNotificationSmsResources.Exception_UnableToConnect, ex);
				}

				try
				{
					bool __containsInvalidCharacters;

					try
					{
						// convert everything to 7bit PDU
						__message = GsmComm.PduConverter.TextDataConverter.StringTo7Bit(__message, false, out __containsInvalidCharacters);

						string __smsC = SmsC;
						string[] __recipients2 = RecipientsArray;
						int __recipientCounter2 = 0;

						while (__recipientCounter2 < __recipients2.Length)
						{
							string __mySite = __recipients2[__recipientCounter2];
							string __mtext = __message;

							if (!WatchConfig.IsService)
							{
								// The test prefix is converted on its own before it is joined, so
								// both parts share the same 7-bit form. It is added whenever the
								// code is not running as the service.
								__mtext = GsmComm.PduConverter.TextDataConverter.StringTo7Bit("[Test] ") + __mtext;
							}

							if (__price > 0)
							{
								// Integer division gives the number of whole messages the
								// remaining credit still covers. For example, a credit of 12.50 at
								// a price of 0.09 gives 138. This is only computed when the price
								// is positive, so it never divides by zero.
								int __mymax = (int)(__currentCredit / __price);
								
								// With no covered message left, an entry is written to the
								// registry, but the message is still sent below.
								if (__mymax == 0)
								{
									ErrorReport.WriteErrorToRegistry(string.Format(CultureInfo.CurrentCulture,
										Cysaren.ServerSentinel.Properties.Resources.bki));
								}

								// The text is cut to 157 characters plus "...", which is 160, the
								// length of one 7-bit message. Without a price the same cut is made
								// below.
								if (__mtext.Length > 160)
								{
									__mtext = __mtext.Substring(0, 157);
									__mtext = __mtext + "...";
								}

								// When ten or fewer messages remain (zero included), a low-credit
								// notice goes to the event log and is also appended to the
								// outgoing text.
								if (__mymax <= 10)
								{
									string __mysms = string.Format(CultureInfo.CurrentCulture,
										Cysaren.ServerSentinel.Properties.Resources.blz, __mymax);

									System.Diagnostics.EventLog.WriteEntry(
										Application.ProductName + "_SMSAction", __mysms, System.Diagnostics.EventLogEntryType.Warning);
									// Characters the 7-bit alphabet cannot hold are replaced by
									// '?'. The flag is overwritten here, so it may end up
									// reflecting only the notice.
									__mysms = GsmComm.PduConverter.TextDataConverter.StringTo7Bit(__mysms, false, out __containsInvalidCharacters);

									if ((__mtext.Length + 4 + __mysms.Length) > 160)
									{
										// The result stays at exactly 160. The text is cut to 157
										// - L - 1 characters, then 4 characters of "... " and the
										// L-character notice are added: 157 - L - 1 + 4 + L = 160.
										__mtext = __mtext.Substring(0, 157 - __mysms.Length - 1);
									}
									__mtext = __mtext + "... " + __mysms;
								}
							}

							// With the price zero no cut was applied above, so the text is cut
							// here the same way, to 157 characters plus "...".
							if (__mtext.Length > 160)
							{
								__mtext = __mtext.Substring(0, 157) + "...";
							}
							if (__mtext.Length <= 160)
							{
								SmsSubmitPdu[] __mpdu = new SmsSubmitPdu[1];
								// The PDU constructor takes plain text, so the 7-bit string is
								// converted back here. It is then re-encoded inside the PDU.
								__mpdu[0] = new GsmComm.PduConverter.SmsSubmitPdu(GsmComm.PduConverter.TextDataConverter.SevenBitToString(__mtext), __mySite, __smsC);

								comm.SendMessage(__mpdu[0]);
							}

							if (__containsInvalidCharacters)
							{
								Log.Info("Invalid characters occured in message. Replaced them by '?'.", null);
							}

							__recipientCounter2++;
						}
					}
					catch (MessageServiceErrorException x)
					{
						string __msg = string.Format(CultureInfo.CurrentCulture,
							ActionNotificationSmsResources.Exception_UnableToSend, GetMessageForErrorCode(x.ErrorCode), x.ErrorCode);

						Log.Error(__msg, null);
						return ActionResult.Failed(__msg, x);
					}
				}
				finally
				{
					// The port is closed on every exit path, including a send error, before the
					// lock is released. Any later send can then open it again.
					comm.Close();
				}
			}
			Log.Debug("Left static messaging mutex..", null);
			#endregion Send the Sms Message

			return ActionResult.Successful();
		}

		private static void comm_MessageSendFailed(object sender, MessageErrorEventArgs e)
		{
			// This only logs. Credit is not changed for a failed message.
			Log.ErrorFormat("Message could not be send, reason: {0}", e.Exception.Message);
		}

		private void comm_MessageSend(object sender, MessageEventArgs e)
		{
			SmsDeviceBase __device = Device;
			decimal __newCredit = __device.Credit - Price;
			__device.Credit = __newCredit;
			// Credit is never stored below zero, even if the price is larger than what is left.
			if (Device.Credit < 0)
			{
				Device.Credit = 0;
			}
			// The updated credit is saved straight away, because this handler runs once per sent
			// message.
			WatchConfig.Instance.HardwareDeviceRepository.Update(Device);
		}

		/// <summary>
		/// Gets the message for error code.
		/// </summary>
		/// <param name="pErrorCode">The error code.</param>
		/// <returns>String representation of error.</returns>
		public static string GetMessageForErrorCode(int pErrorCode)
		{
			// Codes not found in the table map to the generic unknown-error text.
			return AtCommandListCMSErrorDescription.GetOrDefault(pErrorCode, ActionNotificationSmsResources.CMSERROR_UNKNOWN);
		}

		/// <summary>
		/// Tries to refresh the object from the database, if it exists.
		/// </summary>
		public virtual void RefreshObject()
		{
			try
			{
				using (ISession __s = WatchConfig.Instance.SessionFactory.OpenSession())
				{
					using (ITransaction __t = __s.BeginTransaction())
					{
						// The refresh runs inside a transaction on a short-lived session.
						__s.Refresh(this);
						__s.Transaction.Commit();
					}

					// The object is evicted so it does not stay attached to a session that is
					// about to be disposed.
					__s.Evict(this);
				}
			}
			catch (Exception ex)
			{
				// A failed refresh is logged and swallowed, and the object keeps its current
				// values.
				Log.ErrorFormat("Could not refresh SMSAction, reason: {0}", ex.Message);
			}
		}
	}
}
