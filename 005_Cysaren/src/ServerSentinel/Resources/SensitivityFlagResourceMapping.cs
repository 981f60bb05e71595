using Cysaren.ResourceUtils;
using Cysaren.Repository;
using NHibernate;
using Cysaren.Data.Repository;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'Sensitivity flag'
    /// </summary>
    public class SensitivityFlagResourceMapping : ResourceMapping<Net.SensitivityFlag> {

        /// <summary>
        /// Each SensitivityFlag member is paired with the SensitivityFlagResources property of the
        /// same name. A resource property that is renamed or removed breaks this constructor at
        /// compile time.
        /// </summary>
        public SensitivityFlagResourceMapping() {
            Member(Net.SensitivityFlag.Normal, i => {
                    i.DisplayName = SensitivityFlagResources.Normal;
                });
            Member(Net.SensitivityFlag.Confidential, i => {
                    i.DisplayName = SensitivityFlagResources.Confidential;
                });
            Member(Net.SensitivityFlag.Personal, i => {
                    i.DisplayName = SensitivityFlagResources.Personal;
                });
            Member(Net.SensitivityFlag.Private, i => {
                    i.DisplayName = SensitivityFlagResources.Private;
                });
            // Secret is the last registered value. Any member added to SensitivityFlag needs a
            // matching resource entry and Member call.
            Member(Net.SensitivityFlag.Secret, i => {
                    i.DisplayName = SensitivityFlagResources.Secret;
                });
        }
        
    }
}
