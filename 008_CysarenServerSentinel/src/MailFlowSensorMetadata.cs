/*
 * Describes how the mail flow sensor's settings are edited, in two groups: outgoing (SMTP) and
 * incoming mail server settings. Host and email fields get extra settings objects and validators
 * that also reject empty input, and ports get a port validator. Each port is tied to change
 * handlers on its group's SSL mode and, for incoming mail, on its protocol. These handlers rewrite
 * the port only while it still holds one of that group's standard values, so a custom port is
 * kept.
 */
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Sensors;
using Jam.Validation;
using LumiSoft.Net;
using MailKit.Security;
using Cysaren.ServerSentinel.Validation;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel
{
    public class MailFlowSensorMetadata : SensorMetadata<MailFlowSensor>
    {
        public MailFlowSensorMetadata(MailFlowSensor pSensor)
            : base(pSensor)
        {
            // The outgoing group is registered before the incoming group.
            SetupSmtpMetadata();
            SetupIMAPMetadata(pSensor);
        }

        void SetupSmtpMetadata() {
            Group(MailFlowSensorResources.Group_OutgoingMailServerSettings, group =>
            {
                group.Property(y => y.SmtpHost, host =>
                {
                    host.AdditionalSettings = new HostSettings();
                    host.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                });

                group.Property(y => y.SmtpPort, port =>
                {
                    port.AddValidation(Validators.PortValidator);

                    // The handler acts only when the port is still 25 or 465. For example, 25
                    // becomes 465 when SSL is chosen, and any other mode gives 25, while a custom
                    // 2525 stays unchanged.
                    OnPropertyChanged(z => z.SmtpSslMode, sslMode =>
                    {
                        if (port.Value == 25 || port.Value == 465)
                            port.Value = sslMode == SslMode.SSL ? 465 : 25;
                    });
                });

                // A null configuration registers the property with no validation or extra
                // settings.
                group.Property(y => y.SmtpSslMode, null);

                group.Property(y => y.SmtpNetworkCredentials, null);

                group.Property(y => y.SenderEmailAddress, email =>
                {
                    email.AdditionalSettings = new EmailSettings();
                    email.AddValidation(Validators.EmailValidatorWithEmptyCheck);
                });

                group.Property(y => y.RecipientEmailAddress, email =>
                {
                    email.AdditionalSettings = new EmailSettings();
                    email.AddValidation(Validators.EmailValidatorWithEmptyCheck);
                });
            });
        }

        void SetupIMAPMetadata(MailFlowSensor pSensor)
        {
            Group(MailFlowSensorResources.Group_IncomingMailServerSettings, group =>
            {
                group.Property(y => y.IncomingMailServerProtocol, null);

                group.Property(y => y.RemoteHost, remoteHost =>
                {
                    remoteHost.AdditionalSettings = new HostSettings();
                    remoteHost.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                });

                group.Property(y => y.RemotePort, port =>
                {
                    port.AddValidation(Validators.PortValidator);

                    OnPropertyChanged(z => z.IncomingMailServerProtocol, protocol =>
                    {
                        // The current SSL mode is read from the sensor passed to the constructor,
                        // since only the protocol arrives with the event.
                        UpdatePortOnProtocolChanged(port, pSensor.IncomingMailServerSslMode, protocol);
                    });

                    OnPropertyChanged(z => z.IncomingMailServerSslMode, sslMode =>
                    {
                        // Likewise, the protocol is read from the sensor, since only the SSL mode
                        // arrives with the event.
                        UpdatePortOnSslModeChanged(port, sslMode, pSensor.IncomingMailServerProtocol);
                    });
                });

                group.Property(y => y.IncomingMailServerSslMode, null);

                group.Property(y => y.Credential, remoteHost =>
                {
                    // The credential is marked mandatory and checked by its own validator.
                    remoteHost.AdditionalSettings = new CredentialSettings() { IsMandatory = true};
                    remoteHost.AddValidation(new CredentialValidator());
                });

                group.Property(y => y.IncomingMailServerTimeout, null);
            });
        }

        /// <summary>
        /// Maps SSL to 993 (IMAP) or 995 (POP3), and TLS to 143 or 110, while any other mode leaves
        /// the port as is. For example, 110 with SSL and POP3 becomes 995.
        /// </summary>
        static void UpdatePortOnSslModeChanged(IPropertyMetadata<MailFlowSensor, int> iProp, SslMode sslMode, InboxProtocol protocol)
        {
            if (iProp.Value == 995 || iProp.Value == 993 || iProp.Value == 143 || iProp.Value == 110)
            {
                if (sslMode == SslMode.SSL)
                    iProp.Value = protocol == InboxProtocol.IMAP ? 993 : 995;
                else if (sslMode == SslMode.TLS)
                    iProp.Value = protocol == InboxProtocol.IMAP ? 143 : 110;
            }
        }

        /// <summary>
        /// Unlike the SSL handler, any mode other than SSL picks the plain port here. For example,
        /// 993 with POP3 and TLS becomes 110, and any other protocol leaves the port as is.
        /// </summary>
        static void UpdatePortOnProtocolChanged(IPropertyMetadata<MailFlowSensor, int> iProp, SslMode sslMode, InboxProtocol protocol)
        {
            if (iProp.Value == 995 || iProp.Value == 993 || iProp.Value == 143 || iProp.Value == 110)
            {
                if (protocol == InboxProtocol.IMAP)
                    iProp.Value = sslMode == SslMode.SSL ? 993 : 143;
                else if (protocol == InboxProtocol.POP3)
                    iProp.Value = sslMode == SslMode.SSL ? 995 : 110;
            }
        }
    }
}
