/*
 * Describes how a performance sensor is edited, as one Subject group holding machine name,
 * category, counter and instance properties. The machine name is checked with a hostname
 * validator. The other three properties are non-editable choices whose item lists are read from
 * the performance counter categories on the chosen machine. A change to the machine name clears
 * all three lists, and a change to the category clears the counter and instance lists. Each list
 * is filled once when the metadata is built and again whenever its UpdateItemsSourceAction runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Jam.Observables;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class PerformanceCounterSensorMetadata : SensorMetadata<PerformanceSensor>
    {
        public PerformanceCounterSensorMetadata(PerformanceSensor pSensor) : base(pSensor)
        {
            Group(PerformanceSensorResources.Subject, group =>
            {
                group.Property(h => h.MachineName, property =>
                {
                    property.AdditionalSettings = new HostSettings();
                    property.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
                });

                group.Property(h => h.CategoryName, property =>
                {
                    property.AdditionalSettings = new ServiceSettings();
                    property.IsEditable = false;
                    // Category names come from one particular machine, so a list read from the
                    // previous machine is dropped when the machine name changes.
                    OnPropertyChanged(h => h.MachineName, value => property.ItemsSource = null);
                    // Passing false means an unreachable or invalid machine gives an empty list
                    // here instead of an exception from the constructor. The refresh action below
                    // uses the default of true, so its errors reach whoever runs it.
                    property.ItemsSource = GetCategoryNames(pSensor, false);
                    property.UpdateItemsSourceAction = () =>
                    {
                        property.ItemsSource = GetCategoryNames(pSensor);
                    };
                });

                group.Property(h => h.CounterName, property =>
                {
                    property.AdditionalSettings = new ServiceSettings();
                    property.IsEditable = false;
                    // Counter names depend on both the category and the machine, so a change to
                    // either one clears the list.
                    OnPropertyChanged(h => h.CategoryName, value => property.ItemsSource = null);
                    OnPropertyChanged(h => h.MachineName, value => property.ItemsSource = null);
                    // GetCounterNames does not catch errors itself, so any failure while building
                    // the metadata is turned into a null list here.
                    try
                    {
                        property.ItemsSource = GetCounterNames(pSensor);
                    }
                    catch (Exception)
                    {
                        property.ItemsSource = null;
                    }
                    // The refresh does not catch exceptions, so an error from querying the machine
                    // reaches the caller.
                    property.UpdateItemsSourceAction = () =>
                    {
                        property.ItemsSource = GetCounterNames(pSensor);
                    };
                });

                group.Property(h => h.InstanceName, property =>
                {
                    property.AdditionalSettings = new ServiceSettings();
                    property.IsEditable = false;
                    // Instance names depend on the same two inputs as counter names and are
                    // cleared under the same conditions.
                    OnPropertyChanged(h => h.CategoryName, value => property.ItemsSource = null);
                    OnPropertyChanged(h => h.MachineName, value => property.ItemsSource = null);
                    // As with counters, a failed lookup during construction leaves the list null
                    // instead of throwing.
                    try
                    {
                        property.ItemsSource = GetInstanceNames(pSensor);
                    }
                    catch (Exception)
                    {
                        property.ItemsSource = null;
                    }
                    property.UpdateItemsSourceAction = () =>
                    {
                        property.ItemsSource = GetInstanceNames(pSensor);
                    };
                });
            });
        }

        /// <summary>
        /// Reads the categories from the local machine when Network.IsLocalHost accepts the name,
        /// and otherwise from the named remote machine. It returns one pair per category, sorted by
        /// display name. If any error occurs, it either rethrows or falls through to an empty
        /// collection, depending on throwErrors.
        /// </summary>
        private static IEnumerable<IDisplayNameValuePair<string>> GetCategoryNames(PerformanceSensor sensor, bool throwErrors = true)
        {
            try
            {
                PerformanceCounterCategory[] categories = Network.IsLocalHost(sensor.MachineName)
                    ? PerformanceCounterCategory.GetCategories()
                    : PerformanceCounterCategory.GetCategories(sensor.MachineName);
                return categories
                    .OrderBy(h => h.CategoryName)
                    .Select(h => new DisplayNameValuePair<string>(h.CategoryName))
                    .OrderBy(h => h.DisplayName);
            }
            catch (Exception)
            {
                if (throwErrors)
                {
                    throw;
                }
            }
            return new Collection<DisplayNameValuePair<string>>();
        }

        private static IEnumerable<IDisplayNameValuePair<string>> GetCounterNames(PerformanceSensor sensor)
        {
            // With no category selected there is nothing to look up, so no query is sent to the
            // machine.
            if (sensor.CategoryName.IsNullOrEmpty())
            {
                return new Collection<DisplayNameValuePair<string>>();
            }

            PerformanceCounterCategory[] categories = Network.IsLocalHost(sensor.MachineName)
                ? PerformanceCounterCategory.GetCategories()
                : PerformanceCounterCategory.GetCategories(sensor.MachineName);
            // The match is an exact string comparison. If the category does not exist on the
            // current machine, for example after switching machines, an empty list is returned.
            PerformanceCounterCategory category = Array.Find(categories, h => h.CategoryName == sensor.CategoryName);
            if (category == null)
            {
                return new Collection<DisplayNameValuePair<string>>();
            }
            // Asks for the counters of the empty instance name and keeps only their names, sorted.
            PerformanceCounter[] counters = category.GetCounters(string.Empty);
            return counters
                .Select(h => new DisplayNameValuePair<string>(h.CounterName))
                .OrderBy(h => h.DisplayName);
        }

        /// <summary>
        /// Follows the same lookup steps as GetCounterNames but returns the category's instance
        /// names. Errors from querying the machine are not caught here.
        /// </summary>
        private static IEnumerable<IDisplayNameValuePair<string>> GetInstanceNames(PerformanceSensor sensor)
        {
            if (sensor.CategoryName.IsNullOrEmpty())
            {
                return new Collection<DisplayNameValuePair<string>>();
            }

            PerformanceCounterCategory[] categories = Network.IsLocalHost(sensor.MachineName)
                ? PerformanceCounterCategory.GetCategories()
                : PerformanceCounterCategory.GetCategories(sensor.MachineName);
            PerformanceCounterCategory category = Array.Find(categories, h => h.CategoryName == sensor.CategoryName);
            if (category == null)
            {
                return new Collection<DisplayNameValuePair<string>>();
            }
            string[] instances = category.GetInstanceNames();
            return instances
                .Select(h => new DisplayNameValuePair<string>(h))
                .OrderBy(h => h.DisplayName);
        }
    }
}
