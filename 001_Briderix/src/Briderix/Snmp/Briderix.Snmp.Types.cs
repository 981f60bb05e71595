using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Net;
using System.Net.Sockets;

namespace Briderix.Snmp
{
  /// <summary>
  /// Provides credentials for authentication and privacy.
  /// </summary>
  /// <remarks>
  /// <para>An instance of this type comprises the necessary caching mechanism for the derived security keys to be reused for subsequent messages.</para>
  /// </remarks>
  [Serializable]
  public class User
  {
    private byte[]
      authKey = null,
      privKey = null;
    private string
      authPassword = null;
    private AuthenticationProtocol
      authProtocol = AuthenticationProtocol.None;
    private string
      privPassword = null;
    private PrivacyProtocol
      privProtocol = PrivacyProtocol.None;
    /// <summary>
    /// The EngineId associated with the User.
    /// </summary>
    public byte[] EngineId { get; set; }
    /// <summary>
    /// Constructor. Constructs a new instance of the <see cref="Briderix.Snmp.User"/> type.
    /// </summary>
    public User(byte[] engineId, string name, string authenticationPassword, AuthenticationProtocol authenticationProtocol, string privacyPassword, PrivacyProtocol privacyProtocol)
      : this(name, authenticationPassword, authenticationProtocol, privacyPassword, privacyProtocol)
    {
      if (engineId == null)
      {
        throw new ArgumentNullException("engineId");
      }
      this.EngineId = engineId;
    }
    /// <summary>
    /// Constructor. Constructs a new instance of the <see cref="Briderix.Snmp.User"/> type.
    /// </summary>
    public User(string name, string authenticationPassword, AuthenticationProtocol authenticationProtocol, string privacyPassword, PrivacyProtocol privacyProtocol)
    {
      // An empty id never matches a real engine id, so the first GetAuthKey/GetPrivKey call always
      // derives keys.
      this.EngineId = new byte[0];
      this.Name = name;
      this.AuthenticationPassword = authenticationPassword;
      this.AuthenticationProtocol = authenticationProtocol;
      this.PrivacyPassword = privacyPassword;
      this.PrivacyProtocol = privacyProtocol;

      // The check runs after the properties are set, so a rejected argument still throws before
      // the object escapes.
      if (authenticationProtocol != AuthenticationProtocol.None && string.IsNullOrEmpty(authenticationPassword))
      {
        throw new ArgumentException("authenticationPassword must be specified if authenticationProtocol is not AuthenticationProtocol.None.", "authenticationPassword");
      }
      if (this.PrivacyProtocol != PrivacyProtocol.None)
      {
        if (string.IsNullOrEmpty(this.PrivacyPassword))
        {
          throw new ArgumentException("privacyPassword must be specified when privacyProtocol is not PrivacyProtocol.None.", "privacyPassword");
        }
        // Privacy keys are derived with the authentication hash, so privacy needs a working auth
        // protocol and password.
        if (authenticationProtocol == AuthenticationProtocol.None || string.IsNullOrEmpty(authenticationPassword))
        {
          throw new ArgumentException("authenticationPassword and authenticationProtocol must be specified when a privacy protocol is in use.");
        }
      }
    }
    /// <summary>
    /// Constructor. Constructs a new instance of the <see cref="Briderix.Snmp.User"/> type.
    /// </summary>
    public User(string name, string authenticationPassword, AuthenticationProtocol authenticationProtocol)
      : this(name, authenticationPassword, authenticationProtocol, string.Empty, PrivacyProtocol.None) { }
    /// <summary>
    /// Constructor. Constructs a new instance of the <see cref="Briderix.Snmp.User"/> type.
    /// </summary>
    public User(string name) : this(name, string.Empty, AuthenticationProtocol.None) { }
    /// <summary>
    /// Constructor. Constructs a new instance of the <see cref="Briderix.Snmp.User"/> type.
    /// </summary>
    public User() : this(string.Empty) { }

    /// <summary>
    /// The new copy shares the EngineId array and the cached key arrays with this instance. Both
    /// use the same buffers until one of them assigns a new id or key.
    /// </summary>
    internal User ShallowCopy()
    {
      User user = new User();
      user.EngineId = this.EngineId;
      user.authPassword = this.authPassword;
      user.authProtocol = this.authProtocol;
      user.authKey = this.authKey;
      user.privKey = this.privKey;
      user.privPassword = this.privPassword;
      user.privProtocol = this.privProtocol;
      user.Name = this.Name;
      return user;
    }
    /// <summary>
    /// Produces a deep copy of the object.
    /// </summary>
    /// <returns>The new copy of the object.</returns>
    public User Clone()
    {
      // Only EngineId is copied. The cached key arrays are shared, and they are replaced rather
      // than changed in place elsewhere in this class.
      User user = new User();
      user.EngineId = (byte[])this.EngineId.Clone();
      user.authPassword = this.authPassword;
      user.authProtocol = this.authProtocol;
      user.authKey = this.authKey;
      user.privKey = this.privKey;
      user.privPassword = this.privPassword;
      user.privProtocol = this.privProtocol;
      user.Name = this.Name;
      return user;
    }

    /// <summary>
    /// Derived from the two protocols. Privacy without authentication is rejected here, as it is in
    /// the constructor and in Validate.
    /// </summary>
    public SecurityLevel SecurityLevel
    {
      get
      {
        if (this.AuthenticationProtocol == AuthenticationProtocol.None && this.PrivacyProtocol == PrivacyProtocol.None)
        {
          return SecurityLevel.None;
        }
        if (this.AuthenticationProtocol != AuthenticationProtocol.None && this.PrivacyProtocol == PrivacyProtocol.None)
        {
          return SecurityLevel.AuthOnly;
        }
        if (this.AuthenticationProtocol != AuthenticationProtocol.None && this.PrivacyProtocol != PrivacyProtocol.None)
        {
          return SecurityLevel.AuthPriv;
        }
        // Reached only for privacy without authentication, a state the public setters still allow
        // after construction.
        throw new ArgumentException("AuthenticationProtocol and PrivacyProtocol are set to incompatible values");
      }
    }

    public string AuthenticationPassword
    {
      get { return authPassword; }
      set
      {
        // Changing the password invalidates the cached auth key so it is derived again on the next
        // GetAuthKey.
        if (authPassword != value)
        {
          authKey = null; 
        }
        authPassword = value; 
      }
    } 

    public AuthenticationProtocol AuthenticationProtocol
    {
      get { return authProtocol; }
      set
      {
        // A different hash gives a different key, so the cached auth key is dropped.
        if (authProtocol != value)
        { 
          authKey = null; 
        }
        authProtocol = value; 
      }
    }

    public string PrivacyPassword
    {
      get { return privPassword; }
      set
      {
        // The privacy key depends on this password, so the cached value is dropped.
        if (privPassword != value)
        {
          privKey = null; 
        }
        privPassword = value; 
      }
    }

    public PrivacyProtocol PrivacyProtocol
    {
      get { return privProtocol; }
      set
      {
        if (privProtocol != value)
        {
          privKey = null; 
        }
        privProtocol = value; 
      }
    }
    /// <summary>
    /// Used at the instance level to indicate the user name.
    /// </summary>
    public string Name;

    /// <summary>
    /// Re-checks the same rules as the constructor, because the public setters can break them
    /// afterwards.
    /// </summary>
    internal void Validate()
    {
      if (authProtocol != AuthenticationProtocol.None && string.IsNullOrEmpty(authPassword))
      {
        throw new ArgumentException("Authentication password is required when AuthenticationProtocol is not AuthenticationProtocol.None.");
      }
      if (privProtocol != PrivacyProtocol.None && string.IsNullOrEmpty(privPassword))
      {
        throw new ArgumentException("Privacy password is required when PrivacyProtocol is not PrivacyProtocol.None.");
      }
      // This applies regardless of the passwords, because GetPrivKey throws when no auth hash is
      // set.
      if (authProtocol == AuthenticationProtocol.None && privProtocol != PrivacyProtocol.None)
      {
        throw new ArgumentException("Privacy requires the use of authentication. AuthenticationProtocol must be set to a value other than AuthenticationProtocol.None.");
      }
    }

    internal byte[] GetAuthKey(byte[] engineId)
    {
      // The lock serialises the compare, reset and derive steps on the shared key cache, so
      // concurrent callers with different engine ids don't mix keys.
      lock (this)
      {
        // The cached keys are valid only for one engine. When the engine id changes, both keys are
        // dropped and a copy of the id is kept, so later changes by the caller to its array don't
        // alter the cache key.
        if (MibCompiler.ByteArrayComparer.AreEqual(engineId, EngineId) == false)
        {
          authKey = null;
          privKey = null;
          EngineId = engineId.Clone() as byte[];
        }
        if (authKey == null)
        {
          // Unknown or None protocols reach default and throw, so callers must check that
          // authentication is configured first.
          switch (this.AuthenticationProtocol)
          {
            case AuthenticationProtocol.Md5:
              authKey = PasswordToKey(new MD5CryptoServiceProvider(), System.Text.Encoding.Default.GetBytes(this.AuthenticationPassword), engineId);
              break;
            case AuthenticationProtocol.Sha:
              authKey = PasswordToKey(new SHA1CryptoServiceProvider(), System.Text.Encoding.Default.GetBytes(this.AuthenticationPassword), engineId);
              break;
            default:
              throw new InvalidOperationException("User.AuthenticationProtocol not set to a valid AuthenticationProtocol.");
          }
        }
        return authKey;
      }
    }

    internal byte[] GetPrivKey(byte[] engineId)
    {
      // privKey is cleared before the lock is taken, so the privacy key is derived again on every
      // call and the cache is never reused.
      privKey = null;
      lock (this)
      {
        if (MibCompiler.ByteArrayComparer.AreEqual(engineId, EngineId) == false)
        {
          authKey = null;
          privKey = null;
          EngineId = engineId.Clone() as byte[];
        }
        if (privKey == null)
        {
          // The switch is on AuthenticationProtocol because the privacy key is derived with the
          // authentication hash. Privacy therefore requires a valid auth protocol.
          switch (this.AuthenticationProtocol)
          {
            case AuthenticationProtocol.Md5:
              privKey = ComputeExtendedKey(new MD5CryptoServiceProvider(), engineId);
              break;
            case AuthenticationProtocol.Sha:
              privKey = ComputeExtendedKey(new SHA1CryptoServiceProvider(), engineId);
              break;
            default:
              throw new InvalidOperationException("User.AuthenticationProtocol not set to a valid AuthenticationProtocol.");
          }
        }
        return privKey;
      }
    }

    /// <summary>
    /// The privacy key is the localized privacy-password key, followed by that key itself run
    /// through PasswordToKey again. With MD5 this gives 16 + 16 = 32 bytes, and with SHA-1 it gives
    /// 20 + 20 = 40. The hash is always picked by the authentication protocol, never by the privacy
    /// protocol.
    /// </summary>
    internal byte[] ComputeExtendedKey(HashAlgorithm algorithm, byte[] engineId)
    {
      byte[] priv = PasswordToKey(algorithm, System.Text.Encoding.Default.GetBytes(this.PrivacyPassword), engineId);
      byte[] reset = PasswordToKey(algorithm, priv, engineId);
      byte[] key = new byte[priv.Length + reset.Length];
      priv.CopyTo(key, 0);
      reset.CopyTo(key, priv.Length);
      return key;
    }

    internal byte[] PasswordToKey(HashAlgorithm algorithm, byte[] password, byte[] engineId)
    {
      // A null or empty password yields a null key rather than an exception. Callers then cache
      // null, which counts as "not computed" and is recomputed on the next call.
      if (password == null || password.Length == 0)
      {
        return null;
      }
      algorithm.Initialize();

      const int blockSize = 64;
      byte[] block = new byte[blockSize],
        input = null;
      const int maxBytes = 1024 * 1024;
      int
        passwordIndex = 0,
        bytesProcessed = 0,
        passwordLength = password.Length;

      // Stretch the password by hashing it repeated cyclically over exactly 1 MiB, 64 bytes at a
      // time. A 3-byte password "abc" fills each block as "abcabc…", and passwordIndex carries on
      // across blocks, so block two starts at offset 64 % 3 = 1 ("bca…"). 16384 blocks are hashed
      // in all.
      while (bytesProcessed < maxBytes)
      {
        for (int blockIndex = 0; blockIndex < blockSize; blockIndex++)
        {
          block[blockIndex] = password[passwordIndex % passwordLength];
          passwordIndex++;
        }
        // Output goes back into block, which the next pass overwrites completely, so nothing leaks
        // between rounds.
        algorithm.TransformBlock(block, 0, blockSize, block, 0);
        bytesProcessed += blockSize;
      }

      // An empty final transform ends the hash so algorithm.Hash holds the digest of the full 1
      // MiB stream.
      algorithm.TransformFinalBlock(block, 0, 0);

      // Localize the digest to the engine: hash(digest + engineId + digest). With MD5 (16 bytes)
      // and a 5-byte engine id, input is 37 bytes.
      int hashSize = algorithm.HashSize / 8;
      input = new byte[2 * hashSize + engineId.Length];
      algorithm.Hash.CopyTo(input, 0);
      engineId.CopyTo(input, hashSize);
      algorithm.Hash.CopyTo(input, hashSize + engineId.Length);
      // Reset the algorithm so the localized hash starts clean and does not continue the stretch
      // state.
      algorithm.Initialize();
      return algorithm.ComputeHash(input, 0, input.Length);
    }
  }
  /// <summary>
  /// Obsolete - Provides credentials for a trap subscriber.
  /// </summary>
  [Serializable, Obsolete("Use User class instead.")]
  public class TrapUser : User
  {
    /// <summary>
    /// Constructs a new instance of the <see cref="Briderix.Snmp.TrapUser"/> type.
    /// </summary>
    public TrapUser(byte[] engineId, string name, string authenticationPassword, AuthenticationProtocol authenticationProtocol, string privacyPassword, PrivacyProtocol privacyProtocol)
      : base(engineId, name, authenticationPassword, authenticationProtocol, privacyPassword, privacyProtocol) { }
  }

  /// <summary>
  /// Represents Simple ASN.1 types that support a one byte length.
  /// </summary>
  [Serializable]
  [XmlInclude(typeof(SimpleType.Empty))]
  [XmlInclude(typeof(SimpleType.Id))]
  [XmlInclude(typeof(SimpleType.Integer))]
  [XmlInclude(typeof(SimpleType.IpAddress))]
  [XmlInclude(typeof(SimpleType.NoSuchInstance))]
  [XmlInclude(typeof(SimpleType.EndOfMibView))]
  [XmlInclude(typeof(SimpleType.Gauge))]
  [XmlInclude(typeof(SimpleType.UInteger))]
  [XmlInclude(typeof(SimpleType.Counter))]
  [XmlInclude(typeof(SimpleType.Counter64))]
  [XmlInclude(typeof(SimpleType.NoSuchObject))]
  [XmlInclude(typeof(SimpleType.Nsap))]
  [XmlInclude(typeof(SimpleType.OctetString))]
  [XmlInclude(typeof(SimpleType.Opaque))]
  [XmlInclude(typeof(SimpleType.TimeTicks))]
  public abstract class SimpleTaggedType : TaggedType
  {
    internal SimpleTaggedType(byte[] buffer, ref int index)
    {
      DecodeTagAndLength(buffer, ref index);
    }

    internal SimpleTaggedType() { }

    /// <summary>
    /// Returns a byte array that comprises the encoded SimpleType without the encoded tag and length.
    /// </summary>
    public byte[] ToArray()
    {
      // The tag byte and length come first. The short form takes 2 bytes. For longer output the
      // length's significant bytes are counted and added. For example, a 300-byte encoding gives 2
      // + 2 = 4 bytes skipped.
      byte[] encoded = this.Encode();
      int offset = 2;
      if ((encoded[1] & 0x80) != 0)
      {
        // Long form: the count of length octets is in the low bits (contents of 253 to 255 octets
        // took 4 header bytes when counted from the whole encoding's size).
        offset += encoded[1] & 0x7f;
      }
      byte[] ret = new byte[encoded.Length - offset];
      Array.Copy(encoded, offset, ret, 0, ret.Length);
      return ret;
    }
  }
}

namespace Briderix.Snmp.SimpleType
{
  /// <summary>
  /// Represents an ASN.1 Integer type - signed, thirty-two bits maximum.
  /// </summary>
  [Serializable]
  public class Integer : SimpleTaggedType
  {
    /// <summary>
    /// The instance value.
    /// </summary>
    public int Value;

    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Int"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Int;
      }
    }

    internal Integer() { }
    internal Integer(byte[] buffer, ref int index)
      : base(buffer, ref index)
    {
      this.Value = 0;
      if (base.contentLength > 0)
      {
        // The first content byte is sign-extended through sbyte so negative values decode
        // correctly. 0xFF 0x38 gives -200.
        this.Value = (sbyte)buffer[index++];
        for (int i = 1; i < base.contentLength; i++)
        {
          this.Value = (this.Value << 8) | buffer[index++];
        }
      }
    }

    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Integer"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Integer(string value)
    {
      this.Value = Convert.ToInt32(value);
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Integer"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Integer(int value)
    {
      this.Value = value;
    }

    internal override void EncodeValue(MemoryStream memStream)
    {
      int val = this.Value;
      int byteCount = 1;
      // The magnitude shifted by 7 checks whether more bytes are needed beyond the first. 127
      // needs 1 byte and 128 needs 2, since the first byte's top bit would be read as a sign. The
      // output is capped at 4 bytes.
      uint test = (uint)((val < 0 ? -val : val) >> 7);
      // Bytes are written least significant first. The stream is evidently built in reverse and
      // flipped by EncodeLengthAndTag, in the same way as Opaque.EncodeValue writes Value backwards.
      memStream.WriteByte((byte) val);
      for (; test != 0 && byteCount < 4; byteCount++, test >>= 8)
      {
        memStream.WriteByte((byte) (val >>= 8));
      }
      this.EncodeLengthAndTag(memStream, byteCount);
    }
    /// <summary>
    /// Overrides the base <see cref="M:System.Object.ToString()"/> method, converts stored
    /// instance Value (or values) to a string representation.
    /// </summary>
    /// <returns>String representation of stored Value(s).</returns>
    public override string ToString()
    {
      return this.Value.ToString();
    }
    /// <summary>
    /// <para>
    /// Converts type to a formatted string.
    /// </para>
    /// <para>
    /// The displayHint parameter is comprised of three parts: format specifier,
    /// repeat indicator and format code and separator.  The format specifier syntax is optional
    /// and consists of the following characters:  * , decimal positions (0 - 255) and /.
    /// String type includes the additional check for &lt; (strip trailing 0's) and ; (strip
    /// trailing spaces).  The repeat indicator syntax is optional and consists only of the '*'
    /// character, which is used to indicate that "Format" should be used repeatedly until
    /// all the octets Value has been used.  The format code and separator syntax is required and
    /// consists of a character indicating the octet display format; 'x' for hexadecimal, 'd' for
    /// decimal, 'o' for octal, 'a' for ascii, 't' for text and optionally the separator character
    /// (use nothing to omit the separator character).
    /// </para>
    /// <para>
    /// The format of Integer types is straight forward - the only valid characters are rarely used:
    /// 'x' for hexadecimal, 'o' for octal and 'b' for binary. As these characters are unusual in
    /// real world use and octets are readily translated manually, it is recommended that this option
    /// be used only by those very familiar with with these formats.
    /// </para>
    /// </summary>
    /// <param name="displayHint">The display format to use when generating the formatted
    /// string from the type.</param>
    /// <returns>A formatted string.</returns>
    public string ToString(string displayHint)
    {
      if (displayHint != null)
      {
        switch (displayHint)
        {
          case "x":
            return this.Value.ToString("x");
          case "o":
            return Convert.ToString(this.Value, 8);
          case "b":
            return Convert.ToString(this.Value, 2);
        }
      }
      // A null displayHint skips the switch and throws here. "d-2" inserts a decimal point two
      // digits from the right, so 12345 becomes "123.45". If there are fewer digits than
      // requested, the plain value is returned.
      if (displayHint.StartsWith("d-") && displayHint.Length > 2)
      {
        int tempInt = Convert.ToInt32(displayHint.Substring(2));
        string tempString = this.Value.ToString();
        if (tempInt <= tempString.Length)
        {
          return tempString.Insert(tempString.Length - tempInt, ".");
        }
      }
      return this.Value.ToString();
    }

    internal override TaggedType CopyTagged()
    {
      return new Integer(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 Opaque type - arbitrary length, arbitrary content encoded using
  /// the ASN.1 OctetString encoding rules.
  /// </summary>
  [Serializable]
  public class Opaque : SimpleTaggedType
  {
    /// <summary>
    /// The instance value.
    /// </summary>
    public byte[] Value;
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Opaque"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Opaque;
      }
    }

    internal Opaque() { }
    internal Opaque(byte[] buffer, ref int index)
      : base(buffer, ref index)
    {
      this.Value = new byte[base.contentLength];
      Array.Copy(buffer, index, this.Value, 0, base.contentLength);
      index += base.contentLength;
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Opaque"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Opaque(byte[] value)
    {
      if (value == null)
      {
        throw new ArgumentNullException();
      }
      this.Value = value;
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Opaque"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Opaque(string value)
    {
      this.Value = Encoding.Default.GetBytes(value);
    }
    /// <summary>
    /// Overrides the base <see cref="M:System.Object.ToString()"/> method, converts stored
    /// instance Value (or values) to a string representation.
    /// </summary>
    /// <returns>String representation of stored Value(s).</returns>
    public override string ToString()
    {
      return Encoding.Default.GetString(Value);
    }

    private static char[] myHexChars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
    /// <summary>
    /// Converts the instance Value to a hex string using <paramref name="delimiter"/> as a
    /// separator between octets.
    /// </summary>
    /// <param name="delimiter">The delimiter to use when creating the hex string.</param>
    public string ToHexString(string delimiter)
    {
      // Capacity is two characters per octet plus the delimiters between them. An empty Value
      // gives no delimiter term.
      StringBuilder builder = new StringBuilder(this.Value.Length * 2 + delimiter.Length * Math.Max(this.Value.Length - 1, 0));
      for (int i = 0; i < this.Value.Length; i++)
      {
        builder.Append(myHexChars[this.Value[i] >> 4]);
        builder.Append(myHexChars[this.Value[i] & 15]);
        if (i != this.Value.Length - 1)
        {
          builder.Append(delimiter);
        }
      }
      return builder.ToString();
    }

    internal override void EncodeValue(MemoryStream memStream)
    {
      // Written last byte first, matching the reverse build order used for every type before EncodeLengthAndTag
      // adds the length.
      for (int byteIndex = this.Value.Length - 1; byteIndex >= 0; byteIndex--)
      {
        memStream.WriteByte(this.Value[byteIndex]);
      }
      this.EncodeLengthAndTag(memStream, this.Value.Length);
    }

    internal override TaggedType CopyTagged()
    {
      return new Opaque(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 Octet String type - arbitrary length, arbitrary content.
  /// </summary>
  [Serializable]
  public class OctetString : Opaque
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.OctetString"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.OctetString;
      }
    }

    private OctetString() { }
    internal OctetString(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.OctetString"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public OctetString(byte[] value) : base(value) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.OctetString"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public OctetString(string value) : base(value) { }

    /// <summary>
    /// The number of octets in Value.
    /// </summary>
    public int ValueLength
    {
      get { return this.Value == null ? 0 : this.Value.Length; }
    }

    internal override TaggedType CopyTagged()
    {
      return new OctetString(this.Value);
    }
    /// <summary>
    /// <para>
    /// Converts type to a formatted string.
    /// </para>
    /// <para>
    /// The displayHint parameter is comprised of three parts: format specifier,
    /// repeat indicator and format code and separator.  The format specifier syntax is optional
    /// and consists of the following characters:  * , decimal positions (0 - 255) and /.
    /// String type includes the additional check for &lt; (strip trailing 0's) and ; (strip
    /// trailing spaces).  The repeat indicator syntax is optional and consists only of the '*'
    /// character, which is used to indicate that "Format" should be used repeatedly until
    /// all the octets Value has been used.  The format code and separator syntax is required and
    /// consists of a character indicating the octet display format; 'x' for hexadecimal, 'd' for
    /// decimal, 'o' for octal, 'a' for ascii, 't' for text and optionally the separator character
    /// (use nothing to omit the separator character).
    /// </para>
    /// <para>
    /// When the format code is 'x', 'o', or 'd', the Opaque will be evaluated as an
    /// unsigned integer of size 'n', where 'n' is indicated by the format code character
    /// (valid values are 1, 2 or 4 octets).
    /// </para>
    /// </summary>
    /// <param name="displayHint">The display format to use when generating the formatted
    /// string from the type.</param>
    /// <returns>A formatted string.</returns>
    public string ToString(string displayHint)
    {
      int octetIndex = 0, displayHintIndex = 0;
      string
        separator = "",
        formatSeparator = "",
        ret = "";
      bool repeat = false;
      int count = 1;
      try
      {
        // Walk the hint and the octets together. An empty Value returns "". If the hint runs out
        // before the octets do, the last hint segment is repeated. Any exception, such as a
        // malformed hint, falls back to the plain string form.
        while (octetIndex < this.Value.Length)
        {
          int startDisplayHint = displayHintIndex;
          if (!repeat || count == 0)
          {
            count = 1;
          }
          // A leading '*' takes a repeat count from the next octet, but only on the first pass
          // through the segment; later passes keep that count, or 1 where it was zero.
          if (displayHint[displayHintIndex] == '*')
          {
            if (!repeat)
            {
              count = Convert.ToInt32(this.Value[octetIndex]);
              octetIndex++;
            }
            displayHintIndex++;
          }
          string num = "";
          while (this.IsDigit(displayHint[displayHintIndex]) == true)
          {
            num += displayHint[displayHintIndex];
            displayHintIndex++;
          }
          int size = Convert.ToInt32(num);
          size = Math.Min(size, this.Value.Length);
          char format = displayHint[displayHintIndex];
          displayHintIndex++;
          separator = "";
          if ((displayHint.Length > displayHintIndex) && (this.IsDigit(displayHint[displayHintIndex]) == false) && (displayHint[displayHintIndex] != '*'))
          {
            separator = displayHint[displayHintIndex].ToString();
            displayHintIndex++;
          }
          formatSeparator = "";
          if ((displayHint.Length > displayHintIndex) && (this.IsDigit(displayHint[displayHintIndex]) == false) && (displayHint[displayHintIndex] != '*'))
          {
            formatSeparator = displayHint[displayHintIndex].ToString();
            displayHintIndex++;
          }
          for (int counter = 0; counter < count; counter++)
          {
            // An incomplete final group consumes the rest of the input and stops, so trailing
            // bytes shorter than size are dropped.
            if ((octetIndex + size) > (int)this.Value.Length)
            {
              octetIndex = (int)this.Value.Length;
              break;
            }
            else
            {
              byte[] text = new byte[size];
              Array.Copy(this.Value, octetIndex, text, 0, size);
              octetIndex += size;
              ret += this.FormatOctets(text, format);
              ret += separator;
            }
          }
          if (formatSeparator != "")
          {
            // The last separator written is replaced with the terminator character. This assumes
            // the separator is exactly one character.
            ret = ret.Substring(0, ret.Length - 1) + formatSeparator;
          }
          if (displayHintIndex == displayHint.Length)
          {
            displayHintIndex = startDisplayHint;
            repeat = true;
          }
        }
        // Only one trailing terminator or separator is trimmed off the final string.
        if ((formatSeparator.Length > 0) && (ret.EndsWith(formatSeparator)))
        {
          ret = ret.Substring(0, ret.Length - 1);
        }
        if ((separator.Length > 0) && (ret.EndsWith(separator)))
        {
          ret = ret.Substring(0, ret.Length - 1);
        }
      }
      catch
      {
        ret = this.ToString();
      }
      return ret;
    }

    private bool IsDigit(char c)
    {
      // Accepts only '0'..'9' (codes 48..57).
      return !(c <= 47 || c >= 58);
    }

    private string FormatOctets(byte[] buffer, char format)
    {
      if (format == 'x' || format == 'X')
      { // hex
        return this.FormatHex(buffer);
      }
      else if (format == 'd' || format == 'D')
      { // decimal
        return this.FormatDecimal(buffer);
      }
      else if (format == 'o' || format == 'O')
      { // octal
        return this.FormatOctal(buffer);
      }
      else
      { // ascii
        return System.Text.Encoding.Default.GetString(buffer);
      }
    }

    private string FormatHex(byte[] buffer)
    {
      StringBuilder builder = new StringBuilder(buffer.Length * 2);
      foreach (Byte b in buffer)
      {
        builder.AppendFormat("{0:x2}", b);
      }
      return builder.ToString();
    }

    private string FormatDecimal(byte[] buffer)
    {
      return this.ToUnsignedNumber(buffer).ToString();
    }

    private string FormatOctal(byte[] buffer)
    {
      return Convert.ToString(this.ToUnsignedNumber(buffer), 8);
    }

    /// <summary>
    /// Big-endian. {0x01,0x00} gives 256. Up to 8 bytes fit in a long.
    /// </summary>
    private long ToUnsignedNumber(byte[] buffer)
    {
      long num = 0L;
      int packCount = 0;
      for (int counter = buffer.Length - 1; counter >= 0; counter--)
      {
        num += (Int64)buffer[counter] << (packCount * 8);
        packCount++;
      }
      return num;
    }
  }
  /// <summary>
  /// Represents an ASN.1 Null type.
  /// </summary>
  [Serializable]
  public class Empty : SimpleTaggedType
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Null"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Null;
      }
    }

    internal Empty(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Empty"/> type.
    /// </summary>
    public Empty() { }

    internal override TaggedType CopyTagged()
    {
      return new Empty();
    }
    /// <summary>
    /// Overrides the base <see cref="M:System.Object.ToString()"/> method, converts stored
    /// instance Value (or values) to a string representation.
    /// </summary>
    /// <returns>String representation of stored Value(s).</returns>
    public override string ToString()
    {
      return string.Empty;
    }
  }
  /// <summary>
  /// Represents an ASN.1 ObjectIdentifier type - an arbitrary length sequence of 32 bit unsigned integers.
  /// </summary>
  [Serializable]
  public class Id : Opaque
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Id"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Id;
      }
    }
    internal Id() { }
    internal Id(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Id"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="id">The Value to use.</param>
    public Id(string id) : base(Id.EncodeId(id)) { }
    /// <summary>
    /// Decodes the Id, and returns the decoded Id as a string.
    /// </summary>
    /// <returns>Decoded Id string</returns>
    public override string ToString()
    {
      return Id.DecodeId(this.Value);
    }
    /// <summary>
    /// Converts the internal Value array to a dotted decimal string.
    /// </summary>
    private static string DecodeId(byte[] buffer)
    {
      int index = 0;
      UInt32 val = Id.ReadSubId(buffer, ref index);
      // The first sub-identifier packs the first two arcs as X*40+Y. Any value of 80 or more has
      // first arc 2, so 100 becomes "2.20".
      UInt32 first = Math.Min(2, val / 40);
      string str = first + "." + (val - (first * 40));
      while (index < buffer.Length)
      {
        str += "." + Id.ReadSubId(buffer, ref index);
      }
      return str;
    }
    /// <summary>
    /// Returns the byte encoded array for the Id string.
    /// </summary>
    private static byte[] EncodeId(string value)
    {
      try
      {
        // Empty parts are dropped, so leading or trailing dots are ignored here. The round-trip
        // check below then rejects those inputs because they don't match the decoded form.
        string[] ary = value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        if (ary.Length > 128)
        {
          throw new ArgumentException("OID component count of " + ary.Length + " exceeds maximum value of 128.");
        }
        if (ary.Length < 2)
        {
          throw new ArgumentException("OID component count of " + ary.Length + " is below minimum value of 2. '0.0' is the minimum value that may be encoded.");
        }
        switch (ary[0])
        {
          case "0":
          case "1":
            if (Convert.ToUInt32(ary[1]) > 39)
            {
              throw new ArgumentException("Second OID component (" + ary[1] + ") must be 39 or less for a value of 0 or 1 for the first OID component.");
            }
            break;
          case "2":
            break; //no constraint on the second digit
          default:
            throw new ArgumentException("First OID component (" + ary[0] + ") must be a 0, 1, or 2.");
        }

        // The first two arcs share one sub-identifier, so n arcs encode to n-1 values. "1.3.6"
        // becomes {43, 6}.
        UInt32[] uints = new UInt32[ary.Length - 1]; //first two properties shared as single UInt32

        uints[0] = Convert.ToUInt32(ary[0]) * 40 + Convert.ToUInt32(ary[1]);
        for (int prop = 2; prop < ary.Length; prop++)
        {
          uints[prop - 1] = Convert.ToUInt32(ary[prop]);
        }


        // Base-128 byte count. 43 needs one byte, and 200 needs two (0x81 0x48).
        int estimateByteCnt = 0;
        foreach (UInt32 prop in uints)
        {
          UInt32 nextProp = prop;
          estimateByteCnt++; //at least one
          while ((nextProp >>= 7) != 0) estimateByteCnt++; //extra bytes
        }

        byte[] retval = new byte[estimateByteCnt];

        // The array is filled from the end, so each value's lowest 7 bits land last with the high
        // bit clear. Every earlier byte has the continuation bit set.
        for (int prop = uints.Length - 1; prop >= 0; prop--)
        {
          retval[--estimateByteCnt] = (byte)(uints[prop] & 0x7f); //last byte encoded does not have hi bit
          while ((uints[prop] >>= 7) != 0)
          {
            retval[--estimateByteCnt] = (byte)((uints[prop] & 0x7f) | 0x80); //n-1 bytes require hi bit set
          }
        }

        // Decoding must give back exactly the input text. This rejects forms such as "1.3.06" or a
        // trailing ".".
        string test = Id.DecodeId(retval);
        if (test != value)
        {
          throw new ArgumentException("Id string does not encode/decode properly.");
        }

        return retval;
      }
      catch (Exception ex)
      {
        throw new ArgumentException("Id string <" + value + "> cannot be encoded.", ex);
      }
    }
    /// <summary>
    /// Used to decode a byte encoded Id or subId.  Advances <paramref name="index"/> beyond the Id or Subid.
    /// </summary>
    private static UInt32 ReadSubId(byte[] buffer, ref int index)
    {
      try
      {
        UInt32 id;
        // Continuation bytes are accumulated 7 bits at a time. A buffer that ends during a
        // continuation returns the partial value shifted left.
        for (id = 0; index < buffer.Length && ((buffer[index] & 0x80) != 0); ) // hi bit set on all but last spot
        {
          id |= (byte)(buffer[index++] & 0x7f);
          id <<= 7; //ready for next byte
        }

        if (index < buffer.Length) //only add lower 7 bits 
        {
          id |= (byte)(buffer[index++] & 0x7f);
        }

        return id;
      }
      catch (Exception ex)
      {
        throw new DecodingException(ErrorCode.InvalidIdEncoding, "Unable to decode Id.", ex, buffer, index, (IPEndPoint)null, 0);
      }
    }

    internal override TaggedType CopyTagged()
    {
      // Copied by decoding and encoding again, which throws if Value does not pass the round-trip
      // check.
      return new Id(this.ToString());
    }
  }
  /// <summary>
  /// Represents an ASN.1 Integer derivative - always unsigned and defaults to use a minimum representation
  /// of one octet.
  /// </summary>
  [Serializable]
  public abstract class UIntegerBase : SimpleTaggedType
  {
    /// <summary>
    /// The instance value.
    /// </summary>
    public Int64 Value { get; set; }

    internal UIntegerBase() { }
    internal UIntegerBase(byte[] buffer, ref int index)
      : base(buffer, ref index)
    {
      this.Value = 0;
      if (base.contentLength > 0)
      {
        for (int i = 0; i < base.contentLength; i++)
        {
          // No sign extension here, so each byte is treated as unsigned. A 5-byte encoding with a
          // leading 0x00 still fits in Int64.
          this.Value = (this.Value << 8) | buffer[index++];
        }
      }
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.UIntegerBase"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public UIntegerBase(Int64 value)
    {
      // Values outside 0..4294967295 throw OverflowException, so the instance never holds a value
      // outside the 32-bit unsigned range.
      this.Value = Convert.ToUInt32(value);
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.UIntegerBase"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public UIntegerBase(string value)
    {
      this.Value = Convert.ToUInt32(value);
    }

    internal override void EncodeValue(MemoryStream memStream)
    {
      // Convert.ToUInt32 throws if Value has been set outside the 32-bit unsigned range through
      // the public setter.
      uint test = Convert.ToUInt32(this.Value >> 7);
      uint val = Convert.ToUInt32(this.Value);
      int byteCount = 1;
      memStream.WriteByte((byte) val);
      val >>= 8;
      // Up to 5 bytes are written: a value whose highest byte has its top bit set gets a leading
      // 0x00 pad, so it does not read as negative.
      for (; test != 0 && byteCount < 5; byteCount++, test >>= 8)
      {
        memStream.WriteByte((byte) val);
        val >>= 8;
      }
      this.EncodeLengthAndTag(memStream, byteCount);
    }
    /// <summary>
    /// Overrides the base <see cref="M:System.Object.ToString()"/> method, converts stored
    /// instance Value (or values) to a string representation.
    /// </summary>
    /// <returns>String representation of stored Value(s).</returns>
    public override string ToString()
    {
      return this.Value.ToString();
    }
  }
  /// <summary>
  /// Represents an ASN.1 Counter type - unsigned, thirty-two bits maximum.
  /// </summary>
  [Serializable]
  public class Counter : UIntegerBase
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Counter"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Counter;
      }
    }

    private Counter() { }
    internal Counter(byte[] buffer, ref int index)
    : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Counter"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="count">The Value to use.</param>
    public Counter(long count) : base(count) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Counter"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="count">The Value to use.</param>
    public Counter(string count) : base(count) { }

    internal override TaggedType CopyTagged()
    {
      return new Counter(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 Integer derivative - always unsigned and defaults to use a minimum representation
  /// of one octet.
  /// </summary>
  [Serializable]
  public abstract class UIntegerBaseDisplayHint : UIntegerBase
  {
    internal UIntegerBaseDisplayHint() { }
    internal UIntegerBaseDisplayHint(byte[] buffer, ref int index)
    : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.UIntegerBaseDisplayHint"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public UIntegerBaseDisplayHint(Int64 value) : base(value) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.UIntegerBaseDisplayHint"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public UIntegerBaseDisplayHint(string value) : base(value) { }
    /// <summary>
    /// <para>
    /// Converts type to a formatted string.
    /// </para>
    /// <para>
    /// The displayHint parameter is comprised of three parts: format specifier,
    /// repeat indicator and format code and separator.  The format specifier syntax is optional
    /// and consists of the following characters:  * , decimal positions (0 - 255) and /.
    /// String type includes the additional check for &lt; (strip trailing 0's) and ; (strip
    /// trailing spaces).  The repeat indicator syntax is optional and consists only of the '*'
    /// character, which is used to indicate that "Format" should be used repeatedly until
    /// all the octets Value has been used.  The format code and separator syntax is required and
    /// consists of a character indicating the octet display format; 'x' for hexadecimal, 'd' for
    /// decimal, 'o' for octal, 'a' for ascii, 't' for text and optionally the separator character
    /// (use nothing to omit the separator character).
    /// </para>
    /// <para>
    /// The format of Gauge type is straight forward - the only valid characters are rarely used:
    /// 'x' for hexadecimal, 'o' for octal and 'b' for binary. As these characters are unusual in
    /// real world use and octets are readily translated manually, it is recommended that this option
    /// be used only by those very familiar with with these formats.
    /// </para>
    /// </summary>
    /// <param name="displayHint">The display format to use when generating the formatted
    /// string from the type.</param>
    /// <returns>A formatted string.</returns>
    public string ToString(string displayHint)
    {
      if (displayHint != null)
      {
        switch (displayHint)
        {
          case "x":
            Int64 number = this.Value;
            return number.ToString("x");
          case "o":
            return Convert.ToString(this.Value, 8);
          case "b":
            return Convert.ToString(this.Value, 2);
        }
      }
      // Same null and "d-n" behaviour as Integer.ToString(string). 4200 with "d-2" becomes
      // "42.00".
      if (displayHint.StartsWith("d-") && displayHint.Length > 2)
      {
        int tempInt = Convert.ToInt32(displayHint.Substring(2));
        Int64 number = this.Value;
        string tempString = number.ToString();
        if (tempInt <= tempString.Length)
        {
          return tempString.Insert(tempString.Length - tempInt, ".");
        }
      }
      return this.Value.ToString();
    }
  }
  /// <summary>
  /// Represents an ASN.1 type similar to the Integer type - always unsigned and defaults
  /// to use a minimum representation of two octet.
  /// </summary>
  [Serializable]
  public class Gauge : UIntegerBaseDisplayHint
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.GaugeOrUnsigned32"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.GaugeOrUnsigned32;
      }
    }

    private Gauge() { }
    internal Gauge(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Gauge"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Gauge(Int64 value) : base(value) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Gauge"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Gauge(string value) : base(value) { }

    internal override TaggedType CopyTagged()
    {
      return new Gauge(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 type similar to the Integer type - always unsigned and defaults
  /// to use a minimum representation of two octet.
  /// </summary>
  [Serializable]
  public class TimeTicks : UIntegerBaseDisplayHint
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.TimeTicks"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.TimeTicks;
      }
    }

    internal TimeTicks() { }
    internal TimeTicks(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.TimeTicks"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="ticks">The Value to use.</param>
    public TimeTicks(long ticks) : base(ticks) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.TimeTicks"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="ticks">The Value to use.</param>
    public TimeTicks(string ticks) : base(ticks) { }

    internal override TaggedType CopyTagged()
    {
      return new TimeTicks(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 Nsap type - an OctetString of fixed length.
  /// </summary>
  [Serializable]
  public class Nsap : Opaque
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.NsapAddress"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.NsapAddress;
      }
    }

    private Nsap() { }
    internal Nsap(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Nsap"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="nsap">The Value to use.</param>
    public Nsap(byte[] nsap) : base(nsap) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Nsap"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public Nsap(string value) : base(Encoding.Default.GetBytes(value)) { }

    internal override TaggedType CopyTagged()
    {
      return new Nsap(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 Counter64 type - unsigned, sixty-four bits.
  /// </summary>
  [Serializable]
  public class Counter64 : SimpleTaggedType
  {
    /// <summary>
    /// The instance value.
    /// </summary>
    public UInt64 Value;

    private Counter64() { }
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Counter64"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Counter64;
      }
    }

    internal Counter64(byte[] buffer, ref int index)
      : base(buffer, ref index)
    {
      this.Value = 0;
      if (base.contentLength > 0)
      {
        for (int i = 0; i < base.contentLength; i++)
        {
          // Decoding is big-endian and unsigned. More than 8 content bytes shift the high bytes
          // out and lose them.
          this.Value = (this.Value << 8) | buffer[index++];
        }
      }
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Counter64"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="count">The Value to use.</param>
    public Counter64(UInt64 count)
    {
      this.Value = count;
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.Counter64"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="count">The Value to use.</param>
    public Counter64(string count)
    {
      this.Value = Convert.ToUInt64(count);
    }

    internal override void EncodeValue(MemoryStream memStream)
    {
      ulong test = (this.Value >> 7);
      ulong val = this.Value;
      int byteCount = 1;
      memStream.WriteByte((byte) val);
      val >>= 8;
      // The cap is 8 bytes, and a value that needs the top bit of its highest byte gets no leading
      // 0x00.
      for (; test != 0 && byteCount < 8; byteCount++)
      {
        memStream.WriteByte((byte) val);
        val >>= 8;
      }
      this.EncodeLengthAndTag(memStream, byteCount);
    }
    /// <summary>
    /// Overrides the base <see cref="M:System.Object.ToString()"/> method, converts stored
    /// instance Value (or values) to a string representation.
    /// </summary>
    /// <returns>String representation of stored Value(s).</returns>
    public override string ToString()
    {
      return this.Value.ToString();
    }

    internal override TaggedType CopyTagged()
    {
      return new Counter64(this.Value);
    }
  }
  /// <summary>
  /// Represents an ASN.1 type similar to the Integer type - always unsigned and defaults
  /// to use a minimum representation of two octet.
  /// </summary>
  [Serializable]
  public class UInteger : UIntegerBaseDisplayHint
  {
    private UInteger() { }
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.UInteger32"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.UInteger32;
      }
    }

    internal UInteger(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.UInteger"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public UInteger(Int64 value) : base(value) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.UInteger"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="value">The Value to use.</param>
    public UInteger(string value) : base(value) { }

    internal override TaggedType CopyTagged()
    {
      return new UInteger(this.Value);
    }
  }
  /// <summary>
  /// Represents a SNMPv2 Exception of type NoSuchObject.
  /// </summary>
  [Serializable]
  public class NoSuchObject : SimpleTaggedType
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.ContextSpecific"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.ContextSpecific;
      }
    }

    internal NoSuchObject(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.NoSuchObject"/> type.
    /// </summary>
    public NoSuchObject() { }

    internal override TaggedType CopyTagged()
    {
      return new NoSuchObject();
    }
  }
  /// <summary>
  /// Represents a SNMPv2 Exception of type NoSuchInstance.
  /// </summary>
  [Serializable]
  public class NoSuchInstance : SimpleTaggedType
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.NoSuchInstance"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.NoSuchInstance;
      }
    }

    internal NoSuchInstance(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.NoSuchInstance"/> type.
    /// </summary>
    public NoSuchInstance() { }

    internal override TaggedType CopyTagged()
    {
      return new NoSuchInstance();
    }
  }
  /// <summary>
  /// Represents a SNMPv2 Exception of type EndOfMibView.
  /// </summary>
  [Serializable]
  public class EndOfMibView : SimpleTaggedType
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.EndOfMibView"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.EndOfMibView;
      }
    }

    internal EndOfMibView(byte[] buffer, ref int index)
      : base(buffer, ref index) { }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.EndOfMibView"/> type.
    /// </summary>
    public EndOfMibView() { }

    internal override TaggedType CopyTagged()
    {
      return new EndOfMibView();
    }
  }
  /// <summary>
  /// Represents an ASN.1 ipAddress type - four-octet, IP-centric Opaque type.
  /// </summary>
  [Serializable]
  public class IpAddress : Opaque
  {
    /// <summary>
    /// Returns the native <see cref="Briderix.Snmp.TagByte.Application"/> tag byte for the type.
    /// </summary>
    internal override TagByte TagByte
    {
      get
      {
        return TagByte.Application;
      }
    }

    private IpAddress() { }
    internal IpAddress(byte[] buffer, ref int index)
      : base(buffer, ref index)
    {
      // The wrong length is recorded in decodingError, not thrown, so decoding can go on. ToString throws
      // later.
      if (Value.Length != 4)
      {
        decodingError = new DecodingException(ErrorCode.InvalidLength, buffer, index, (IPEndPoint)null);
      }
    }
    /// <summary>
    /// Constructor, constructs a new instance of the <see cref="Briderix.Snmp.SimpleType.IpAddress"/> type,
    /// using the provided Value.
    /// </summary>
    /// <param name="address">The Value to use.</param>
    public IpAddress(string address) : base(IpAddress.ParseAddress(address)) { }
    /// <summary>
    /// Parses the address and returns a byte array containing the encoded Value.
    /// </summary>
    /// <param name="value">The Value to parse.</param>
    /// <returns>A byte array containing the encoded Value.</returns>
    private static byte[] ParseAddress(string value)
    {
      byte[] num = new byte[4];
      // Only the first four parts are used. Extra parts are ignored, and fewer than four throw and
      // are wrapped as ArgumentException.
      string[] strArr = value.Split(new char[] { '.' });
      try
      {
        for (int counter = 0; counter < 4; counter++)
        {
          num[counter] = Convert.ToByte(strArr[counter]);
        }
      }
      catch (Exception exception)
      {
        throw new ArgumentException("address: IP Address format must be of type xxx.xxx.xxx.xxx.", exception);
      }
      return num;
    }
    /// <summary>
    /// Parses the Value and constructs an IP address string.
    /// </summary>
    /// <returns>String containing the decoded IP address.</returns>
    public override string ToString()
    {
      if (Value.Length != 4)
      {
        throw new DecodingException(ErrorCode.InvalidLength, Value, 0, (IPEndPoint)null);
      }
      return Value[0] + "." + Value[1] + "." + Value[2] + "." + Value[3];
    }

    internal override TaggedType CopyTagged()
    {
      // Copied through the dotted string, so a copy of a decoded value with the wrong length
      // throws.
      return new IpAddress(this.ToString());
    }
  }
}
namespace Briderix.Snmp
{
  /// <summary>
  /// EventArgs which may provide a MessageBase after a scheduled instance operation.
  /// </summary>
  public class MessageEventArgs : UserStateEventArgs
  {
    /// <summary>
    /// Potential response to request
    /// </summary>
    public readonly MessageBase[] Messages;
    /// <summary>
    /// Messages is stored as given, and callers get the same array instance.
    /// </summary>
    internal MessageEventArgs(MessageBase[] messages, string opId, object state) : base(opId, state) { this.Messages = messages; }
  }
  /// <summary>
  /// EventArgs which provide a MessageBase for logging.
  /// </summary>
  public class LogEventArgs : EventArgs
  {
    /// <summary>
    /// The message to be logged.
    /// </summary>
    public readonly MessageBase Message;
    internal LogEventArgs(MessageBase message) : base() { this.Message = message; }
  }
}
