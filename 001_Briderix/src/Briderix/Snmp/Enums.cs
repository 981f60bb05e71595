using System;

namespace Briderix.Snmp
{
	#region TagByte
	/// <summary>
	/// The ASN.1/BER identifier octets (tags) used by SNMP messages.
	/// </summary>
	public enum TagByte : byte
	{
		/// <summary>No tag set (a message type that has no PDU of its own).</summary>
		Uninitialized = 0x00,
		/// <summary>Universal INTEGER.</summary>
		Int = 0x02,
		/// <summary>Universal OCTET STRING.</summary>
		OctetString = 0x04,
		/// <summary>Universal NULL.</summary>
		Null = 0x05,
		/// <summary>Universal OBJECT IDENTIFIER.</summary>
		Id = 0x06,
		/// <summary>Universal SEQUENCE (constructed).</summary>
		Sequence = 0x30,
		/// <summary>Application 0: IpAddress.</summary>
		Application = 0x40,
		/// <summary>Application 1: Counter32.</summary>
		Counter = 0x41,
		/// <summary>Application 2: Gauge32 / Unsigned32.</summary>
		GaugeOrUnsigned32 = 0x42,
		/// <summary>Application 3: TimeTicks.</summary>
		TimeTicks = 0x43,
		/// <summary>Application 4: Opaque.</summary>
		Opaque = 0x44,
		/// <summary>Application 5: NsapAddress.</summary>
		NsapAddress = 0x45,
		/// <summary>Application 6: Counter64.</summary>
		Counter64 = 0x46,
		/// <summary>Application 7: UInteger32.</summary>
		UInteger32 = 0x47,
		/// <summary>Context 0 (primitive): the SNMPv2 noSuchObject exception.</summary>
		ContextSpecific = 0x80,
		/// <summary>Context 1 (primitive): the SNMPv2 noSuchInstance exception.</summary>
		NoSuchInstance = 0x81,
		/// <summary>Context 2 (primitive): the SNMPv2 endOfMibView exception.</summary>
		EndOfMibView = 0x82,
		/// <summary>GetRequest-PDU.</summary>
		Get = 0xA0,
		/// <summary>GetNextRequest-PDU.</summary>
		GetNext = 0xA1,
		/// <summary>Response-PDU (GetResponse in SNMPv1).</summary>
		Response = 0xA2,
		/// <summary>SetRequest-PDU.</summary>
		Set = 0xA3,
		/// <summary>SNMPv1 Trap-PDU.</summary>
		Trap = 0xA4,
		/// <summary>GetBulkRequest-PDU.</summary>
		GetBulk = 0xA5,
		/// <summary>InformRequest-PDU.</summary>
		Inform = 0xA6,
		/// <summary>SNMPv2-Trap-PDU.</summary>
		Trap2 = 0xA7,
		/// <summary>Report-PDU.</summary>
		Report = 0xA8
	}
	#endregion

	#region Protocol enumerations
	/// <summary>
	/// The SNMP protocol version; the value is the one encoded in the message header.
	/// </summary>
	public enum SnmpVersion
	{
		/// <summary>SNMPv1 (RFC 1157).</summary>
		One = 0,
		/// <summary>SNMPv2c (RFC 1901).</summary>
		Two = 1,
		/// <summary>SNMPv3 (RFC 3412).</summary>
		Three = 3
	}

	/// <summary>
	/// The SNMPv3 USM authentication protocol of a <see cref="User"/>.
	/// </summary>
	public enum AuthenticationProtocol
	{
		/// <summary>No authentication.</summary>
		None,
		/// <summary>HMAC-MD5-96.</summary>
		Md5,
		/// <summary>HMAC-SHA-96.</summary>
		Sha
	}

	/// <summary>
	/// The SNMPv3 USM privacy (encryption) protocol of a <see cref="User"/>.
	/// </summary>
	public enum PrivacyProtocol
	{
		/// <summary>No encryption.</summary>
		None,
		/// <summary>CBC-DES.</summary>
		Des,
		/// <summary>CBC-3DES-EDE.</summary>
		TripleDes,
		/// <summary>CFB128-AES-128.</summary>
		Aes128,
		/// <summary>CFB128-AES-192.</summary>
		Aes192,
		/// <summary>CFB128-AES-256.</summary>
		Aes256
	}

	/// <summary>
	/// The SNMPv3 security level of a message (the auth and priv flags).
	/// </summary>
	public enum SecurityLevel
	{
		/// <summary>noAuthNoPriv.</summary>
		None,
		/// <summary>authNoPriv.</summary>
		AuthOnly,
		/// <summary>authPriv.</summary>
		AuthPriv
	}

	/// <summary>
	/// The reason an SNMPv3 engine reports on a message (RFC 3414 usmStats counters).
	/// </summary>
	public enum ReportType
	{
		/// <summary>No report.</summary>
		None,
		/// <summary>usmStatsUnsupportedSecLevels.</summary>
		UnsupportedSecurityLevel,
		/// <summary>usmStatsNotInTimeWindows.</summary>
		NotInTimeWindow,
		/// <summary>usmStatsUnknownUserNames.</summary>
		UnknownUsername,
		/// <summary>usmStatsUnknownEngineIDs (also the discovery answer).</summary>
		UnknownEngineId,
		/// <summary>usmStatsWrongDigests.</summary>
		AuthenticationFailed,
		/// <summary>usmStatsDecryptionErrors.</summary>
		DecryptionFailed,
		/// <summary>The decrypted scoped PDU was not a sequence: a wrong privacy password. No report is sent.</summary>
		BadPrivacyPassword
	}

	/// <summary>
	/// The error-status field of a response PDU (RFC 1157 and RFC 3416).
	/// </summary>
	public enum ErrorStatus
	{
		/// <summary>noError.</summary>
		NoError = 0,
		/// <summary>tooBig.</summary>
		TooBig = 1,
		/// <summary>noSuchName (SNMPv1).</summary>
		NoSuchName = 2,
		/// <summary>badValue (SNMPv1).</summary>
		BadValue = 3,
		/// <summary>readOnly (SNMPv1).</summary>
		ReadOnly = 4,
		/// <summary>genErr.</summary>
		GenErr = 5,
		/// <summary>noAccess.</summary>
		NoAccess = 6,
		/// <summary>wrongType.</summary>
		WrongType = 7,
		/// <summary>wrongLength.</summary>
		WrongLength = 8,
		/// <summary>wrongEncoding.</summary>
		WrongEncoding = 9,
		/// <summary>wrongValue.</summary>
		WrongValue = 10,
		/// <summary>noCreation.</summary>
		NoCreation = 11,
		/// <summary>inconsistentValue.</summary>
		InconsistentValue = 12,
		/// <summary>resourceUnavailable.</summary>
		ResourceUnavailable = 13,
		/// <summary>commitFailed.</summary>
		CommitFailed = 14,
		/// <summary>undoFailed.</summary>
		UndoFailed = 15,
		/// <summary>authorizationError.</summary>
		AuthorizationError = 16,
		/// <summary>notWritable.</summary>
		NotWritable = 17,
		/// <summary>inconsistentName.</summary>
		InconsistentName = 18
	}

	/// <summary>
	/// Tells where a message is in its life: created, sent, or received from the wire.
	/// </summary>
	public enum DeliveryStatus
	{
		/// <summary>Created locally, not yet sent.</summary>
		None,
		/// <summary>Handed to the socket.</summary>
		Sent,
		/// <summary>Received from the wire.</summary>
		Received,
		/// <summary>Received from the wire: a response that arrived has been delivered (same value as <see cref="Received"/>).</summary>
		Delivered = Received
	}

	/// <summary>
	/// The reason a <see cref="DecodingException"/> was raised.
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>No error.</summary>
		None,
		/// <summary>A length runs past the end of the data, or a value has the wrong length.</summary>
		InvalidLength,
		/// <summary>An OBJECT IDENTIFIER could not be decoded.</summary>
		InvalidIdEncoding,
		/// <summary>The SNMPv3 message flags hold an invalid combination.</summary>
		InvalidSecurityFlag,
		/// <summary>An SNMPv3 scoped PDU could not be decrypted.</summary>
		DecryptionFailed,
		/// <summary>An unknown or unexpected tag was met.</summary>
		InvalidTag,
		/// <summary>The data is not a valid BER encoding of an SNMP message.</summary>
		InvalidEncoding
	}
	#endregion

	#region MIB enumerations
	/// <summary>
	/// The MAX-ACCESS (or SMIv1 ACCESS) clause of a MIB object.
	/// </summary>
	public enum Access
	{
		/// <summary>No access clause (branches, identifiers).</summary>
		Uninitialized,
		/// <summary>not-accessible.</summary>
		NotAccessible,
		/// <summary>accessible-for-notify.</summary>
		AccessibleForNotify,
		/// <summary>read-only.</summary>
		ReadOnly,
		/// <summary>read-write.</summary>
		ReadWrite,
		/// <summary>read-create.</summary>
		ReadCreate,
		/// <summary>write-only (SMIv1).</summary>
		WriteOnly,
		/// <summary>not-implemented (AGENT-CAPABILITIES).</summary>
		NotImplemented
	}

	/// <summary>
	/// The STATUS clause of a MIB definition.
	/// </summary>
	public enum Status
	{
		/// <summary>No status clause.</summary>
		NotSet = 0,
		/// <summary>No status clause, or one that could not be read (same value as <see cref="NotSet"/>).</summary>
		Uninitialized = NotSet,
		/// <summary>mandatory (SMIv1).</summary>
		Mandatory,
		/// <summary>optional (SMIv1).</summary>
		Optional,
		/// <summary>current.</summary>
		Current,
		/// <summary>deprecated.</summary>
		Deprecated,
		/// <summary>obsolete.</summary>
		Obsolete
	}

	/// <summary>
	/// What a <see cref="MibNode"/> stands for in the MIB tree.
	/// </summary>
	public enum Usage
	{
		/// <summary>A branch: OBJECT IDENTIFIER, MODULE-IDENTITY or OBJECT-IDENTITY.</summary>
		Node,
		/// <summary>A scalar object (instance suffix ".0").</summary>
		Object,
		/// <summary>A table (SEQUENCE OF an entry).</summary>
		Table,
		/// <summary>A table row (the entry with an INDEX or AUGMENTS clause).</summary>
		TableRow,
		/// <summary>A column of a table row (instances are the row index).</summary>
		TableColumn,
		/// <summary>An SMIv2 NOTIFICATION-TYPE.</summary>
		Notification,
		/// <summary>An SMIv1 TRAP-TYPE (its OID is enterprise.0.specific).</summary>
		Trap,
		/// <summary>An OBJECT-GROUP or NOTIFICATION-GROUP.</summary>
		Group
	}

	/// <summary>
	/// The source language that <see cref="MibNodes.GenerateCode"/> writes.
	/// </summary>
	public enum Language
	{
		/// <summary>C#.</summary>
		CSharp,
		/// <summary>Visual Basic .NET.</summary>
		VisualBasic,
		/// <summary>C++/CLI.</summary>
		Cpp
	}

	/// <summary>
	/// The generic SNMPv1 traps (RFC 1157 generic-trap values 0 to 6).
	/// </summary>
	public enum TrapName
	{
		/// <summary>coldStart (0).</summary>
		coldStart,
		/// <summary>warmStart (1).</summary>
		warmStart,
		/// <summary>linkDown (2).</summary>
		linkDown,
		/// <summary>linkUp (3).</summary>
		linkUp,
		/// <summary>authenticationFailure (4).</summary>
		authenticationFailure,
		/// <summary>egpNeighborLoss (5).</summary>
		egpNeighborLoss,
		/// <summary>enterpriseSpecific (6).</summary>
		enterpriseSpecific
	}
	#endregion

	#region Delegates
	/// <summary>
	/// Called by an <see cref="Agent"/> for each request it receives.
	/// </summary>
	/// <param name="agent">The agent that received the request.</param>
	/// <param name="request">The request.</param>
	/// <param name="state">The user state given to <see cref="Agent.Start(RequestReceived, object)"/>.</param>
	public delegate void RequestReceived(Agent agent, RequestMessage request, object state);

	/// <summary>
	/// Called when an asynchronous request (<see cref="SnmpSocket.GetResponseAsync"/>) completes.
	/// </summary>
	/// <param name="request">The request that was sent.</param>
	/// <param name="response">The response, or null when <paramref name="error"/> is set.</param>
	/// <param name="error">The error (a timeout is a <see cref="System.Net.Sockets.SocketException"/>), or null.</param>
	/// <param name="state">The user state given to GetResponseAsync.</param>
	public delegate void ResponseReceived(RequestMessage request, ResponseMessage response, Exception error, object state);

	/// <summary>
	/// Called by a <see cref="Manager"/> for each message (trap, inform or other) it receives.
	/// </summary>
	/// <param name="manager">The manager that received the message.</param>
	/// <param name="message">The message.</param>
	/// <param name="state">The user state given to <see cref="Manager.Start(NotificationReceived, object)"/>.</param>
	public delegate void NotificationReceived(Manager manager, MessageBase message, object state);

	/// <summary>
	/// A worker run by <see cref="SnmpBase.Start(ThreadStart, object)"/> on a thread-pool thread with its own socket.
	/// </summary>
	/// <param name="socket">The socket opened for the worker; it is closed when the worker returns.</param>
	/// <param name="state">The user state given to Start.</param>
	public delegate void ThreadStart(SnmpSocket socket, object state);
	#endregion
}
