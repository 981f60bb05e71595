/*
 * Maps one monitored storage object both to an NHibernate-persisted row and to .NET binary
 * serialization. It holds the object's type, GUID, display texts and a parent link. Assigning
 * ParentObservable also appends this object to the parent's ChildObservables list, so the
 * in-memory tree is built from the child side. Equality compares only Type and
 * AdditionalInformation, and the GUID is stored through its string form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.VDS
{
    [Serializable]
    [Class]
    public class VDSSensor_Observable : ISerializable
    {
        /// <summary>
        /// Backing field for Guid, which has no mapping attribute; it is persisted only through
        /// GuidAsString.
        /// </summary>
        private System.Guid guid;
        private ObjectType type;
        private VDSSensor_Observable parentObservable;
        private string additionalInformation = string.Empty;
        private string friendlyName = string.Empty;
        /// <summary>
        /// -1 matches the UnsavedValue on Id, so a new instance counts as unsaved until the native
        /// generator assigns a key.
        /// </summary>
        private long id = -1L;
        /// <summary>
        /// Filled only by the ParentObservable setter of child objects; the property carries no
        /// mapping attribute here.
        /// </summary>
        private List<VDSSensor_Observable> childObservables = new List<VDSSensor_Observable>();

        public VDSSensor_Observable()
        {
            type = ObjectType.Unknown;
            guid = System.Guid.Empty;
            additionalInformation = string.Empty;
            friendlyName = string.Empty;
        }

        [Property(Length = 255)]
        public virtual string AdditionalInformation
        {
            get
            {
                return additionalInformation;
            }
            set
            {
                // Routed through Truncate(255) to match the Length = 255 column declared above.
                additionalInformation = value.Truncate(255);
            }
        }

        [Property(Length = 255)]
        public virtual string FriendlyName
        {
            get
            {
                return friendlyName;
            }
            set
            {
                friendlyName = value.Truncate(255);
            }
        }

        [XmlIgnore]
        [ManyToOne(0, Name = "ParentObservable", Lazy = Laziness.Proxy, ClassType = typeof(VDSSensor_Observable), Cascade = "save-update")]
        public virtual VDSSensor_Observable ParentObservable
        {
            get
            {
                return parentObservable;
            }
            set
            {
                // Setting a parent pushes this object into that parent's child list. Setting null
                // only clears the link and leaves any earlier parent's list unchanged.
                parentObservable = value;
                if (parentObservable != null)
                {
                    parentObservable.ChildObservables.Add(this);
                }
            }
        }

        public virtual List<VDSSensor_Observable> ChildObservables
        {
            get
            {
                return childObservables;
            }
        }

        /// <summary>
        /// EnumStringType stores the enum member name as text instead of its number.
        /// </summary>
        [Property(TypeType = typeof(NHibernate.Type.EnumStringType<ObjectType>))]
        public virtual ObjectType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public virtual System.Guid Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        [Property(Length = 255)]
        public virtual string GuidAsString
        {
            get
            {
                // Guid.ToString() yields the hyphenated 36-character form, which fits within the
                // 255 length.
                return Guid.ToString();
            }
            set
            {
                // new Guid(value) throws on null or on text that is not a recognised GUID format,
                // so bad stored data fails here.
                Guid = new System.Guid(value);
            }
        }

        /// <summary>
        /// Native generation lets the database assign the key on insert; until then Id keeps the -1
        /// from the field.
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        public virtual long Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public override bool Equals(object pSecondObject)
        {
            if (pSecondObject == null)
            {
                return false;
            }

            VDSSensor_Observable pOther = pSecondObject as VDSSensor_Observable;
            if (pOther == null)
            {
                return false;
            }

            // Two observables match only when both Type and AdditionalInformation agree.
            // FriendlyName, Guid, Id and the parent are ignored, so two rows with different keys
            // can compare equal.
            if (Type == pOther.Type)
            {
                return AdditionalInformation.Equals(pOther.AdditionalInformation);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return "FriendlyName: " + FriendlyName + ", Type: " + Type.ToString() + ", AdditionalInformation: " + AdditionalInformation + ", Guid: " + GuidAsString;
        }

        [SecurityCritical]
        public virtual void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
        {
            // Writes six named values that the deserializing constructor reads back by the same
            // names, so renaming one here breaks reading. The child list is not written, so a
            // deserialized object starts with an empty ChildObservables.
            pInfo.AddValue("FriendlyName", FriendlyName);
            pInfo.AddValue("AdditionalInformation", AdditionalInformation);
            pInfo.AddValue("Guid", Guid);
            // The parent is serialized as a whole object, so its own fields, including its parent,
            // travel with it.
            pInfo.AddValue("ParentObservable", ParentObservable);
            pInfo.AddValue("Type", Type);
            pInfo.AddValue("Id", Id);
        }

        protected VDSSensor_Observable(SerializationInfo pInfo, StreamingContext pContext)
        {
            // Fields are assigned directly, bypassing the property setters. Truncate is therefore
            // not applied, and the parent's child list is not touched.
            friendlyName = pInfo.GetString("FriendlyName");
            additionalInformation = pInfo.GetString("AdditionalInformation");
            guid = (System.Guid)pInfo.GetValue("Guid", typeof(System.Guid));
            parentObservable = (VDSSensor_Observable)pInfo.GetValue("ParentObservable", typeof(VDSSensor_Observable));
            type = (ObjectType)pInfo.GetValue("Type", typeof(ObjectType));
            id = (long)pInfo.GetValue("Id", typeof(long));
        }
    }
}
