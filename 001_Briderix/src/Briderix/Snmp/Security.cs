/*
 * Holds the SNMPv3 security state of one message and converts between it and the wire form under
 * the User-based Security Model. EncodeMessage picks the level, builds the header, security
 * parameters and scoped PDU, then encrypts with Encrypt and signs with Hash. DecodeMessage parses
 * those parts back and resolves the user against the session's authoritative engine, engine cache
 * or trap users. It records in ReportFlag which report is owed, then checks the digest with
 * VerifyAuthentication and decrypts with Decrypt. Every crypto helper derives its keys from User
 * for EngineId and reads EngineBoots and EngineTime, so these must be set before the helpers run.
 */
using System;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using Briderix.Snmp;
using Briderix.Snmp.SimpleType;
using MibCompiler;

namespace Briderix.Snmp {
	[Serializable()]
	public class Security {
		private int maxMessageSize;
		internal PduSequence Pdu;
		/// <summary>
		/// Boots and time of the authoritative engine as carried in the security parameters; they
		/// feed the AES IV and the time-window check, and they come back as zero after binary
		/// deserialization.
		/// </summary>
		[NonSerialized()]
		private int privacyMsgBoots;
		[NonSerialized()]
		private int privacyMsgTime;
		
		public int Id;
		/// <summary>
		/// These default to empty arrays rather than null because EncodeMessage tests
		/// EngineId.Length and ContextId.Length to choose discovery mode and the default context.
		/// </summary>
		public byte[] EngineId = new byte[0];
		public User User = new User();
		public byte[] ContextId = new byte[0];
		public byte[] ContextName = new byte[0];

		public Security() {
			this.Level = SecurityLevel.None;
			this.ReportFlag = ReportType.None;
		}

		[XmlIgnore()]
		public int EngineTime {
			get { return this.privacyMsgTime; }
			internal set { this.privacyMsgTime = value; }
		}

		[XmlIgnore()]
		public int EngineBoots{
			get { return this.privacyMsgBoots; }
			internal set { this.privacyMsgBoots = value; }
		}
		
		public SecurityLevel Level { get; set; }

		/// <summary>
		/// Formats as BitConverter does: two upper-case hex digits per byte joined by dashes, so
		/// {0x0A, 0xFF} gives "0A-FF".
		/// </summary>
		public static string ToHexString(byte[] bytes) {
			return System.BitConverter.ToString(bytes);
		}

		/// <summary>
		/// Reads the ToHexString form back: "0A-FF" gives {0x0A, 0xFF}, and a piece that is not hex
		/// makes Convert.ToByte throw.
		/// </summary>
		public static byte[] ParseHexString(string hexString) {
			string[] bytes = hexString.Split(new char[] { '-' });
			byte[] retValue = new byte[bytes.Length];
			for (int j = 0; j < retValue.Length; j++) {
				retValue[j] = Convert.ToByte(bytes[j], 16);
			}
			return retValue;
		}

		/// <summary>
		/// MD5 and SHA-1 are the only mapped protocols; any other value, None included, throws.
		/// </summary>
		internal static HashAlgorithm CreateHashAlgorithm(AuthenticationProtocol type) {
			if (type == AuthenticationProtocol.Md5) {
				return new MD5CryptoServiceProvider();
			}
			else if (type == AuthenticationProtocol.Sha) {
				return new SHA1CryptoServiceProvider();
			}
			throw new NotImplementedException("Unknown AuthenticationProtocol: " + type.ToString());
		}

		internal byte[] EncodeMessage(bool IsReport) {
			User.Validate();
			// Bit 0x04 is set only when IsReport; the auth bit 0x01 or the auth-and-privacy bits
			// 0x03 are OR-ed in once the level is settled.
			byte[] flagBytes = new byte[] { (byte)(IsReport ? 4 : 0) };
			PduSequence result = this.Pdu.CopyTagged() as PduSequence;
	
			// With no engine id known, this is a discovery request: it goes unauthenticated with
			// its variable list emptied, whatever level the user has.
			if (this.EngineId.Length == 0) {
				this.Level = SecurityLevel.None;
				(result.Data[3] as VariableCollection).Clear();
			}
			else if (this.EngineBoots == 0 && this.EngineTime == 0 && this.User.AuthenticationProtocol != AuthenticationProtocol.None) {
				this.Level = SecurityLevel.AuthOnly;
				(result.Data[3] as VariableCollection).Clear();
			}
			else {
				this.Level = this.User.SecurityLevel;
			}
			if (this.Level == SecurityLevel.AuthOnly) {
				flagBytes[0] |= 0x01;
			}
			else if (this.Level == SecurityLevel.AuthPriv) {
				flagBytes[0] |= 0x03;
			}
			// An unset context engine id defaults to the authoritative engine id; this assigns the
			// same array, not a copy.
			if (this.ContextId.Length == 0) {
				this.ContextId = this.EngineId;
			}
			Sequence packet = new Sequence();
			packet.Add(new Integer(3)); // version 3 == SNMPv3
			// Header data:
			Sequence header = new Sequence();
			header.Add(new Integer(this.Id));
			// Advertises a fixed maximum message size of 65535; the trailing 3 is the USM security
			// model number.
			header.Add(new Integer(65535));
			header.Add(new OctetString(flagBytes));
			header.Add(new Integer(3));
			packet.Add(header);
			// Security Params:
			Sequence secParams = new Sequence();
			secParams.Add(new OctetString(this.EngineId));
			secParams.Add(new Integer(this.EngineBoots));
			secParams.Add(new Integer(this.EngineTime));
			// Discovery messages carry an empty user name.
			secParams.Add(new OctetString(this.EngineId.Length == 0 ? string.Empty : this.User.Name));
			// Authentication parameters start as 12 zero bytes whenever the level is not None, so
			// the encoded length is already final and the digest can be written in later without
			// shifting other bytes.
			secParams.Add(new OctetString(new byte[this.Level != SecurityLevel.None ? 12 : 0]));
			// Privacy parameters stay empty unless AuthPriv fills in the salt.
			secParams.Add(new OctetString(new byte[0]));
			// The security parameters travel BER-encoded inside an OCTET STRING, so every change
			// to secParams needs a re-encode and a new packet[2].
			OctetString sec = new OctetString(secParams.Encode());
			packet.Add(sec);
            // ScopedPDU
            Sequence scopedPdu = new Sequence();
			scopedPdu.Add(new OctetString(this.ContextId));
			scopedPdu.Add(new OctetString(this.ContextName));
			scopedPdu.Add(result);
			switch (this.Level) {
				case SecurityLevel.None:
					packet.Add(scopedPdu);
				break;
				case SecurityLevel.AuthOnly:
					packet.Add(scopedPdu);
					byte[] tempHash = new byte[12]; // 12 empy bytes until we've computed the real hash
					// The digest covers the whole encoded message with the zero placeholder in
					// place, which the receiver reproduces by zeroing the digest before hashing.
					byte[] v1 = packet.Encode();
					byte[] hash = Hash(this.User.GetAuthKey(EngineId), v1, v1.Length, tempHash);
					// HMAC yields 16 bytes for MD5 and 20 for SHA-1; VerifyAuthentication compares
					// the same first 12.
					byte[] hashUsed = new byte[12];
					Array.Copy(hash, 0, hashUsed, 0, 12); // but only 12 bytes are needed
					secParams[4] = new OctetString(hashUsed);
					// fill in the hash text we computed
					packet[2] = new OctetString(secParams.Encode());
				break;
				case SecurityLevel.AuthPriv:
					byte[] salt1 = null;
					// Encrypt uses the user's key for EngineId together with EngineBoots and
					// EngineTime, the same values already written to secParams, so the receiver
					// can rebuild key and IV.
					byte[] encrypted = scopedPdu.Encode(); // need to encrypt the scopedPDU once the username/password info has been set
					// salt1 enters as null, so a fresh random salt is made and handed back through
					// ref; the returned bytes are the ciphertext that replaces the plain scoped
					// PDU.
					byte[] salt2 = Encrypt(encrypted, ref salt1);
					OctetString encPdu = new OctetString(salt2);
					packet.Add(encPdu);
					// The salt must be in the message before hashing, because the digest covers
					// the privacy parameters too.
					secParams[5] = new OctetString(salt1);
					// fill in the salt
					packet[2] = new OctetString(secParams.Encode());
					byte[] v2 = packet.Encode();
					// No tempHash is needed, because the 12 zero placeholder bytes are still in
					// secParams[4].
					byte[] hashC = Hash(this.User.GetAuthKey(EngineId), v2, v2.Length, null);
					byte[] hashUsedC = new byte[12];
					Array.Copy(hashC, 0, hashUsedC, 0, 12); // but only 12 bytes are needed
					secParams[4] = new OctetString(hashUsedC);
					// fill in the hash text we computed
					packet[2] = new OctetString(secParams.Encode());
				break;
			}
			return packet.Encode();
		}

		internal void DecodeMessage(Sequence message, byte[] data, int dataLength, System.Net.IPEndPoint remoteEndPoint, Security requestSecurity, SnmpBase session) {
			Sequence header = (Sequence)message[1];
			// Header fields in order: message id, maximum size, flags, security model; the model
			// is read but not checked.
			this.Id = ((Integer)header[0]).Value;
			this.maxMessageSize = ((Integer)header[1]).Value;
			byte[] flagBytes = ((OctetString)header[2]).Value;
			int securityModel = ((Integer)header[3]).Value;
			// Only the low two flag bits count: 0 is None, 1 is AuthOnly, 3 is AuthPriv, and 2
			// matches none of them, which leaves Level as it was.
			if ((flagBytes[0] & 0x03) == 0) {
				this.Level = SecurityLevel.None;
			}
			else if ((flagBytes[0] & 0x03) == 1) {
				this.Level = SecurityLevel.AuthOnly;
			}
			else if ((flagBytes[0] & 0x03) == 3) {
				this.Level = SecurityLevel.AuthPriv;
			}
			// Security Params:
			byte[] secBytes = ((OctetString)message[2]).Value;
			int offset = 0;
			// The nested security-parameter sequence is parsed on its own, starting at offset 0 of
			// the OCTET STRING's bytes.
			Sequence secParams = new Sequence(secBytes, ref offset, session.Mib);
			this.EngineId = ((OctetString)secParams[0]).Value;
			this.EngineBoots = ((Integer)secParams[1]).Value;
			this.EngineTime = ((Integer)secParams[2]).Value;
			byte[] userBytes = ((OctetString)secParams[3]).Value;
			// User names are matched as decoded with the host's default encoding.
			string userName = Encoding.Default.GetString(userBytes, 0, userBytes.Length);
			this.User = null;
			Engine engine;
			// For a reply to our own request, the user comes from the request, and the sender's
			// engine id, boots and time are stored per endpoint in EngineCache.
			if (requestSecurity != null) {
				this.User = requestSecurity.User;
				if (session.Security.EngineCache.TryGetValue(remoteEndPoint, out engine)) {
					engine.Boots = this.EngineBoots;
					engine.Id = this.EngineId;
					engine.Time = this.EngineTime;
				}
				else {
					session.Security.EngineCache[remoteEndPoint] = new Engine(this.EngineId, this.EngineBoots, this.EngineTime);
				}
			}
			else if (this.EngineId.Length == 0) {
				this.ReportFlag = ReportType.UnknownEngineId;
			}
			else if (ByteArrayComparer.AreEqual(this.EngineId, session.Security.AuthoritativeEngine.Id)) {
				if (session.Security.AuthoritativeEngine.Users.TryGetValue(userName, out this.User)) {
					// Time window: with any authentication, boots must match exactly and time may
					// differ by at most 150, so local 1000 against received 849 gives 151 and
					// fails.
					if (this.Level != SecurityLevel.None && (this.EngineBoots != session.Security.AuthoritativeEngine.Boots || Math.Abs(session.Security.AuthoritativeEngine.Time - this.EngineTime) > 150)) {
						this.ReportFlag = ReportType.NotInTimeWindow;
					}
				}
				else {
					this.ReportFlag = ReportType.UnknownUsername;
				}
			}
			else if (session is Manager) {
				this.User = session.Security.TrapUsers.FindUser(this.EngineId, userName);
			}
			else if (session is Agent) {
				this.ReportFlag = ReportType.UnknownEngineId;
			}
			// A placeholder user holding only the name keeps the steps below, and the user name in
			// DecodingException, working when no user was found.
			if (this.User == null) {
				this.User = new User(userName);
			}
			byte[] authParams = ((OctetString)secParams[4]).Value;
			byte[] privParams = ((OctetString)secParams[5]).Value;
			// A level that differs from the user's configured level is flagged only if no earlier
			// check set a flag, so the first problem found wins.
			if (this.User.SecurityLevel != this.Level && this.ReportFlag == ReportType.None) {
				this.ReportFlag = ReportType.UnsupportedSecurityLevel;
			}
			// A wrong digest is reported before the time window (RFC 3414, 3.2 steps 6 and 7).
			switch (this.Level) {
				case SecurityLevel.None:
					// Unencrypted messages carry the scoped PDU as a plain sequence of context
					// engine id, context name and PDU.
					Sequence scopedPdu = (Sequence)message[3];
					this.ContextId = ((OctetString)scopedPdu[0]).Value;
					this.ContextName = ((OctetString)scopedPdu[1]).Value;
					this.Pdu = (PduSequence)scopedPdu[2];
				break;
				case SecurityLevel.AuthOnly:
					Sequence authScopedPdu = (Sequence)message[3];
					this.ContextId = ((OctetString)authScopedPdu[0]).Value;
					this.ContextName = ((OctetString)authScopedPdu[1]).Value;
					this.Pdu = (PduSequence)authScopedPdu[2];
					// The digest is checked over the raw received bytes; a failure replaces a
					// NotInTimeWindow flag but not an unknown user or a level mismatch.
					if (!VerifyAuthentication(data, dataLength, authParams) && (this.ReportFlag == ReportType.None || this.ReportFlag == ReportType.NotInTimeWindow)) {
						this.ReportFlag = ReportType.AuthenticationFailed;
					}
				break;
				case SecurityLevel.AuthPriv:
					if (!VerifyAuthentication(data, dataLength, authParams) && (this.ReportFlag == ReportType.None || this.ReportFlag == ReportType.NotInTimeWindow)) {
						this.ReportFlag = ReportType.AuthenticationFailed;
					}
					// With privacy, the scoped PDU arrives as an OCTET STRING of ciphertext,
					// decrypted with the salt from the privacy parameters.
					OctetString encPdu = (OctetString)message[3];
					try {
						byte[] decrypted = Decrypt(encPdu.Value, encPdu.ValueLength, privParams);
						// A correct decryption yields a BER SEQUENCE, whose first byte is 0x30;
						// anything else is taken as a wrong privacy key.
						if (decrypted.Length == 0 || decrypted[0] != 0x30) {
							if (this.ReportFlag == ReportType.None) {
								this.ReportFlag = ReportType.BadPrivacyPassword;
							}
						}
						else {
							offset = 0;
							Sequence privScopedPdu = new Sequence(decrypted, ref offset, session.Mib);
							this.ContextId = ((OctetString)privScopedPdu[0]).Value;
							this.ContextName = ((OctetString)privScopedPdu[1]).Value;
							this.Pdu = (PduSequence)privScopedPdu[2];
						}
					}
					catch (Exception ex) {
						// Any exception from decrypting or parsing becomes DecryptionFailed unless
						// a flag is already set; it is kept in DecodingException, not rethrown.
						if (this.ReportFlag == ReportType.None) {
							this.ReportFlag = ReportType.DecryptionFailed;
						}
						this.DecodingException = new DecodingException(ErrorCode.DecryptionFailed, "Unknown decryption failure.", ex, data, 0, remoteEndPoint, this.Id, this.User.Name);
					}
				break;
				default:
					// An earlier DecodingException is kept in place of this one.
					if (this.DecodingException == null) {
						this.DecodingException = new DecodingException(ErrorCode.InvalidSecurityFlag, "The Message contains an invalid set of Security Flags", data, offset, remoteEndPoint, this.Id, this.User.Name);
					}
				break;
			}
		}

		[XmlIgnore()]
		public DecodingException DecodingException { get; private set; }

		public ReportType ReportFlag { get; set; }

		// http://www.ietf.org/rfc/rfc3414.txt //Page 30-31
		private byte[] Hash(byte[] pwKey, byte[] data, int dataLength, byte[] tempHash) {
			// HMAC: the key, zero-padded to 64 bytes, is XOR-ed with 0x36 for the inner pad and
			// 0x5c for the outer, giving H(k2 || H(k1 || data)). A key over 64 bytes makes CopyTo
			// throw.
			int i;
			byte[] keyTemp = new byte[64];
			pwKey.CopyTo(keyTemp, 0);

			byte[] k1 = new byte[64];
			for (i = 0; i < 64; i++)
				k1[i] = (byte)(keyTemp[i] ^ 0x36);

			byte[] k2 = new byte[64];
			for (i = 0; i < 64; i++)
				k2[i] = (byte)(keyTemp[i] ^ 0x5c);

			byte[] concat = new byte[64 + dataLength];
			k1.CopyTo(concat, 0);
			Array.Copy(data, 0, concat, 64, dataLength);
			// When tempHash is given, only the first 12-byte run equal to it is zeroed before
			// hashing, turning a received message back into the form the sender hashed with its
			// zero placeholder.
			if (tempHash != null) {
				for (i = 0; i < concat.Length - 12; i++) {
					int j;
					for (j = 0; j < 12; j++) {
						if (concat[i + j] != tempHash[j]) {
							break;
						}
					}
					if (j == 12) {
						for (j = 0; j < 12; j++) {
							concat[i + j] = (byte)0;
						}
						break;
					}
				}
			}

			// The algorithm follows the user's authentication protocol, so the result is 16 bytes
			// for MD5 and 20 for SHA-1.
			var p = Security.CreateHashAlgorithm(this.User.AuthenticationProtocol);
			byte[] hash = p.ComputeHash(concat);
			concat = new byte[hash.Length + k2.Length];
			k2.CopyTo(concat, 0);
			hash.CopyTo(concat, k2.Length);
			byte[] result = p.ComputeHash(concat);
			return result;
		}

		internal byte[] Decrypt(byte[] data, int dataLength, byte[] salt) {
			// Every cipher needs the 8-byte salt from the privacy parameters; DecodeMessage's
			// catch turns this exception into DecryptionFailed when no flag is set yet.
			if (salt == null || salt.Length != 8) {
				throw new CryptographicException("The privacy parameters must be 8 bytes long.");
			}
			switch (this.User.PrivacyProtocol) {
				case PrivacyProtocol.Des:
					return DecryptDes(data, dataLength, salt);
				case PrivacyProtocol.TripleDes:
					return DecryptTripleDes(data, dataLength, salt);
				case PrivacyProtocol.Aes128:
					return DecryptAes(data, dataLength, salt, 128);
				case PrivacyProtocol.Aes192:
					return DecryptAes(data, dataLength, salt, 192);
				case PrivacyProtocol.Aes256:
					return DecryptAes(data, dataLength, salt, 256);
				case PrivacyProtocol.None:
					throw new InvalidOperationException("Unable to Decrypt with PrivacyProtocol set to None.");
				default:
					throw new NotImplementedException();
			}
		}

		internal byte[] Encrypt(byte[] data, ref byte[] salt) {
			// salt is passed by ref: each cipher makes a random 8-byte salt when none of that
			// length is given and hands it back for the privacy parameters.
			switch (this.User.PrivacyProtocol) {
				case PrivacyProtocol.Des:
					return EncryptDes(data, ref salt);
				case PrivacyProtocol.TripleDes:
					return EncryptTripleDes(data, ref salt);
				case PrivacyProtocol.Aes128:
					return EncryptAes(data, ref salt, 128);
				case PrivacyProtocol.Aes192:
					return EncryptAes(data, ref salt, 192);
				case PrivacyProtocol.Aes256:
					return EncryptAes(data, ref salt, 256);
				case PrivacyProtocol.None:
					throw new InvalidOperationException("Unable to Encrypt with PrivacyProtocol set to None!");
				default:
					throw new NotImplementedException();
			}
		}

		internal byte[] DecryptDes(byte[] data, int dataLength, byte[] salt) {
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			// Bytes 0-7 of the privacy key form the DES key and bytes 8-15 a pre-IV, which is
			// XOR-ed with the salt to give the IV, so the key must be at least 16 bytes.
			byte[] keyParam = this.User.GetPrivKey(this.EngineId);
			byte[] key = new byte[8];
			Array.Copy(keyParam, 0, key, 0, 8);
			byte[] iv = new byte[8];
			Array.Copy(keyParam, 8, iv, 0, 8);
			for (int i = 0; i < 8; i++) {
				iv[i] = (byte)(iv[i] ^ salt[i]);
			}
			des.Key = key;
			des.IV = iv;
			des.Mode = CipherMode.CBC;
			// With zero padding no padding bytes are stripped, so the output is as long as the
			// decrypted blocks.
			des.Padding = PaddingMode.Zeros;
			ICryptoTransform transform = des.CreateDecryptor();
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
			cs.Write(data, 0, dataLength);
			cs.FlushFinalBlock();
			cs.Close();
			byte[] retValue = ms.ToArray();
			return retValue;
		}

		internal byte[] EncryptDes(byte[] data, ref byte[] salt) {
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			byte[] keyParam = this.User.GetPrivKey(this.EngineId);
			byte[] key = new byte[8];
			Array.Copy(keyParam, 0, key, 0, 8);
			byte[] iv = new byte[8];
			Array.Copy(keyParam, 8, iv, 0, 8);
			if (salt == null || salt.Length != 8) {
				salt = new byte[8];
				var rn = new RNGCryptoServiceProvider();
				rn.GetBytes(salt);
			}
			for (int i = 0; i < 8; i++) {
				iv[i] = (byte)(iv[i] ^ salt[i]);
			}
			des.Key = key;
			des.IV = iv;
			des.Mode = CipherMode.CBC;
			// Zero padding rounds the ciphertext up to a multiple of 8, so 50 bytes of scoped PDU
			// give 56.
			des.Padding = PaddingMode.Zeros;
			ICryptoTransform transform = des.CreateEncryptor();
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
			cs.Write(data, 0, data.Length);
			cs.FlushFinalBlock();
			cs.Close();
			byte[] retValue = ms.ToArray();
			return retValue;
		}

		internal byte[] DecryptAes(byte[] data, int dataLength, byte[] salt,  int keySize) {
			RijndaelManaged aes = new RijndaelManaged();
			byte[] keys = this.User.GetPrivKey(this.EngineId);

			// Key size in bytes: 128 gives 16, 192 gives 24 and 256 gives 32, and the privacy key
			// must be at least that long.
			int _ks = keySize / 8;

			byte[] key = new byte[_ks];
			Array.Copy(keys, 0, key, 0, _ks);
			byte[] boots = BitConverter.GetBytes(this.EngineBoots);
			byte[] time = BitConverter.GetBytes(this.EngineTime);

			// The 16-byte IV is boots then time, each with BitConverter's bytes reversed, which
			// gives most-significant-first on a little-endian host, followed by the 8 salt bytes.
			byte[] IV = new byte[] { 
				boots[3], boots[2], boots[1], boots[0],
				time[3], time[2], time[1], time[0],
				salt[0], salt[1], salt[2], salt[3], salt[4], salt[5], salt[6], salt[7]
			};

			aes.FeedbackSize = 128;
			aes.BlockSize = 128;
			aes.KeySize = keySize;
			aes.Key = key;
			aes.IV = IV;
			aes.Mode = CipherMode.CFB;
			aes.Padding = PaddingMode.Zeros;
			ICryptoTransform transform = aes.CreateDecryptor();
			MemoryStream ms = new MemoryStream();
			byte[] extra = null;
			int blockSize = aes.BlockSize / 8;
			// The transform takes whole 16-byte blocks, so a short tail gets zero bytes: 50 bytes
			// get 14 more to make 64. The result can then be up to 15 bytes longer than the
			// ciphertext.
			int truncated = dataLength % blockSize;
			if (truncated > 0) {
				extra = new byte[blockSize - truncated];
				Array.Clear(extra, 0, extra.Length);
			}
			using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write)) {
				cs.Write(data, 0, dataLength);
				if (extra != null) {
					cs.Write(extra, 0, extra.Length);
				}
				cs.FlushFinalBlock();
			}
			byte[] retValue = ms.ToArray();
			return retValue;
		}

		internal byte[] EncryptAes(byte[] data, ref byte[] salt, int keySize) {
			RijndaelManaged aes = new RijndaelManaged();
			byte[] keys = this.User.GetPrivKey(this.EngineId);

			int _ks = keySize / 8;

			byte[] key = new byte[_ks];
			Array.Copy(keys, 0, key, 0, _ks);
			byte[] boots = System.BitConverter.GetBytes(this.EngineBoots);
			byte[] time = System.BitConverter.GetBytes(this.EngineTime);
			if (salt == null || salt.Length != 8) {
				salt = new byte[8];
				var rn = new RNGCryptoServiceProvider();
				rn.GetBytes(salt);
			}
			byte[] IV = new byte[] { 
				boots[3], boots[2], boots[1], boots[0],
				time[3], time[2], time[1], time[0],
				salt[0], salt[1], salt[2], salt[3], salt[4], salt[5], salt[6], salt[7]
			};
			aes.FeedbackSize = 128;
			aes.BlockSize = 128;
			aes.KeySize = keySize;
			aes.Key = key;
			aes.IV = IV;
			aes.Mode = CipherMode.CFB;
			aes.Padding = PaddingMode.Zeros;
			ICryptoTransform transform = aes.CreateEncryptor();
			MemoryStream ms = new MemoryStream();
			using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write)) {
				cs.Write(data, 0, data.Length);
				cs.FlushFinalBlock();
			}
			byte[] output = ms.ToArray();
			// CFB output lines up byte for byte with the input, so copying the first data.Length
			// bytes drops the padded tail. The caller's plaintext array is overwritten with
			// ciphertext, so 50 bytes in, 64 out, 50 returned.
			Array.Copy(output, data, data.Length); // cut the data down to the size of input
			return data; // will be truncated to fit only the data
		}

		internal byte[] DecryptTripleDes(byte[] data, int dataLength, byte[] salt) {
			TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
			byte[] keyParam = this.User.GetPrivKey(this.EngineId);
			// Bytes 0-23 of the privacy key are the Triple DES key and bytes 24-31 the pre-IV, so
			// the key must be at least 32 bytes.
			byte[] key = new byte[24];
			Array.Copy(keyParam, 0, key, 0, key.Length);
			byte[] iv = new byte[8];
			Array.Copy(keyParam, 24, iv, 0, 8);
			for (int i = 0; i < 8; i++) {
				iv[i] = (byte)(iv[i] ^ salt[i]);
			}
			des3.BlockSize = 64;
			des3.Key = key;
			des3.IV = iv;
			des3.Mode = CipherMode.CBC;
			des3.Padding = PaddingMode.Zeros;
			ICryptoTransform transform = des3.CreateDecryptor();
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
			cs.Write(data, 0, dataLength);
			cs.FlushFinalBlock();
			cs.Close();
			byte[] retValue = ms.ToArray();
			return retValue;
		}

		internal byte[] EncryptTripleDes(byte[] data, ref byte[] salt) {
			TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
			byte[] keyParam = this.User.GetPrivKey(this.EngineId);
			byte[] key = new byte[24];
			Array.Copy(keyParam, 0, key, 0, key.Length);
			byte[] iv = new byte[8];
			Array.Copy(keyParam, 24, iv, 0, 8);
			if (salt == null || salt.Length != 8) {
				salt = new byte[8];
				var rn = new RNGCryptoServiceProvider();
				rn.GetBytes(salt);
				// A fresh salt has its last four bytes replaced by EngineBoots in host byte order;
				// a salt passed in is used unchanged.
				Array.Copy(BitConverter.GetBytes(this.EngineBoots), 0, salt, 4, 4);
			}
			for (int i = 0; i < 8; i++) {
				iv[i] = (byte)(iv[i] ^ salt[i]);
			}
			des3.BlockSize = 64;
			des3.Key = key;
			des3.IV = iv;
			des3.Mode = CipherMode.CBC;
			des3.Padding = PaddingMode.Zeros;
			ICryptoTransform transform = des3.CreateEncryptor();
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
			cs.Write(data, 0, data.Length);
			cs.FlushFinalBlock();
			cs.Close();
			byte[] retValue = ms.ToArray();
			return retValue;
		}

		[Obsolete("Check ReportType == ReportType.AuthenticationFailed instead. This property will be removed in future releases.")]
		public bool AuthenticationFailed {
			get { return this.ReportFlag == ReportType.AuthenticationFailed; }
		}

		//http://www.ietf.org/rfc/rfc3414.txt
		internal bool VerifyAuthentication(byte[] Msg, int MsgLength, byte[] MsgAuthenticationParameters) {
			// Returns false rather than throwing when the user has no authentication protocol or
			// the parameters are not exactly 12 bytes, so DecodeMessage flags
			// AuthenticationFailed.
			if (this.User.AuthenticationProtocol == AuthenticationProtocol.None) {
				return false;
			}
			if (MsgAuthenticationParameters == null || MsgAuthenticationParameters.Length != 12) {
				return false;
			}
			// The key is localised to EngineId, which DecodeMessage set from the message first;
			// the received digest goes in as tempHash, so it is zeroed in the hashed copy.
			byte[] Ku = this.User.GetAuthKey(this.EngineId);
			byte[] currentHash = Hash(Ku, Msg, MsgLength, MsgAuthenticationParameters);
			// Only the first 12 bytes of the HMAC are compared, matching the truncation in
			// EncodeMessage.
			for (int i = 0; i < 12; i++) {
				if (currentHash[i] != MsgAuthenticationParameters[i]) {
					return false;
				}
			}
			return true;
		}

		internal Security Copy() {
			// EngineId is cloned and User shallow-copied, while ContextId, ContextName and Pdu
			// stay shared with the source; ReportFlag and DecodingException keep their defaults.
			Security clone = new Security();
			clone.ContextId = this.ContextId;
			clone.ContextName = this.ContextName;
			clone.EngineId = (byte[])this.EngineId.Clone();
			clone.EngineTime = this.EngineTime;
			clone.EngineBoots = this.EngineBoots;
			clone.Id = this.Id;
			clone.Level = this.Level;
			clone.Pdu = this.Pdu;
			clone.User = this.User.ShallowCopy();
			return clone;
		}
	}
}
