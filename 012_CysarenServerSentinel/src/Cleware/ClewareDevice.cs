/*
 * Base for Cleware devices, identified by a positive serial number, an optional positive version
 * and a type that each subclass reports; equality and the hash code use serial number and type
 * only.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Cleware
{
	[DataContract]
	public abstract class ClewareDevice : IEquatable<ClewareDevice>
	{
		/// <summary>
		/// DataContractSerializer restores these fields directly without running the constructor,
		/// so the range checks below apply only to objects built in code.
		/// </summary>
		[DataMember]
		private long m_SerialNumber;
		[DataMember]
		private int? m_Version;

		public long SerialNumber => m_SerialNumber;
		public int? Version => m_Version;
		public abstract DeviceType Type { get; }

		protected ClewareDevice(long pSerialNumber, int? pVersion = null)
		{
			if (pSerialNumber <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(pSerialNumber), pSerialNumber, "SerialNumber must be greater zero.");
			}

			if (pVersion != null)
			{
				if (pVersion.Value <= 0)
				{
					throw new ArgumentOutOfRangeException(nameof(pVersion), pVersion, "Version must be greater zero.");
				}
			}

			m_SerialNumber = pSerialNumber;
			m_Version = pVersion;
		}

		public bool Equals(ClewareDevice pOther)
		{
			if (pOther != null)
			{
				if (ReferenceEquals(this, pOther))
				{
					return true;
				}
				if (SerialNumber == pOther.SerialNumber)
				{
					return Type == pOther.Type;
				}
			}

			return false;
		}

		public override bool Equals(object pObject)
		{
			if (pObject != null)
			{
				if (ReferenceEquals(this, pObject))
				{
					return true;
				}

				// Requires exactly the same runtime class, which the typed Equals does not check.
				if (pObject.GetType() == GetType())
				{
					return Equals((ClewareDevice)pObject);
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Serial 5 with a type value of 2 gives 5 * 397 = 1985, and 1985 ^ 2 = 1987.
			return (SerialNumber.GetHashCode() * 397) ^ (int)Type;
		}
	}
}
