/*
 * Registers the FTP size sensor's configurable properties in a single group titled by the
 * connection resource string, in the order listed. Host and Port are the only two with validators,
 * and both report failures at Error severity.
 */
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Metadata;
using FTPSensorResources = Cysaren.ServerSentinel.Core.Properties.Resources;

namespace Cysaren.ServerSentinel.Sensors
{
	public class FTPSizeSensorMetadata : SensorMetadata<FTPSizeSensor>
	{
		public FTPSizeSensorMetadata(FTPSizeSensor pSensor)
			: base(pSensor)
		{
			Group(FTPSensorResources.GroupsConnection, i => {
				i.Property(el => el.Host,
						cfg => {
							// Host's configuration receives a HostSettings object in addition to
							// its validator.
							cfg.AdditionalSettings = new Cysaren.ServerSentinel.Metadata.HostSettings();
							cfg.AddValidation(Jam.Validation.Validators.HostnameValidatorWithEmptyCheck, Jam.Observables.ValidationSeverity.Error);
						});
				i.Property(el => el.Port,
						cfg => {
							cfg.AddValidation(Jam.Validation.Validators.PortValidator, Jam.Observables.ValidationSeverity.Error);
						});
				// Credential, UseSSL, TransferMode, Path and PersistContent are registered without
				// any extra configuration.
				i.Property(el => el.Credential);
				i.Property(el => el.UseSSL);
				i.Property(el => el.TransferMode);
				i.Property(el => el.Path);
				i.Property(el => el.PersistContent);
			});
		}
	}
}
