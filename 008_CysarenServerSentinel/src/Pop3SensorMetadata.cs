/*
 * Declares how a POP3 sensor's settings are grouped, edited and validated. The constructor
 * registers one settings group with the remote host, port, encryption mode and credential, each
 * with its own editor settings or validators. The port entry also listens for changes to the
 * encryption mode. When the port still holds one of the two standard values, it follows the mode;
 * any other port is left as the user typed it.
 */
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Validation;
using Jam.Validation;
using LumiSoft.Net;
using LumiSoft.Net.POP3.Client;

namespace Cysaren.ServerSentinel
{
    public class Pop3SensorMetadata : SensorMetadata<Sensors.Pop3Sensor>
    {
        public Pop3SensorMetadata( Sensors.Pop3Sensor pSensor ) : base( pSensor )
        {
            this.Group( Sensors.Pop3SensorResources.Group_POP3Settings, delegate( IAddMetadata<Pop3Sensor> pArg )
            {
                pArg.Property( x => x.RemoteHost,
                               delegate( IPropertyMetadata<Pop3Sensor, string> arg )
                               {
                                   arg.AdditionalSettings = new HostSettings();
                                   arg.AddValidation( Validators.HostnameValidatorWithEmptyCheck );
                               } );
                pArg.Property( x => x.RemotePort,
                               delegate( IPropertyMetadata<Pop3Sensor, int> arg )
                               {
                                   arg.AddValidation( Validators.PortValidator );
                                   // The handler is registered inside the port's delegate so it
                                   // can write through this same arg. Example: at port 110,
                                   // switching encryption to SSL gives 995, and switching back to
                                   // any other mode gives 110. A custom port such as 1110 matches
                                   // neither test and stays.
                                   this.OnPropertyChanged( z => z.Encryption,
                                                           delegate( SslMode m )
                                                           {
                                                               if( arg.Value == 110 || arg.Value == 995 )
                                                               {
                                                                   arg.Value = m == SslMode.SSL ? 995 : 110;
                                                               }
                                                           } );
                               } );
                pArg.Property( x => x.Encryption );
                pArg.Property( x => x.Credential,
                               delegate( IPropertyMetadata<Pop3Sensor, Credential> arg )
                               {
                                   // The credential is flagged as mandatory through its settings
                                   // and is also given its own validator.
                                   arg.AdditionalSettings = new CredentialSettings {IsMandatory = true};
                                   arg.AddValidation( new CredentialValidator() );
                               } );
            } );
        }
    }
}
