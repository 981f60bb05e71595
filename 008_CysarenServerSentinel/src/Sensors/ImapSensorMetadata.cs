/*
 * Describes how the IMAP sensor's settings appear and are checked in the editor. A single settings
 * group holds the remote host, port, encryption, credential and folder properties, each with its
 * validators or extra settings. A change of encryption moves the port between the two standard
 * IMAP ports, but only while the port is already one of them. The folder property gets its choices
 * from the sensor's server through Configuration, and a change to host, port or credential clears
 * those choices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Validation;
using Jam.Validation;

using LumiSoft.Net;

namespace Cysaren.ServerSentinel.Sensors {
    public class ImapSensorMetadata : SensorMetadata<ImapSensor> {
        public ImapSensorMetadata(ImapSensor pSensor) : base(pSensor) {
            Group(
                ImapSensorResources.Group_ImapSettings, 
                x => {
                    x.Property(y => y.RemoteHost, a => {
                        a.AdditionalSettings = new HostSettings();
                        a.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
                    });
                    x.Property(y => y.RemotePort, a => {
                        a.AddValidation(Validators.PortValidator, ValidationSeverity.Error);
                        // The handler sits inside the port's setup so it can capture the port
                        // descriptor a. For example, port 143 with encryption switched to SSL
                        // becomes 993, 993 switched to any other mode becomes 143, and a custom
                        // port such as 1143 is left alone.
                        OnPropertyChanged(y => y.Encryption, b => {
                            int portNumber = a.Value;
                            const int mailStandardTlsPort = 143;
                            const int mailStandardTlsSslPort = 993;
                            if (portNumber == mailStandardTlsPort || portNumber == mailStandardTlsSslPort) {
                                a.Value = b == SslMode.SSL ? mailStandardTlsSslPort : mailStandardTlsPort;
                            }
                        });
                    });
                    // Encryption needs no validators or extra settings, so it gets no
                    // configuration callback.
                    x.Property(y => y.Encryption, null);
                    x.Property(y => y.Credential, a => {
                        a.AdditionalSettings = new CredentialSettings { IsMandatory = true };
                        a.AddValidation(new CredentialValidator(), ValidationSeverity.Error);
                    });
                    x.Property(
                        y => y.ImapFolder,
                        a => {
                            a.AdditionalSettings = new ServiceSettings();
                            // A folder list read with the old host, port or credential may not
                            // match the new server, so it is dropped until it is fetched again.
                            OnPropertyChanged(y => y.RemoteHost, h => a.ItemsSource = null);
                            OnPropertyChanged(y => y.RemotePort, h => a.ItemsSource = null);
                            OnPropertyChanged(y => y.Credential, h => a.ItemsSource = null);
                            // Passing false means a server that cannot be reached while the editor
                            // is built gives an empty list instead of an exception.
                            a.ItemsSource = Configuration(pSensor, false);
                            // The update action uses the default fetch of true, so a failed
                            // refresh throws to the caller instead of quietly showing no folders.
                            a.UpdateItemsSourceAction = () => a.ItemsSource = Configuration(pSensor);
                            a.AddValidation(Validators.StringIsNotNullOrEmptyValidator, ImapSensorResources.Validation_EmptyFolder, ValidationSeverity.Error);
                        });
                });
        }

        /// <summary>
        /// Wraps each folder name from the server as a pair whose value is the name and whose
        /// display name is null. Only exceptions thrown by the GetAllFolders call itself are caught
        /// here, because the Select projection runs later, when the result is enumerated.
        /// </summary>
        private static IEnumerable<DisplayNameValuePair<string>> Configuration(ImapSensor sensor, bool fetch = true) {
            try {
                return sensor.GetAllFolders().Select(x => new DisplayNameValuePair<string>(x, null));
            } catch (Exception) {
                // In non-fetch mode any failure becomes an empty collection.
                if (!fetch) {
                    return new Collection<DisplayNameValuePair<string>>();
                }

                // The bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }
    }
}
