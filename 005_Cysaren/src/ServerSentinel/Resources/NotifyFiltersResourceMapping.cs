/*
 * Gives display names to the System.IO.NotifyFilters values, the kinds of file system change a
 * watcher can report. The constructor passes each flag with a lambda to the inherited Member
 * method, and the lambda sets DisplayName from the same-named NotifyFiltersResources property.
 * Each of the eight single flags is registered once.
 */
using System.IO;
using Jam.ResourceUtils;
using NHibernate;
using Cysaren.Data;
using System.Resources;

namespace Cysaren.ServerSentinel.Resources {
    /// <summary>
    /// Сопоставление ресурсов значений перечисления 'Notify filters'
    /// </summary>
    public class NotifyFiltersResourceMapping : ResourceMapping<NotifyFilters> {

        /// <summary>
        /// NotifyFilters is a flags enum, so a combined value such as FileName | LastWrite (1 | 16
        /// = 17) has no entry of its own here; only the single-bit members are listed.
        /// </summary>
        public NotifyFiltersResourceMapping() {
            Member(System.IO.NotifyFilters.Attributes, i => {
                    i.DisplayName = NotifyFiltersResources.Attributes;
                });
            Member(System.IO.NotifyFilters.CreationTime, i => {
                    i.DisplayName = NotifyFiltersResources.CreationTime;
                });
            Member(System.IO.NotifyFilters.DirectoryName, i => {
                    i.DisplayName = NotifyFiltersResources.DirectoryName;
                });
            Member(System.IO.NotifyFilters.FileName, i => {
                    i.DisplayName = NotifyFiltersResources.FileName;
                });
            Member(System.IO.NotifyFilters.LastAccess, i => {
                    i.DisplayName = NotifyFiltersResources.LastAccess;
                });
            Member(System.IO.NotifyFilters.LastWrite, i => {
                    i.DisplayName = NotifyFiltersResources.LastWrite;
                });
            Member(System.IO.NotifyFilters.Security, i => {
                    i.DisplayName = NotifyFiltersResources.Security;
                });
            Member(System.IO.NotifyFilters.Size, i => {
                    i.DisplayName = NotifyFiltersResources.Size;
                });
        }
        
    }
}
