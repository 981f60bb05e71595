/*
 * Sets up the GsmDevice editor with one group, titled from GsmDeviceResources, that holds
 * BaudRate, ComPort and Credit, with Credit shown as a currency number.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Windows;
using Jam.Net;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GSM
{
    [SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
    public class GsmDeviceMetadata : DeviceMetadata<GsmDevice>
    {
        #region Methods

        public GsmDeviceMetadata(GsmDevice pEditedObject) : base(pEditedObject)
        {
            Group(GsmDeviceResources.Group_GsmModemSettings, g =>
            {
                // The choices are every BaudRates member in the order Enum.GetValues returns,
                // which is sorted by underlying value. Each member is labelled with its integer
                // value formatted N0 in the current culture.
                g.Property(y => y.BaudRate, p => p.ItemsSource = Enum.GetValues(typeof(BaudRates)).Cast<BaudRates>().Select(x => new DisplayNameValuePair<BaudRates>(x, ((int)x).ToString("N0", CultureInfo.CurrentCulture))).ToList());
                g.Property(y => y.ComPort);
                g.Property(y => y.Credit, d => d.AdditionalSettings = new NumericSettings { IsCurrency = true });
            });
        }

        #endregion
    }
}
