/*
 * Gives each System.DayOfWeek value a display name. The constructor hands one value and one setup
 * lambda per day to the inherited Member method, and each lambda copies the matching
 * DayOfWeekResources string into DisplayName. All seven days are registered, in the enum's own
 * numeric order from Sunday (0) to Saturday (6).
 */
using System;
using Jam.ResourceUtils;
using NHibernate;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'Day of week'
    /// </summary>
    public class DayOfWeekResourceMapping : ResourceMapping<DayOfWeek> {

        public DayOfWeekResourceMapping() {
            Member(System.DayOfWeek.Sunday, i => {
                    // The resource property is read inside the lambda, so the string is fetched
                    // when the lambda runs, not when this constructor runs.
                    i.DisplayName = DayOfWeekResources.Sunday;
                });
            Member(System.DayOfWeek.Monday, i => {
                    i.DisplayName = DayOfWeekResources.Monday;
                });
            Member(System.DayOfWeek.Tuesday, i => {
                    i.DisplayName = DayOfWeekResources.Tuesday;
                });
            Member(System.DayOfWeek.Wednesday, i => {
                    i.DisplayName = DayOfWeekResources.Wednesday;
                });
            Member(System.DayOfWeek.Thursday, i => {
                    i.DisplayName = DayOfWeekResources.Thursday;
                });
            Member(System.DayOfWeek.Friday, i => {
                    i.DisplayName = DayOfWeekResources.Friday;
                });
            Member(System.DayOfWeek.Saturday, i => {
                    i.DisplayName = DayOfWeekResources.Saturday;
                });
        }
        
    }
}
