/*
 * Maps the eight IMAP sensor data values to database columns with NHibernate's union-subclass
 * strategy, where each concrete class gets its own table.
 */
using System;
using System.CodeDom.Compiler;
using System.Resources;
using Jam.Observables;
using Jam.ResourceUtils;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    public class ImapSensorDataMapping : UnionSubclassMapping<ImapSensorData>
    {
        public ImapSensorDataMapping()
        {
            this.Property( x => x.FolderMaxMessages );
            this.Property( x => x.FolderMaxStorage );
            this.Property( x => x.FolderMessages );
            // Only the two string columns get an explicit length: Int16.MaxValue / 64 is 32767 /
            // 64 = 511 with integer division.
            this.Property( x => x.FolderQuotaRootName, x => x.Length( Int16.MaxValue / 64 ) );
            this.Property( x => x.FolderStorage );
            this.Property( x => x.MessagesCountUnseen );
            this.Property( x => x.MessagesTotalSize );
            this.Property( x => x.SubscribedFolders, x => x.Length( Int16.MaxValue / 64 ) );
        }
    }
}
