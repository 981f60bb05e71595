/*
 * Maps the Days, Hours, Minutes and Seconds members of TimeSpanUnit to localized display names
 * read from TimeSpanUnitResources, using the Member registration of the ResourceMapping base
 * class.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel
{
	public class TimeSpanUnitResourceMapping : ResourceMapping<TimeSpanUnit>
	{
		public TimeSpanUnitResourceMapping()
			: base()
		{
			Member(TimeSpanUnit.Days, x => { x.DisplayName = TimeSpanUnitResources.Days_DisplayName; });
			Member(TimeSpanUnit.Hours, x => { x.DisplayName = TimeSpanUnitResources.Hours_DisplayName; });
			Member(TimeSpanUnit.Minutes, x => { x.DisplayName = TimeSpanUnitResources.Minutes_DisplayName; });
			Member(TimeSpanUnit.Seconds, x => { x.DisplayName = TimeSpanUnitResources.Seconds_DisplayName; });
		}
	}
}
