/*
 * Declares the editable settings of a WMI process sensor in one management group: host, credential
 * and process name, each with its validation. The process name also gets a pick list of names read
 * from the target host over WMI. Changing the host turns the credential field on or off. Changing
 * the host or the credential empties the pick list, so it has to be fetched again through the
 * refresh action.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class WmiProcessSensorMetadata : SensorMetadata<WmiProcessSensor>
    {
        public WmiProcessSensorMetadata(WmiProcessSensor pSensor)
            : base(pSensor) {
            this.Group(WmiProcessSensorResources.Group_ManagementSettings, m =>
                {
                    m.Property(x => x.UncHost, p =>
                        {
                            p.AdditionalSettings = new HostSettings();
                            p.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.CannotExecute);
                        });

                    m.Property(x => x.Credential, p =>
                        {
                            // A credential only matters for a remote host, so the field is
                            // disabled whenever the new UncHost value is judged local by
                            // Jam.Net.Network.IsLocalHost.
                            OnPropertyChanged(z => z.UncHost, s => p.IsEnabled = !Jam.Net.Network.IsLocalHost(s, true));
                        });

                    m.Property(x => x.ProcessName, p =>
                        {
                            p.AdditionalSettings = new ServiceSettings();
                            p.AddValidation(Validators.StringIsNotNullOrEmptyValidator,
                                            WmiProcessSensorResources.Message_ProcessNotEmpty,
                                            ValidationSeverity.CannotExecute);
                            // The first load passes false, so a failing WMI query yields an empty
                            // list while the metadata is built. An explicit refresh passes true
                            // and lets the error reach its caller.
                            p.ItemsSource = GetList(pSensor, false);
                            p.UpdateItemsSourceAction = () => { p.ItemsSource = GetList(pSensor, true); };

                            // The list belongs to the previous host and credential, so both
                            // handlers drop it rather than offer names from another machine.
                            OnPropertyChanged(y => y.UncHost, s =>
                                {
                                    p.ItemsSource = null;
                                });

                            OnPropertyChanged(y => y.Credential, s =>
                                {
                                    p.ItemsSource = null;
                                });
                        });
                });
        }

        private static IEnumerable<DisplayNameValuePair<string>> GetList(WmiProcessSensor pSensor, bool pThrowErrorIfInvalidCredential = true) {
            var result = new Collection<DisplayNameValuePair<string>>();

            if (pSensor == null) {
                return result;
            }

            try {
                string host = pSensor.UncHost;
                // The UNC prefix is stripped before the host is handed to WmiSession, so \\server
                // becomes server. A null UncHost throws here and ends up in the catch below.
                if (host.StartsWith(@"\\", System.StringComparison.OrdinalIgnoreCase)) {
                    host = host.Substring(2);
                }

                var session = new WmiSession(host, pSensor.Credential);

                IList<Win32_Process> qProcessCollection = session
                    .Query<Win32_Process>()
                    .Select(x => x.Name)
                    .Where(x => x.ProcessId != 0)
                    .ToList();

                // Names are sorted and duplicates removed, so several processes running the same
                // executable appear once.
                string[] items = qProcessCollection
                    .Select(x => x.Name)
                    .OrderBy(x => x)
                    .Distinct()
                    .ToArray();

                result.AddRange(items.Select(x => new DisplayNameValuePair<string>(x, null)));
            }
            catch {
                // With the flag false, any exception is swallowed and the result is returned as it
                // stands, which is empty when the query failed.
                if (pThrowErrorIfInvalidCredential) {
                    throw;
                }
            }

            return result;
        }
    }
}
