using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Net;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// Base of the actions that run through WMI on a host (<see cref="ActionWmiStartProcess"/>,
	/// <see cref="ShutdownAction"/>, <see cref="WindowsServiceManagementAction"/>, <see cref="ActionCreateRestorePoint"/>):
	/// the host, the credential used for a remote host and the management path. Stored in the table ActionWmi.
	/// </summary>
	[JoinedSubclass(ExtendsType = typeof(Action))]
	[Key(Column = "Action_Id")]
	[Visibility(Visibility.None)]
	[Serializable]
	[DataContract]
	public abstract class ActionWmi : Action, IHasCredential
	{
		/// <summary>
		/// The WMI namespace the actions work in, unless a subclass asks for another.
		/// </summary>
		public const string DefaultManagementPath = @"root\cimv2";

		private string uncHost = @"localhost";
		private string managementPath = DefaultManagementPath;
		private Credential credential;

		/// <summary>
		/// The host the action runs on (a name or address, without leading backslashes).
		/// </summary>
		[Property(Length = 255)]
		[DataMember]
		public virtual string UncHost
		{
			get { return uncHost; }
			set { uncHost = value.Truncate(255); }
		}

		/// <summary>
		/// The WMI namespace of the host the action works in.
		/// </summary>
		[Property(Length = 255)]
		[DataMember]
		public virtual string ManagementPath
		{
			get { return managementPath; }
			set { managementPath = value.Truncate(255); }
		}

		/// <summary>
		/// The stored credential used to connect to a remote host.
		/// </summary>
		[ManyToOne(Column = "NetworkCredentials", Lazy = Laziness.Proxy, ClassType = typeof(Credential))]
		[XmlIgnore]
		[DataMember]
		public virtual Credential Credential
		{
			get { return credential; }
			set
			{
				credential = value;
				// Kept in step with the credential: XML serialization writes only the guid.
				CredentialGuid = value == null ? (Guid?)null : value.Guid;
			}
		}

		/// <summary>
		/// The guid of <see cref="Credential"/>, written as the "Credential" element.
		/// </summary>
		[XmlElement("Credential")]
		[Browsable(false)]
		public virtual Guid? CredentialGuid { get; set; }
	}
}
