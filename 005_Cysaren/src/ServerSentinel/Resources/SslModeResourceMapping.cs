/*
 * Maps LumiSoft.Net.SslMode values to localized display names. The constructor registers None, TLS
 * and SSL through the inherited Member method, each with a lambda that sets DisplayName from the
 * matching SslModeResources property.
 */
using Jam.ResourceUtils;
using NHibernate;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'SSL mode'
    /// </summary>
    public class SslModeResourceMapping : ResourceMapping<LumiSoft.Net.SslMode> {

        public SslModeResourceMapping() {
            Member(LumiSoft.Net.SslMode.None, i => {
                    i.DisplayName = SslModeResources.None;
                });
            Member(LumiSoft.Net.SslMode.TLS, i => {
                    i.DisplayName = SslModeResources.TLS;
                });
            Member(LumiSoft.Net.SslMode.SSL, i => {
                    i.DisplayName = SslModeResources.SSL;
                });
        }
        
    }
}
