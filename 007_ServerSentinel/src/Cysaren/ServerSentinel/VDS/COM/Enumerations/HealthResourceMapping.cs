/*
 * Gives thirteen Health values user-facing display names by registering them with the
 * ResourceMapping base class when the mapping is constructed. Each Member call pairs one Health
 * value with a lambda that copies a HealthResources string into DisplayName on the object the base
 * class supplies.
 */
using Jam.ResourceUtils;


namespace Cysaren.ServerSentinel.VDS.COM.Enumerations {
    /// <summary>
    /// Maps the Health enum values to user friendly strings using the resource utils library
    /// </summary>
    public class HealthResourceMapping : ResourceMapping<Health> {

        /// <summary>
        /// Constructor, maps the enum values to strings in the HealthResources class strings
        /// </summary>
        public HealthResourceMapping() {
            // The HealthResources property inside each lambda is read only when the base class
            // invokes that lambda, not when this line runs.
            Member(Health.Failed, c => c.DisplayName = HealthResources.FailedDisplayName);
            Member(Health.Degraded, c => c.DisplayName = HealthResources.DegradedDisplayName);
            Member(Health.FailedRedundancy, c => c.DisplayName = HealthResources.FailedRedundancyDisplayName);
            Member(Health.FailedRedundancyFailing, c => c.DisplayName = HealthResources.FailedRedundancyFailingDisplayName);
            Member(Health.Failing, c => c.DisplayName = HealthResources.FailingDisplayName);
            Member(Health.FailingRedundancy, c => c.DisplayName = HealthResources.FailingRedundancyDisplayName);
            Member(Health.Healthy, c => c.DisplayName = HealthResources.HealthyDisplayName);
            Member(Health.PendingFailure, c => c.DisplayName = HealthResources.PendingFailureDisplayName);
            Member(Health.RaidFailure, c => c.DisplayName = HealthResources.RaidFailureDisplayName);
            Member(Health.Rebuilding, c => c.DisplayName = HealthResources.RebuildingDisplayName);
            Member(Health.Replaced, c => c.DisplayName = HealthResources.ReplacedDisplayName);
            Member(Health.Unknown, c => c.DisplayName = HealthResources.UnknownDisplayName);
            // A new Health value needs its own Member call and HealthResources string here to get
            // a display name from this mapping.
            Member(Health.Stale, c => c.DisplayName = HealthResources.StaleDisplayName);
   
        }
    }
}
