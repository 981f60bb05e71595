/*
 * Builds editing metadata for an SNMPv3 credential. It registers five properties and gives both
 * password fields password settings. Handlers registered through OnPropertyChanged toggle
 * IsEnabled, so fields that depend on authentication follow the chosen methods.
 */
using System.Linq.Expressions;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.General;

namespace Cysaren.ServerSentinel.SNMP
{
	public class SnmpV3CredentialMetadata : CredentialBaseMetadata<SnmpV3Credential>
	{
		public SnmpV3CredentialMetadata(SnmpV3Credential pCredential):base(pCredential)
		{

			Property(x => x.Context);

			Property(x => x.AuthenticationMethod);

			Property( x => x.AuthenticationPasswordPlain, x =>

			{
				x.AdditionalSettings = new PasswordSettings();
				// The authentication password is enabled only while an authentication method other
				// than None is chosen.
				OnPropertyChanged(y => y.AuthenticationMethod, z => { x.IsEnabled = z != AuthenticationMethod.None; });

			});

			Property(x => x.EncryptionMethod, x => OnPropertyChanged(y => y.AuthenticationMethod,
				z => { x.IsEnabled = z != AuthenticationMethod.None; }));


			Property(x => x.EncryptionPasswordPlain, x =>
			{
				x.AdditionalSettings = new PasswordSettings();
				// The encryption method is read from the credential passed to the constructor, so
				// with authentication set but encryption None the password stays disabled.
				OnPropertyChanged(b => b.AuthenticationMethod, z => x.IsEnabled = z != AuthenticationMethod.None && pCredential.EncryptionMethod != EncryptionsMethod.None);
				OnPropertyChanged(y => y.EncryptionMethod, z => x.IsEnabled = z != EncryptionsMethod.None);
			});

		}
	}
}
