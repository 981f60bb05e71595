/*
 * Looks up MIB definitions by object identifier in the library's loaded MIB repository, which is
 * read once when each instance is created. Each method does the same lookup and returns null when
 * the identifier has no definition.
 */
using System.Windows;

using Cysaren.DataModel;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.SNMP.MIB;

namespace Cysaren.ServerSentinel.Sensors.General {
    public class MibAccessRepository : IMibAccess {
        private readonly MibRepository m_MibTable = Cysaren.ServerSentinel.NetworkLibrary.LoadedMibRepository;

        public string GetNameByOid(string pOid) {
            MibDefinition mibDefinition = m_MibTable.GetOrNull(pOid);
            if(mibDefinition == null) {
                return null;
            }
            return mibDefinition.Name;
        }

        public string GetDescriptionByOid(string pOid) {
            MibDefinition mibDefinition = m_MibTable.GetOrNull(pOid);
            if(mibDefinition == null) {
                return null;
            }
            return mibDefinition.Description;
        }
        
        public string GetAccessByOid(string pOid) {
            MibDefinition mibDefinition = m_MibTable.GetOrNull(pOid);
            if(mibDefinition == null) {
                return null;
            }
            // Access comes back as its display name text, not as the enum value.
            return mibDefinition.Access.GetDisplayName();
        }

    }

}
