/*
 * Declares how an SMTP sensor's settings are grouped, edited and validated. One group holds the
 * remote host, port, encryption mode, credential and a registered DNS host name. The port entry
 * listens for encryption changes and swaps between the two standard ports only while the port
 * still holds one of them.
 */
using System.Timers;
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Validation;
using Jam.Validation;
using LumiSoft.Net;
using LumiSoft.Net.SMTP.Client;

namespace Cysaren.ServerSentinel
{
    public class SmtpSensorMetadata : SensorMetadata<Sensors.SmtpSensor>
    {
        public SmtpSensorMetadata( Sensors.SmtpSensor pSensor ) : base( pSensor )
        {
            this.Group( Sensors.SmtpSensorResources.Group_SMTPSettings, delegate( IAddMetadata<SmtpSensor> pArg )
            {
                pArg.Property( x => x.RemoteHost,
                               delegate( IPropertyMetadata<SmtpSensor, string> arg )
                               {
                                   arg.AdditionalSettings = new HostSettings();
                                   arg.AddValidation( Validators.HostnameValidatorWithEmptyCheck );
                               } );
                pArg.Property( x => x.RemotePort,
                               delegate( IPropertyMetadata<SmtpSensor, int> arg )
                               {
                                   arg.AddValidation( Validators.PortValidator );
                                   // Example: port 25 with encryption switched to SSL becomes 465,
                                   // and 465 with any other mode becomes 25. A port such as 587
                                   // matches neither test and is kept.
                                   this.OnPropertyChanged( z => z.Encryption,
                                                           delegate( SslMode m )
                                                           {
                                                               if( arg.Value == 25 || arg.Value == 465 )
                                                               {
                                                                   arg.Value = m == SslMode.SSL ? 465 : 25;
                                                               }
                                                           } );
                               } );
                pArg.Property( x => x.Encryption );
                // The credential is registered without extra settings or validators.
                pArg.Property( x => x.Credential );
                // The registered DNS host name is checked with the plain hostname validator rather
                // than the empty-check variant used for the remote host.
                pArg.Property( x => x.RegisteredDnsHostname, arg => arg.AddValidation( Validators.HostnameValidator ) );
            } );
        }
    }
}
