using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Devices;

namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// Base of the devices that send short messages for <see cref="Actions.ActionNotificationSms"/>: a GSM modem
    /// (<see cref="GsmDevice"/>) or a phone reached over the network (<see cref="AndroidNetworkDevice"/>). Each keeps
    /// the credit left; every sent message reduces it by its price.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(GsmDevice))]
    [XmlInclude(typeof(AndroidNetworkDevice))]
    public abstract class SmsDeviceBase : DeviceBase
    {
        #region Fields

        private decimal _credit;

        #endregion

        #region Properties

        /// <summary>
        ///     The credit left on the device's account.
        /// </summary>
        [DataMember]
        public virtual decimal Credit
        {
            get { return _credit; }
            set
            {
                if (_credit == value) return;
                _credit = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Sends <paramref name="pText"/> to <paramref name="pRecipient"/>; on success the credit is reduced by
        ///     <paramref name="pPrice"/> and saved.
        /// </summary>
        /// <param name="pRecipient">The recipient's phone number.</param>
        /// <param name="pText">The message.</param>
        /// <param name="pPrice">The price of one message.</param>
        /// <returns>The result of sending.</returns>
        public virtual ActionResult Send(string pRecipient, string pText, decimal pPrice)
        {
            try
            {
                SendMessage(pRecipient, pText);
            }
            catch (Exception ex)
            {
                return ActionResult.Failed(ex);
            }

            ReduceCredit(pPrice);
            return ActionResult.Successful();
        }

        /// <summary>
        ///     Sends one message through the device; throws when it could not be sent.
        /// </summary>
        protected abstract void SendMessage(string pRecipient, string pText);

        /// <summary>
        ///     Reduces the credit by <paramref name="pPrice"/>, never below zero, and saves the device.
        /// </summary>
        protected virtual void ReduceCredit(decimal pPrice)
        {
            if (pPrice <= 0) return;
            Credit = Math.Max(0, Credit - pPrice);
            var lConfig = WatchConfig.Instance;
            if (lConfig != null && lConfig.HardwareDeviceRepository != null)
                lConfig.HardwareDeviceRepository.Update(this);
        }

        #endregion
    }
}
