/*
 * SNMPv3 credential that adds authentication and encryption methods, their passwords and a context
 * to CredentialBase. Passwords are kept and serialized only in encrypted form. The Plain
 * properties encrypt on set and decrypt on get with one shared key, and are left out of XML
 * serialization. Equality and hash code use the encrypted strings together with the base fields.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.SNMP
{
	[DataContract]
	public class SnmpV3Credential : CredentialBase
	{
		#region fields

		/// <summary>
		/// Key string read once for the type from StringLookup; every Encrypt and Decrypt call in
		/// this class uses it.
		/// </summary>
		private static readonly string encryptor = StringLookup.anh( 32661 );

		#endregion

		#region props

		[DataMember]
		public AuthenticationMethod AuthenticationMethod { get; set; }

		[DataMember]
		public string AuthenticationPasswordEncrypted { get; set; }

		[XmlIgnore]
		public string AuthenticationPasswordPlain
		{
			get
			{
				// A credential with no stored password reports null instead of decrypting.
				if ( AuthenticationPasswordEncrypted == null ) {
					return null;
				}
				return AuthenticationPasswordEncrypted.Decrypt( encryptor );
			}
			set { AuthenticationPasswordEncrypted = value.Encrypt( encryptor ); }
		}

		[DataMember]
		public string Context { get; set; }

		[DataMember]
		public EncryptionsMethod EncryptionMethod { get; set; }

		[DataMember]
		public string EncryptionPasswordEncrypted { get; set; }

		[XmlIgnore]
		public string EncryptionPasswordPlain
		{
			get
			{
				if ( EncryptionPasswordEncrypted == null ) {
					return null;
				}
				return EncryptionPasswordEncrypted.Decrypt( encryptor );
			}
			set { EncryptionPasswordEncrypted = value.Encrypt( encryptor ); }
		}

		#endregion

		#region methods

		/// <summary>
		/// Compares the stored encrypted strings and never decrypts them.
		/// </summary>
		protected bool Equals( SnmpV3Credential pOther )
		{
			return base.Equals( pOther ) && AuthenticationMethod == pOther.AuthenticationMethod &&
			       string.Equals( AuthenticationPasswordEncrypted, pOther.AuthenticationPasswordEncrypted ) &&
			       string.Equals( Context, pOther.Context ) && EncryptionMethod == pOther.EncryptionMethod &&
			       string.Equals( EncryptionPasswordEncrypted, pOther.EncryptionPasswordEncrypted );
		}

		public override bool Equals( object pObject )
		{
			if ( ReferenceEquals( null, pObject ) ) {
				return false;
			}
			if ( ReferenceEquals( this, pObject ) ) {
				return true;
			}
			// Requiring the exact same type stops a subclass instance from equaling a plain
			// SnmpV3Credential, which keeps Equals symmetric.
			if ( pObject.GetType() != GetType() ) {
				return false;
			}
			return Equals( (SnmpV3Credential)pObject );
		}

		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// Folds each field in with multiply-by-397 and XOR, so a base hash of 1 and a method
			// value of 2 give 397 ^ 2 = 399; overflow wraps in the default unchecked context and
			// null strings add 0.
			hashCode = ( hashCode*397 ) ^ (int)AuthenticationMethod;
			hashCode = ( hashCode*397 ) ^ ( AuthenticationPasswordEncrypted != null ? AuthenticationPasswordEncrypted.GetHashCode() : 0 );
			hashCode = ( hashCode*397 ) ^ ( Context != null ? Context.GetHashCode() : 0 );
			hashCode = ( hashCode*397 ) ^ (int)EncryptionMethod;
			hashCode = ( hashCode*397 ) ^ ( EncryptionPasswordEncrypted != null ? EncryptionPasswordEncrypted.GetHashCode() : 0 );
			return hashCode;
		}

		#endregion
	}
}
