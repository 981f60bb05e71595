/*
 * Abstract data-contract base for credentials that holds a trimmed username, a display name, a
 * version, a change time, an id and a Guid created on first read. Two credentials are equal when
 * they share runtime type, username and display name. Guid, Id and Version play no part in
 * equality or hashing.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Net
{
    [DataContract]
    public abstract class CredentialBase : IGuid, IIdentifiable
    {
        #region private properties
        private string m_Username;
        private Guid m_Guid;
        [DataMember]
        private int m_Version;
        private string m_DisplayName;
        /// <summary>
        /// Starts at -1 until assigned; Id has no DataMember and is excluded from XML serialization
        /// and property browsers.
        /// </summary>
        private long m_Id = -1;
        private DateTime m_LastChangedUtc;
        #endregion

        #region public properties

        [DataMember]
        public virtual string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        [DataMember]
        public virtual Guid Guid
        {
            // Reading an empty Guid creates one and stores it, so the first read fixes the value
            // and every later read, including serialization, returns that same Guid.
            get
            {
                if (m_Guid == Guid.Empty)
                    return (m_Guid = Guid.NewGuid());

                return m_Guid;
            }
            set { m_Guid = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        [DataMember]
        public virtual DateTime LastChangedUtc
        {
            get { return m_LastChangedUtc; }
            set { m_LastChangedUtc = value; }
        }

        [DataMember]
        public virtual string Username
        {
            get { return m_Username; }
            set
            {
                // Trims non-empty input, e.g. " admin " becomes "admin"; null and empty are stored
                // unchanged.
                if (!String.IsNullOrEmpty(value))
                    value = value.Trim();

                m_Username = value;
            }
        }

        public virtual int Version { get { return m_Version; } }

        #endregion

        #region methods

        protected bool Equals(CredentialBase pOther)
        {
            return string.Equals(m_Username, pOther.m_Username) && string.Equals(DisplayName, pOther.DisplayName);
        }

        public override bool Equals(object pObject)
        {
            if (pObject == null)
                return false;

            if (ReferenceEquals(this, pObject))
                return true;

            if (pObject.GetType() != GetType())
                return false;

            return Equals((CredentialBase)pObject);
        }

        /// <summary>
        /// Hashes the same two fields Equals compares, so equal credentials hash alike; changing
        /// either field while the object is a hash key changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((m_Username != null ? m_Username.GetHashCode() : 0) * 397) ^ (DisplayName != null ? DisplayName.GetHashCode() : 0);
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }
        #endregion

        #region construction

        protected CredentialBase()
        {
        }

        #endregion
    }
}
