using Cysaren.ResourceUtils;
using Cysaren.Repository;
using NHibernate;
using Cysaren.Data.Repository;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'Priority flag'
    /// </summary>
    public class PriorityFlagResourceMapping : ResourceMapping<Net.PriorityFlag> {

        /// <summary>
        /// Registration runs from Lowest to Highest. Each member reads its text from
        /// PriorityFlagResources under a property of the same name, so renaming a member means
        /// renaming the resource entry too.
        /// </summary>
        public PriorityFlagResourceMapping() {
            Member(Net.PriorityFlag.Lowest, i => {
                    i.DisplayName = PriorityFlagResources.Lowest;
                });
            Member(Net.PriorityFlag.Low, i => {
                    i.DisplayName = PriorityFlagResources.Low;
                });
            Member(Net.PriorityFlag.Normal, i => {
                    i.DisplayName = PriorityFlagResources.Normal;
                });
            Member(Net.PriorityFlag.High, i => {
                    i.DisplayName = PriorityFlagResources.High;
                });
            Member(Net.PriorityFlag.Highest, i => {
                    // Any PriorityFlag member not listed in this constructor gets no localized
                    // display name from this mapping.
                    i.DisplayName = PriorityFlagResources.Highest;
                });
        }
        
    }
}
