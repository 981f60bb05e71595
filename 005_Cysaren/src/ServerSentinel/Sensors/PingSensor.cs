/*
 * Controls how a ping sensor's settings are grouped, checked and labelled in the editor.
 * PingSensorMetadata puts the three settings under one group and attaches validators and editor
 * hints. PingSensorResourceMapping supplies the localized display names, descriptions and icons
 * for the sensor and for each setting. Both classes pick the PingSensor members with lambda
 * selectors, so the compiler catches a renamed property in either class.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.Net.NetworkInformation;
    using System.ComponentModel;
    using NHibernate.Mapping.Attributes;
    using JetBrains.Annotations;

    using Cysaren.ExtensionMethods;

    using ServerSentinel.Metadata;
    using Jam.Validation;
    using Sensors;

    public class PingSensorMetadata : SensorMetadata<PingSensor>
    {
        public PingSensorMetadata(PingSensor pSensor) : base(pSensor)
        {
            // All three settings go into one group whose title is the General_Settings resource.
            Group(PingSensorResources.General_Settings, i =>
            {
                i.Property(p => p.RemoteHost, j =>
                {
                    j.AdditionalSettings = new HostSettings();
                    j.AddValidation(Validators.HostnameValidatorWithEmptyCheck);
                });

                i.Property(p => p.NumSamples, j=> {
                    // The lower bound of 1 means a check takes at least one sample, so a count of
                    // 0 or a negative count is rejected.
                    j.AddValidation(new MinMaxValidator(1, int.MaxValue));
                });

                i.Property(p => p.IntermediateTime, j =>
                {

                    // This uses the same 1 to int.MaxValue range, so a wait of zero between
                    // samples is not accepted.
                    j.AddValidation(new MinMaxValidator(1, int.MaxValue));
                    // The numeric editor steps by 100, so one increment takes 1000 to 1100.
                    j.AdditionalSettings = new NumericSettings
                    {
                        Increment = 100
                    };
                });
                
            });
        }
    }

    public class PingSensorResourceMapping : Jam.ResourceUtils.ResourceMapping<PingSensor>
    {
        public PingSensorResourceMapping()
        {
            this.DisplayName = PingSensorResources.Ping_Sensor;
            this.Description = Cysaren.ServerSentinel.Sensors.PingSensorResources.Send_a_Ping_to_the_Host;
            // Three icon variants are registered for the same sensor, each from its own resource.
            this.AddIcon(Cysaren.ServerSentinel.Sensors.PingSensorResources.PingSensorIcon);
            this.AddIcon(Cysaren.ServerSentinel.Sensors.PingSensorResources.PingSensorIcon16x16);
            this.AddIcon(Cysaren.ServerSentinel.Sensors.PingSensorResources.PingSensorIconSmallest);

            // Each Member call pairs a PingSensor property with the localized label and help text
            // shown for it.
            this.Member(p => p.IntermediateTime, mapping =>
            {
                mapping.DisplayName = PingSensorResources.The_Wait_Time_Between_Samples;
                mapping.Description = PingSensorResources.the_time_in_milliseconds_to_wait_between_individual_samples;
            });

            this.Member(p=>p.NumSamples, mapping =>
            {
                mapping.DisplayName = PingSensorResources.Number_of_Samples_to_Take;
                mapping.Description = PingSensorResources.The_number_of_Samples_to_Take;
            });
            this.Member(p => p.RemoteHost, mapping =>
            {
                mapping.DisplayName = PingSensorResources.Remote_Host;
                mapping.Description = PingSensorResources.The_Remote_Host_or_IP_Address_to_Ping;
            });
        }
    }
}
