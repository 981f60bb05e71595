/*
 * Builds editable metadata for a sensor of type TSensor by registering one property group (name,
 * comment, triggers, dependency, state) on the ClassMetadata base. A new sensor gets a default
 * name made unique against WatchConfig.Instance.SensorRepository, and every edited name must be
 * non-empty and unique ignoring case. The dependency choices come from the same repository minus
 * the sensor itself, labelled by their group path. All lookups read the shared WatchConfig
 * singleton at the moment they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.DataModel;
using Cysaren.ExtensionMethods;
using Jam.Utils;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public abstract class SensorMetadata<TSensor> : ClassMetadata<TSensor>
        where TSensor:Sensor
    {
        protected SensorMetadata(TSensor pSensor) : base(pSensor)
        {
            this.Group
                (
                    SensorResources.Metadata_Group_Sensor_,
                    i =>
                    {
                        i.Property
                        (
                            j => j.Name,
                            j =>
                            {
                                // An Id of -1 marks an unsaved sensor, and only then is a default
                                // name filled in, so existing sensors keep their names.
                                if (pSensor.Id == -1L)
                                    j.Value = CreateDefaultName();
                                j.AddValidation
                                (
                                    Validators
                                        .StringIsNotNullOrEmptyValidator,
                                    SensorResources
                                        .String_not_empty_message
                                );
                                // Uniqueness skips the sensor being edited by Guid, so its own
                                // stored name never counts as a clash.
                                j.AddValidation
                                (
                                    ValidateUniqueName,
                                    SensorResources
                                        .String_must_be_unique_message
                                );
                            }
                        );
                        i.Property
                        (
                            j => j.CommentAsString,
                            j =>
                                j.AdditionalSettings = new TextSettings
                                {
                                    Size = TextSize.Medium
                                }
                        );

                        i.Property(j => j.Triggers);
                        i.Property
                        (
                            j => j.DependsOnSensor,
                            j =>
                            {
                                // The list is built once here and materialized, so sensors added
                                // afterwards do not appear in it.
                                j.ItemsSource = GetPropertyItems(pSensor);
                                j.IsEditable = false;
                            }
                        );
                        i.Property(j => j.State);
                    }
                );
        }

        /// <summary>
        /// Prepends each ancestor's name until the chain ends or reaches the root group, which is
        /// left out: sensor "Ping" in "Web" under "Prod" under root gives "Prod/Web/Ping".
        /// </summary>
        private static string GetDisplayName(Sensor sensor)
        {
            var name = sensor.Name;
            var group = sensor.ParentGroup;
            while (group != null && @group.Guid != SensorGroup.RootGuid)
            {
                name = group.Name + '/' + name;
                group = group.ParentGroup;
            }
            return name;
        }

        private static IEnumerable<IDisplayNameValuePair<Sensor>> GetPropertyItems(Sensor sensor)
        {
            // Except compares with the sensors' default equality, removing the edited sensor so it
            // cannot depend on itself.
            var list = WatchConfig
                .Instance
                .SensorRepository
                .Except(new[] { sensor })
                .Select
                (i => new DisplayNameValuePairWithIcon<Sensor>
                (
                    i,
                    GetDisplayName(i),
                    i.GetType().GetIcon(IconSize.Size16)
                        ?.ToBitmapImage())
                ).OrderBy(i => i.DisplayName)
                .ToList();
            // The null is inserted after sorting, so it stays first and stands for no sensor
            // selected.
            list.Insert(0, null);

            return list;
        }
    
        /// <summary>
        /// A name for a new sensor: the display name of its type, numbered when a sensor of that
        /// name exists.
        /// </summary>
        protected string CreateDefaultName()
        {
            var baseName = typeof(TSensor).GetDisplayName();
            var names = WatchConfig.Instance.SensorRepository.Select(i => i.Name).ToList();
            var name = baseName;
            // Numbering starts at 2 and the comparison ignores case: with base "Ping" and existing
            // "Ping" and "ping 2", the loop tries "Ping 2", finds a match, and returns "Ping 3".
            for (int number = 2; names.Contains(name, StringComparer.CurrentCultureIgnoreCase); number++)
            {
                name = baseName + " " + number;
            }
            return name;
        }

        /// <summary>
        /// True when no other sensor has the name (ignoring case).
        /// </summary>
        protected bool ValidateUniqueName(string pName)
        {
            return !WatchConfig.Instance.SensorRepository.Any(i => i.Guid != EditObject.Guid && string.Equals(i.Name, pName, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
