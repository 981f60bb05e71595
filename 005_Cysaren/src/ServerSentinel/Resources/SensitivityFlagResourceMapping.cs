/*
 * Maps the Jam.Net.SensitivityFlag values to localized display names. The constructor passes each
 * of the five listed values to the inherited Member method, with a lambda that sets DisplayName
 * from the same-named SensitivityFlagResources property.
 */
using Jam.ResourceUtils;
using NHibernate;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'Sensitivity flag'
    /// </summary>
    public class SensitivityFlagResourceMapping : ResourceMapping<Jam.Net.SensitivityFlag> {

        public SensitivityFlagResourceMapping() {
            // Normal is registered first, then Confidential, Personal, Private and Secret; each
            // lambda reads its resource string only when it runs.
            Member(Jam.Net.SensitivityFlag.Normal, i => {
                    i.DisplayName = SensitivityFlagResources.Normal;
                });
            Member(Jam.Net.SensitivityFlag.Confidential, i => {
                    i.DisplayName = SensitivityFlagResources.Confidential;
                });
            Member(Jam.Net.SensitivityFlag.Personal, i => {
                    i.DisplayName = SensitivityFlagResources.Personal;
                });
            Member(Jam.Net.SensitivityFlag.Private, i => {
                    i.DisplayName = SensitivityFlagResources.Private;
                });
            Member(Jam.Net.SensitivityFlag.Secret, i => {
                    i.DisplayName = SensitivityFlagResources.Secret;
                });
        }
        
    }
}
