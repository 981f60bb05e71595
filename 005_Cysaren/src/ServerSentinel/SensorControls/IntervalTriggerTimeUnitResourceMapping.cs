/*
 * Links each IntervalTriggerTimeUnit value to a localized display name held in resources. The
 * links are registered in the constructor through the ResourceMapping base class's Member calls.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.SensorControls
{

    public class IntervalTriggerTimeUnitResourceMapping : ResourceMapping<IntervalTriggerTimeUnit>
    {
        public IntervalTriggerTimeUnitResourceMapping()
        {
            // Only Days, Hours, Minutes and Seconds get a mapping. A unit added to the enum
            // without a Member call here gets no display name from this class.
            Member(IntervalTriggerTimeUnit.Days, i => i.DisplayName = IntervalTriggerTimeUnitResources.DisplayDays);
            Member(IntervalTriggerTimeUnit.Hours, i => i.DisplayName = IntervalTriggerTimeUnitResources.DisplayHours);
            Member(IntervalTriggerTimeUnit.Minutes, i => i.DisplayName = IntervalTriggerTimeUnitResources.DisplayMinutes);
            Member(IntervalTriggerTimeUnit.Seconds, i => i.DisplayName = IntervalTriggerTimeUnitResources.DisplaySeconds);
        }
    }
}
