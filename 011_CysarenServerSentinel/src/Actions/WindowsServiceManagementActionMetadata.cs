/*
 * Builds the editing metadata for a Windows service action, with one Service group holding a
 * service-name property and an operation property. The service-name choices come from a WMI query
 * of Win32_Service on the action's host, through GetSolutionNames. The first load tolerates
 * failures, while later refreshes let them propagate. A change to UncHost clears the list so stale
 * names are dropped. HandleDependencies is nested under the operation and is enabled only for Stop
 * or Restart.
 */
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Metadata;
using System;
using Cysaren.ExtensionMethods;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Actions
{
    public class WindowsServiceManagementActionMetadata : ActionWmiMetadata<WindowsServiceManagementAction>
    {
        public WindowsServiceManagementActionMetadata(WindowsServiceManagementAction pAction)
            : base(pAction)
        {
            this.Group(WindowsServiceManagementActionResources.Group_Service, @as =>
            {
                @as.Property(y => y.ServiceName, y =>
                                                     {
                                                         // Refreshes call GetSolutionNames with pThrow left
                                                         // at true, so a WMI failure reaches whoever triggers
                                                         // the refresh instead of being swallowed.
                                                         y.UpdateItemsSourceAction = () => y.ItemsSource = GetSolutionNames(
                            EditObject.UncHost,
                            EditObject.Credential);

                                                         // Names from the previous host would be wrong for a
                                                         // new one, so the list is emptied until the next
                                                         // refresh.
                                                         this.OnPropertyChanged(z => z.UncHost, (z) => { y.ItemsSource = null; });
                                                         // Uses pThrow false so an unreachable host cannot
                                                         // make construction throw; the list then holds only
                                                         // the saved ServiceName.
                                                         y.ItemsSource = GetSolutionNames(EditObject.UncHost, EditObject.Credential, false, EditObject.ServiceName);

                                                         y.AddValidation(Jam.Validation.Validators.StringIsNotNullOrEmptyValidator, WindowsServiceManagementActionResources.Validation_ServiceName_NotEmpty);

                                                         y.AdditionalSettings = new Metadata.ServiceSettings();
                                                     });
                @as.Property(y => y.TypeOfOperation, y =>
                                                     {
                                                         // For example, Start disables the HandleDependencies
                                                         // child, while Stop or Restart enables it.
                                                         y.AreChildrenEnabledFunc = z => z == ServiceOperation.Stop || z == ServiceOperation.Restart;
                                                         y.Property(z => z.HandleDependencies, null);
                                                     });
            });
        }

        static private IEnumerable<DisplayNameValuePair<string>> GetSolutionNames(string pUncHost, Net.Credential pCredential, bool pThrow = true, string pCurrentValue = null)
        {
            try
            {
                string uncHost = pUncHost;

                // Removes a UNC prefix, so "\\srv01" becomes "srv01" before the WMI session opens;
                // a name without the prefix is used as given.
                if (uncHost.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
                {
                    uncHost = uncHost.Substring(2);
                }

                WmiSession session = new WmiSession(uncHost, pCredential);

                // Only DisplayName and Name are selected, which keeps the query to the two values
                // needed for the pairs.
                IList<Win32_Service> services = session.Query<Win32_Service>().Select(z => z.DisplayName, z => z.Name).ToList();

                // Entries are sorted by the pair's DisplayName, and ToList materializes the result
                // before the session goes out of scope.
                return services.Select(s => new DisplayNameValuePair<string>(s.Name, s.DisplayName)).OrderBy(z => z.DisplayName).ToList();
            }
            catch
            {
                // Every exception from the try block lands here, including one from a null
                // pUncHost at StartsWith.
                if (pThrow)
                {
                    throw;
                }

                var result = new List<DisplayNameValuePair<string>>();

                // With no current value the fallback is an empty list; otherwise it holds one
                // entry using that value as both of its arguments.
                if (pCurrentValue.IsNotNullOrEmpty())
                {
                    result.Add(new DisplayNameValuePair<string>(pCurrentValue, pCurrentValue));
                }

                return result;
            }
        }
    }
}
