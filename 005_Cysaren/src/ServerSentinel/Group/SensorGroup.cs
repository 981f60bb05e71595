/*
 * Represents a tree node that holds sensors and child groups, and uses its Guid for equality and
 * hashing. The parent is kept both as an object and as a Guid, and only the Guid is written to
 * XML. Child sensors and child groups are built lazily on first read by filtering the WatchConfig
 * repositories for items whose ParentGroup equals this group, then cached. A static factory
 * creates the root group with a fixed Guid.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Group
{
    public class SensorGroup : IGroup, IDescriptive, IIdentifiable, IHasParentGroup<SensorGroup>, IGuid, IEquatable<SensorGroup>
    {
        #region Static

        /// <summary>
        /// Fixed value, so every root built by the factory compares equal to every other root,
        /// because equality uses the Guid.
        /// </summary>
        static readonly Guid s_RootGuid = Guid.Parse("83d3c1fb-fbf1-45c3-8a96-36480d3ed269");

        public static Guid RootGuid => s_RootGuid;

        internal static SensorGroup WatchGroupFactory()
        {
            return new SensorGroup
                   {
                       Name = Strings.Root,
                       Guid = RootGuid,
                       GroupIcon = GroupIcon.Root
                   };
        }

        #endregion


        #region Fields

        /// <summary>
        /// -1 marks a group with no assigned Id; CleanUp resets the Id to this value.
        /// </summary>
        long m_Id = -1;
        string m_Description;
        string m_Name;
        Guid m_Guid;
        ObservableCollection<Sensor> m_Sensors;
        ObservableCollection<SensorGroup> m_SensorGroups;
        SensorGroup m_ParentGroup;
        GroupIcon m_Icon;
        Guid? m_ParentGroupGuid;
        int m_Version;

        #endregion


        #region Properties

        [Browsable(false)]
        public virtual Guid Guid
        {
            // An empty Guid is replaced with a new one on first read, so reading the property
            // assigns identity. Equals and GetHashCode use m_Guid directly, so two groups whose
            // Guid was never read both hold Guid.Empty and compare equal.
            get { return m_Guid == Guid.Empty ? m_Guid = Guid.NewGuid() : m_Guid; }
            set { m_Guid = value; }
        }

        [ReadOnly(true)]
        [Browsable(false)]
        [XmlIgnore]
        public virtual long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        [XmlIgnore]
        public virtual int Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        public virtual string Description
        {
            get { return m_Description; }
            set { m_Description = value.Truncate(255); }
        }

        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value.Truncate(255); }
        }

        [XmlIgnore]
        public virtual SensorGroup ParentGroup
        {
            get { return m_ParentGroup; }
            set
            {
                m_ParentGroup = value;
                // Keeps the serialized Guid in step with the object, and a null parent clears it.
                // Reading value.Guid may generate the parent's Guid.
                ParentGroupGuid = value?.Guid;
            }
        }

        [XmlElement(nameof(ParentGroup))]
        public virtual Guid? ParentGroupGuid
        {
            get { return m_ParentGroupGuid; }
            set { m_ParentGroupGuid = value; }
        }

        [XmlIgnore]
        public virtual ObservableCollection<Sensor> Sensors
        {
            get
            {
                // The ObservableCollection constructor copies the matching items, so later
                // repository changes do not reach this cache unless it is replaced through the
                // setter.
                return m_Sensors ??
                       (m_Sensors =
                        new ObservableCollection<Sensor>(WatchConfig.Instance.SensorRepository.Where(i => Equals(i.ParentGroup))));
            }
            set { m_Sensors = value; }
        }

        [XmlIgnore]
        public virtual ObservableCollection<SensorGroup> SensorGroups
        {
            get
            {
                // Same lazy, copy-once pattern as Sensors, here filtering groups whose parent
                // equals this one.
                if (m_SensorGroups == null)
                    m_SensorGroups =
                        new ObservableCollection<SensorGroup>(WatchConfig.Instance.GroupRepository.Where(i => Equals(i.ParentGroup)));

                return m_SensorGroups;
            }
            set { m_SensorGroups = value; }
        }

        [Browsable(false)]
        public virtual GroupIcon GroupIcon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// A group reports OK without checking anything; the method is virtual so a subclass can
        /// supply its own result.
        /// </summary>
        public virtual CheckResult Check()
        {
            return new CheckResult(SensorStatus.OK);
        }

        /// <summary>
        /// Gives the group a fresh identity (Id -1 and a new Guid), so it no longer equals the
        /// group it was taken from.
        /// </summary>
        public virtual void CleanUp()
        {
            Id = -1;
            Guid = Guid.NewGuid();
        }

        public virtual bool Equals(SensorGroup pOther)
        {
            if (ReferenceEquals(null, pOther)) return false;
            if (ReferenceEquals(this, pOther)) return true;
            // Compares the raw fields, not the property, so no Guid is generated during
            // comparison.
            return m_Guid.Equals(pOther.m_Guid);
        }

        public override bool Equals(object pObject)
        {
            if (ReferenceEquals(null, pObject)) return false;
            if (ReferenceEquals(this, pObject)) return true;
            if (pObject.GetType() != GetType()) return false;
            return Equals((SensorGroup) pObject);
        }

        public override int GetHashCode()
        {
            // The hash follows m_Guid, so it changes when the Guid is assigned later, for example
            // on first read or by CleanUp. A group added to a hash-based collection before that
            // change may then not be found.
            return m_Guid.GetHashCode();
        }

        #endregion
    }
}
