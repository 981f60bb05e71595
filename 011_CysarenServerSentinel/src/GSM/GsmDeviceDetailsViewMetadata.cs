/*
 * Builds the details view for a GsmDevice. Baud rate and credit appear as text formatted once,
 * when the view is constructed, and ComPort is bound as a property. A Query Credit action is added
 * only when the NewCredit toggle is on at that time. The action opens a new connection, shows the
 * credit reply or a GsmException message, and then disconnects.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using Cysaren.DataModel;
using Jam.FeatureToggling;
using Jam.Observables;
using Cysaren.ServerSentinel.Converter;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GSM
{
    [HardwareControllerMetadataAttribute]
    public class GsmDeviceDetailsViewMetadata : ControlClassMetadata<GsmDevice>
    {
        #region Fields

        private readonly CurrencyConverter mCurrencyConverter = new CurrencyConverter();

        #endregion

        #region Constructors

        public GsmDeviceDetailsViewMetadata(GsmDevice pDisplayedObject)
            : base(pDisplayedObject)
        {
            // The enum is cast to its integer and printed with N0 in the current culture, so an
            // underlying value of 9600 shows as "9,600" under an English culture.
            Value(GsmDeviceResources.Property_BaudRate_DisplayName, ((int)pDisplayedObject.BaudRate).ToString("N0", System.Globalization.CultureInfo.CurrentCulture));
            Property(y => y.ComPort);
            Value(SmsDeviceBaseResources.Property_Credit_DisplayName, mCurrencyConverter.ConvertToString(pDisplayedObject.Credit));

            if (FeatureToggle.IsEnabled(SentinelFeature.NewCredit))
                Action("Query Credit", QueryCredit_OnExecuted);
        }

        #endregion

        #region Methods

        private void QueryCredit_OnExecuted()
        {
            IGsmCommunication communication = new GsmCommImpl();

            // A failed connect returns before the try block, so Disconnect runs only for a
            // connection that opened.
            if (!communication.Connect(EditObject))
            {
                MessageBox.Show("Error connecting to device");
                return;
            }

            try
            {
                var result = communication.GetCreditResponse();
                MessageBox.Show(result, GsmDeviceResources.QueryCredit_RemainingCredit_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (GsmException excp)
            {
                MessageBox.Show("An error occurred.\n\r" + excp.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                communication.Disconnect();
            }
        }

        #endregion
    }
}
