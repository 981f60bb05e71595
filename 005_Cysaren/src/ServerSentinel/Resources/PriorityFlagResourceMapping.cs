/*
 * Maps the Jam.Net.PriorityFlag values to localized display names. For each of the five listed
 * values, the constructor gives the inherited Member method a lambda that copies the matching
 * PriorityFlagResources string into DisplayName.
 */
using Jam.ResourceUtils;
using NHibernate;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'Priority flag'
    /// </summary>
    public class PriorityFlagResourceMapping : ResourceMapping<Jam.Net.PriorityFlag> {

        public PriorityFlagResourceMapping() {
            // Entries run from Lowest to Highest, and each lambda reads its resource property only
            // when it is invoked.
            Member(Jam.Net.PriorityFlag.Lowest, i => {
                    i.DisplayName = PriorityFlagResources.Lowest;
                });
            Member(Jam.Net.PriorityFlag.Low, i => {
                    i.DisplayName = PriorityFlagResources.Low;
                });
            Member(Jam.Net.PriorityFlag.Normal, i => {
                    i.DisplayName = PriorityFlagResources.Normal;
                });
            Member(Jam.Net.PriorityFlag.High, i => {
                    i.DisplayName = PriorityFlagResources.High;
                });
            Member(Jam.Net.PriorityFlag.Highest, i => {
                    i.DisplayName = PriorityFlagResources.Highest;
                });
        }
        
    }
}
