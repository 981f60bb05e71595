using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    /// Base of the hardware devices (network power sockets, USB devices …) that actions and sensors
    /// use. A device is persisted (<see cref="DeviceBaseMapping{TDevice}"/>), identified by its Guid
    /// and named by the user.
    /// </summary>
    [DataContract]
    public abstract class DeviceBase : IDevice, IIdentifiable, INotifyPropertyChanged
    {
        #region Fields

        private long _id = -1;
        private Guid _guid;
        private string _name;
        private string _description;

        #endregion

        #region Properties

        /// <summary>
        ///     Database id; -1 until the device is saved.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        ///     Identity of the device, created on first read.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public virtual Guid Guid
        {
            get
            {
                if (_guid == Guid.Empty)
                    _guid = Guid.NewGuid();
                return _guid;
            }
            set { _guid = value; }
        }

        /// <summary>
        ///     Optimistic-locking version, maintained by NHibernate.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [DataMember]
        public virtual int Version { get; set; }

        [DataMember]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        [DataMember]
        public virtual string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Events

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string pPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pPropertyName));
        }

        #endregion

        #region Equality

        /// <summary>
        ///     Devices are equal when they are of one type and have the same identity, name and
        ///     description.
        /// </summary>
        public override bool Equals(object pObj)
        {
            var lOther = pObj as DeviceBase;
            if (lOther == null) return false;
            if (ReferenceEquals(this, lOther)) return true;

            return lOther.GetType() == GetType() &&
                   Guid == lOther.Guid &&
                   string.Equals(Name, lOther.Name) &&
                   string.Equals(Description, lOther.Description);
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }

        public override string ToString()
        {
            return Name ?? GetType().Name;
        }

        #endregion
    }
}
