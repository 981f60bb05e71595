/*
 * Describes how a WmiServiceSensor is edited, through a single Wmi group holding UncHost,
 * Credential and ServiceName. Credential is enabled only while UncHost is not the local machine,
 * and the ServiceName choices are cleared whenever UncHost or Credential changes. The choices come
 * from GetServices, which opens a WmiSession on the host and lists the Win32_Service entries.
 * Construction fills them with errors suppressed, while the refresh action lets errors escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ExtensionMethods;
using Jam.Validation;
using Jam.Net;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.Sensors
{
	public class WmiServiceSensorMetadata :
		SensorMetadata<WmiServiceSensor>
	{
		public WmiServiceSensorMetadata(WmiServiceSensor pSensor) :
			base(pSensor)
		{
			this.Group(
				WmiServiceSensorResources.Group_Wmi,
				as_ =>  {
					as_.Property(
						y => y.UncHost,
						y => {
							y.AdditionalSettings = new HostSettings();
							y.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
						});
					as_.Property(
						y => y.Credential,
						y => {
							this.OnPropertyChanged(z => z.UncHost, z => {
								y.IsEnabled = !Network.IsLocalHost(z, true);
							});
						});
					as_.Property(
						y => y.ServiceName,
						y => {
							y.AdditionalSettings = new ServiceSettings();
							// Clearing the list keeps services found through the old host or
							// credential from being offered.
							this.OnPropertyChanged(p => p.Credential, p => {y.ItemsSource = null;});
							this.OnPropertyChanged(p => p.UncHost, p => {y.ItemsSource = null;});
							y.UpdateItemsSourceAction = () => 
							{
								y.ItemsSource = WmiServiceSensorMetadata.GetServices(pSensor, true, null);
							};

							// The initial fill suppresses failures, so an unreachable host leaves
							// only the saved ServiceName as a choice.
							y.ItemsSource = WmiServiceSensorMetadata.GetServices(pSensor, false, pSensor.ServiceName);
							y.AddValidation(Validators.StringIsNotNullOrEmptyValidator, WmiProcessSensorResources.ValidationWmiQueryIsNotNullOrEmptyText);
						});
						
					}
				);
		}

		private static IEnumerable<DisplayNameValuePair<string>> GetServices(WmiServiceSensor sensor, bool logEx = true, string otherItem = null)
		{
			try
			{
				var uncHost = sensor.UncHost;
				// A null UncHost throws here and, like any query failure, reaches the catch below.
				if(uncHost.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
					uncHost = uncHost.Substring(2);

				var s = new WmiSession(uncHost, sensor.Credential);
				// ToList runs the query here, inside the try.
				IList<Cysaren.ServerSentinel.Management.CIMV2.Win32_Service> services = s.Query<Cysaren.ServerSentinel.Management.CIMV2.Win32_Service>().Select(y => y.DisplayName, y => y.Name).ToList();
				return services.Select(y => new DisplayNameValuePair<string>(y.Name, y.DisplayName)).OrderBy(y => y.DisplayName).ToList();
			}
			catch
			{
				if(logEx)
					throw;

				var list = new System.Collections.Generic.List<DisplayNameValuePair<string>>();
				if(otherItem.IsNotNullOrEmpty())
					list.Add(new DisplayNameValuePair<string>(otherItem, otherItem));
				return list;
			}
		}
	}
}
