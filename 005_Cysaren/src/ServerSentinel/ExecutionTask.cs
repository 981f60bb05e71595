/*
 * Defines the abstract base for persisted tasks, mapped to the database through NHibernate
 * attributes with optimistic locking by version and exposed as a data contract. Identity for
 * equality and hashing comes from a Guid that is created the first time it is read. Setting Name
 * raises PropertyChanged, unless IgnorePropertyChange is set. Subclasses supply the work in
 * Execute and may react in BeforeRemoved.
 */
using System;
using System.Threading.Tasks;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel;
using System.Xml.Serialization;
using System.ComponentModel;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;
using System.Runtime.Serialization;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.ServerSentinel
{
    [Class(Polymorphism = PolymorphismType.Implicit,
           OptimisticLock = OptimisticLockMode.Version)]
    [DataContract]
    public abstract class ExecutionTask : IIdentifiable, IVersioned, INotifyPropertyChanged, IGuid
    {
        public const String cDescriptionPostfix = "_Description";

        public const String cSensorPrefix = "Sensor_";
        public const String cSensorGroup = "Sensor";
        public const String cPropertyName = "Name";

        [Property]
        [Browsable(false)]
        [DataMember]
        public virtual Guid Guid
        {
            get
            {
                // Guid.Empty means "not yet assigned". The first read generates a Guid and keeps
                // it, so Equals and GetHashCode stay stable from then on. Assigning Guid.Empty
                // makes the next read generate a fresh one.
                if (m_Guid == Guid.Empty)
                {
                    m_Guid = Guid.NewGuid();
                }
                return m_Guid;
            }
            set
            {
                m_Guid = value;
            }
        }
        private Guid m_Guid;

        [XmlIgnore]
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        [Browsable(false)]
        [DataMember]
        public virtual Int64 Id { get; set; } = -1;

        /// <summary>
        /// Interface member. Name of this task entry
        /// </summary>
        [Property(Length = 100)]
        [Category("1 Task Properties")]
        [Description("The tasks' name, max. 100 characters")]
        [TemplateEngineSource(typeof(ExecutionTask), cPropertyName, cSensorGroup)]
        [Cysaren.DataModel.Attributes.ImportantProperty]
        [DataMember]
        public virtual String Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                // Truncating to 100 characters keeps the value within the mapped column Length of
                // 100.
                m_Name = value.Truncate(100);
                OnPropertyChanged(cPropertyName);
            }
        }
        private String m_Name;

        /// <summary>
        /// Starts at 0, the unsaved value. The class-level OptimisticLock = Version makes
        /// NHibernate use this column to detect concurrent updates.
        /// </summary>
        [Version(UnsavedValue = "0")]
        [Browsable(false)]
        [DataMember]
        public virtual Int32 Version
        {
            get;
            set;
        }

        /// <summary>
        ///   Occurs before an ExecutionTask is removed
        /// </summary>
        public virtual void BeforeRemoved()
        {
        }

        protected internal virtual Boolean IgnorePropertyChange
        {
            get; set;
        }

        public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String pPropertyName = null)
        {
            // While IgnorePropertyChange is true, notifications are dropped rather than queued.
            if (IgnorePropertyChange) { return; }

            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        public abstract void Execute();

        public override Boolean Equals(Object pObj)
        {
            if (ReferenceEquals(this, pObj)) { return true; }
            var obj = pObj as ExecutionTask;
            if (obj == null) { return false; }
            // Two tasks are equal when their Guids match, even if their Ids or concrete types
            // differ.
            return Guid.Equals(obj.Guid);
        }

        public override Int32 GetHashCode()
        {
            return Guid.GetHashCode();
        }
    }
}
