/*
 * Attaches a localized display name and description to eight SensorData members by calling the
 * base ResourceMapping's Member once per property. Each call takes a lambda that selects the
 * property and a configuration callback that copies two strings from SensorDataResources. All
 * registration runs in the constructor, so an instance is fully configured as soon as it is
 * created.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{

    public class SensorDataResourceMapping : Jam.ResourceUtils.ResourceMapping<SensorData>
    {
        public SensorDataResourceMapping()
        {
            // Each callback fills both DisplayName and Description from resource entries that
            // share a stem, where the description key adds a Description suffix; a new property
            // needs both entries.
            this.Member(i => i.CheckTime, cfg =>
                {
                    cfg.DisplayName = SensorDataResources.CheckTime;
                    cfg.Description = SensorDataResources.CheckTimeDescription;
                }
            );

            this.Member
                (i => i.ErrorMessage, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.ErrorMessage;
                        cfg.Description = SensorDataResources.ErrorMessageDescription;
                    }
                );
            this.Member
                (i => i.Exception, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.Exception;
                        cfg.Description = SensorDataResources.ExceptionDescription;
                    }
                );
            this.Member
                (i => i.ResponseTime, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.ResponseTime;
                        cfg.Description = SensorDataResources.ResponseTimeDescription;
                    }
                );
            // SensorDataString and ShortSensorData are registered separately, so each keeps its
            // own label and description.
            this.Member
                (i => i.SensorDataString, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.SensorDataString;
                        cfg.Description = SensorDataResources.SensorDataStringDescription;
                    }
                );
            this.Member
                (i => i.ShortSensorData, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.ShortSensorData;
                        cfg.Description = SensorDataResources.ShortSensorDataDescription;
                    }
                );
            // Status and StatusFlag also get separate texts, so the two can be told apart wherever
            // these labels are shown.
            this.Member
                (i => i.Status, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.Status;
                        cfg.Description = SensorDataResources.StatusDescription;
                    }
                );
            this.Member
                (i => i.StatusFlag, cfg =>
                    {
                        cfg.DisplayName = SensorDataResources.StatusFlag;
                        cfg.Description = SensorDataResources.StatusFlagDescription;
                    }
                );
        }
    }
}
