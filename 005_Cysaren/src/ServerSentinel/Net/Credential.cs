using System;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Net
{
	/// <summary>
	/// A <see cref="NetworkCredential"/> with serialization capabilities and password encryption.
	/// </summary>
	/// <wiki>Credential</wiki>
	/// <seealso cref="CredentialBase"/>
	[Serializable]
	[DataContract] // NOTE: Must be present on class deriving from serializable classes.
	public class Credential : CredentialBase
	{
		private string mPasswordEncrypted;
		/// <summary>
		/// The same static key is used for every instance, so changing it makes previously stored
		/// PasswordEncrypted values undecryptable.
		/// </summary>
		private static readonly string cEncryptionKey = pg.ihs(28288);
		#region Properties

		/// <summary>
		/// Returns or sets the decrypted form of <see cref="PasswordEncrypted"/>.
		/// </summary>
		[XmlIgnore] /* Important when also serializing with BinaryFormatter */
		public virtual string PasswordPlain
		{
			// A null encrypted value reads back as null without calling Decrypt.
			get
			{
				var encryptedPassword = PasswordEncrypted;
				if (encryptedPassword == null)
					return null;
				return encryptedPassword.Decrypt(cEncryptionKey);
			}
			set { PasswordEncrypted = value.Encrypt(cEncryptionKey); }
		}

		/// <summary>
		/// Returns or sets the encrypted form of <see cref="CredentialBase.Password"/>. XML (de)serialized. This is where <see cref="PasswordPlain"/> is stored, encrypted.
		/// </summary>
		[DataMember()]
		public virtual string PasswordEncrypted 
		{
			get { return mPasswordEncrypted; }
			set { mPasswordEncrypted = value; }
		}
		#endregion

		#region GetHashCode/ Equals

		protected bool Equals(Credential pOther)
		{
			// Only the encrypted form is compared, so two credentials holding the same plain
			// password compare equal only if they also hold the same ciphertext.
			return base.Equals(pOther) && string.Equals(PasswordEncrypted, pOther.PasswordEncrypted);
		}

		public override bool Equals(object pObject)
		{
			if (pObject == null) return false;
			if (this == pObject) return true;
			// An exact type match is required, so a subclass instance never equals a base
			// Credential even with equal data.
			if (pObject.GetType() != GetType()) return false;
			return Equals((Credential) pObject);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying by the prime 397 before the XOR keeps base and password hashes from
				// cancelling out; unchecked lets the product wrap instead of throwing.
				return (base.GetHashCode()*397) ^ (PasswordEncrypted != null ? PasswordEncrypted.GetHashCode() : 0);
			}
		}

		#endregion

		/// <summary>
		/// Returns a .NET <see cref="NetworkCredential"/> version of this credential instance.
		/// </summary>
		public virtual NetworkCredential ToNetworkCredential()
		{
			string domain;
			string username = Username;

			// Examine if the Username part denotes both domain\username
			string[] split = Username.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			
			// Only exactly one backslash-separated pair counts as domain and user; for
			// "CORP\\alice" the domain is CORP and the user alice, while "alice" or "a\\b\\c" keep
			// the whole name and an empty domain.
			if (split.Length == 2)
			{
				domain = split[0];
				username = split[1];
			}
			else
			{
				domain = string.Empty;
			}
			
			return new NetworkCredential(username, PasswordPlain, domain);
		}
	}
}
