/*
 * Builds the settings metadata for an event log sensor as two groups: host and credential first,
 * then the event log filters (logs, sources, levels, IDs, keywords, user, computers). The log and
 * source pickers are filled by opening an EventLogSession on the sensor's host, using the
 * credential when one is set, and listing names sorted by display name. A change of host or
 * credential sets those lists to null, and each picker's update action queries again with errors
 * allowed to propagate. IDs are checked against a pattern that raises only a warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Jam.Utils;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class WmiEventLogSensorMetadata : SensorMetadata<WmiEventLogSensor>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="pSensor">The Sensor to create metadata for.</param>
        public WmiEventLogSensorMetadata(WmiEventLogSensor pSensor) : base(pSensor)
        {
            // SetGroups reads the sensor's current host and credential here, so the initial log
            // and source lists reflect the values present at construction.
            SetSensorDescription();
            SetGroups(pSensor);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the group holding the host and the credential.
        /// </summary>
        private void SetSensorDescription()
        {
            Group(WmiEventLogSensorResources.Group_ManagementSettings, am =>
            {
                am.Property(x => x.UncHost, ab =>
                {
                    ab.AdditionalSettings = new HostSettings();
                    
                    ab.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                });

                am.Property(x => x.Credential,
                    cr =>
                    {
                        OnPropertyChanged(x => x.UncHost, h =>
                        {
                            // The credential field is enabled only while the host is not local,
                            // and this is re-evaluated on every host change.
                            cr.IsEnabled = !Network.IsLocalHost(h, true);
                        });
                    });
            });
        }

        /// <summary>
        /// Adds the group holding the event log selection.
        /// </summary>
        /// <param name="sensor">The Sensor to create metadata for.</param>
        private void SetGroups(WmiEventLogSensor sensor)
        {
            Group(WmiEventLogSensorResources.Group_EventLogSettings, am =>
            {
                am.Property(x => x.EventLevels, null);

                am.Property(x => x.LogsString, an =>
                {
                    an.AdditionalSettings = new EventLogSettings();

                    OnPropertyChanged(x => x.UncHost, h =>
                    {
                        // The old list belongs to the previous host, so it is dropped until the
                        // update action reloads it.
                        an.ItemsSource = null;
                    });

                    OnPropertyChanged(x => x.Credential, h =>
                    {
                        an.ItemsSource = null;
                    });

                    // The initial fill passes false so that an unreachable host or a refused login
                    // yields an empty list instead of failing the constructor.
                    an.ItemsSource = GetLogNames(sensor.UncHost, sensor.Credential, false);

                    // The update action passes true, so a failed query reaches the caller of the
                    // action.
                    an.UpdateItemsSourceAction = () => an.ItemsSource = GetLogNames(sensor.UncHost, sensor.Credential, true);
                });

                am.Property(x => x.SourceString, an =>
                {
                    an.AdditionalSettings = new EventLogSettings();

                    OnPropertyChanged(x => x.UncHost, h =>
                    {
                        an.ItemsSource = null;
                    });

                    OnPropertyChanged(x => x.Credential, h =>
                    {
                        an.ItemsSource = null;
                    });

                    an.ItemsSource = GetProviders(sensor.UncHost, sensor.Credential, false);

                    an.UpdateItemsSourceAction = () => an.ItemsSource = GetProviders(sensor.UncHost, sensor.Credential, true);
                });

                // A failed check is reported with warning severity and the stated message.
                am.Property(x => x.IDs, laga =>

                laga.AddValidation(ValidateIDs, "One ore more ID is not valid.", ValidationSeverity.Warning));

                am.Property(x => x.Keywords, null);
                am.Property(x => x.User, null);

                am.Property(x => x.ComputersString, y =>
                                y.AddValidation(Validators.MultiHostnameValidator));
            });
        }

        private static bool ValidateIDs(string ids)
        {
            // A null ID list counts as valid.
            if (ids == null) return true;
            var laga = ids.Split(',');
            // Each comma-separated part must be empty or digit runs each with an optional leading
            // minus. For example, "4624,-1" and "1,,2" pass, "12-3" passes as "12" then "-3", and
            // "1, 2" fails because of the space.
            return laga.All((x => Regex.IsMatch(x, @"^(-?[0-9]+)*$")));
        }

        /// <summary>
        /// Lists the event log names on the host, sorted by display name, with a null value for
        /// each entry.
        /// </summary>
        private static IEnumerable<DisplayNameValuePair<string>> GetLogNames(
            string uncHost = "localhost",
            Credential credential = null, bool throwOnEx = true)
        {
            var collection = new Collection<DisplayNameValuePair<string>>();

            EventLogSession eventLog = null;

            try
            {
                IEnumerable<string> logNames;

                if (credential == null)
                {
                    // Without a credential, the session runs under the identity of the current
                    // process.
                    eventLog = new EventLogSession(uncHost);
                }
                else
                {
                    var networkCredential = credential.ToNetworkCredential();

                    // The credential is split into domain, user name and secure password for the
                    // session, with default authentication.
                    eventLog = new EventLogSession(uncHost, networkCredential.Domain,
                            networkCredential.UserName, networkCredential.SecurePassword,
                            SessionAuthentication.Default);
                }

                logNames = eventLog.GetLogNames();

                collection.AddRange(from x in logNames
                                    select new DisplayNameValuePair<string>(x, null));

                // The result is a deferred ordering over the local collection.
                return from details in collection orderby details.DisplayName select details;
            }
            catch (Exception)
            {
                // When throwOnEx is false, the exception is swallowed and control falls through to
                // the final return.
                if (throwOnEx)
                {
                    throw;
                }
            }
            finally
            {
                // This runs on both the success and the failure path, so the session is disposed
                // whether or not the query succeeded.
                if (eventLog != null)
                {
                    eventLog.Dispose();
                }
            }

            // This is reached only after a swallowed exception and returns whatever was collected,
            // which is empty if the name query itself failed.
            return from details in collection orderby details.DisplayName select details;
        }

        /// <summary>
        /// Works the same way as GetLogNames but lists event provider (source) names instead of log
        /// names.
        /// </summary>
        private static IEnumerable<DisplayNameValuePair<string>> GetProviders(
            string uncHost = "localhost",
            Credential credential = null, bool throwOnEx = true)
        {
            var collection = new Collection<DisplayNameValuePair<string>>();

            EventLogSession eventLog = null;

            try
            {
                IEnumerable<string> providerNames;

                if (credential == null)
                {
                    eventLog = new EventLogSession(uncHost);
                }
                else
                {
                    var networkCredential = credential.ToNetworkCredential();

                    eventLog = new EventLogSession(uncHost, networkCredential.Domain,
                            networkCredential.UserName, networkCredential.SecurePassword,
                            SessionAuthentication.Default);
                }

                providerNames = eventLog.GetProviderNames();

                collection.AddRange(from x in providerNames
                                    select new DisplayNameValuePair<string>(x, null));

                return from details in collection orderby details.DisplayName select details;
            }
            catch (Exception)
            {
                // Same rule as in GetLogNames: the exception is rethrown only when throwOnEx is
                // true.
                if (throwOnEx)
                {
                    throw;
                }
            }
            finally
            {
                if (eventLog != null)
                {
                    eventLog.Dispose();
                }
            }

            // This is reached only after a swallowed exception and returns the names gathered so
            // far, sorted by display name.
            return from details in collection orderby details.DisplayName select details;
        }

        #endregion
    }
}
