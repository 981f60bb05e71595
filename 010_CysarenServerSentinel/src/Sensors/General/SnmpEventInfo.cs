/*
 * Carries the data of one received SNMP trap as plain mutable properties: the variable list, trap
 * type, generic trap kind, v1 enterprise, v2 specific value and source IP address. Nothing is
 * validated, the constructor just assigns each field, and Result never returns null.
 */
using System.Collections.Generic;
using System.Windows;

using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.SNMP.Enum;

namespace Cysaren.ServerSentinel.Sensors.General {
    public class SnmpEventInfo {

        private IList<TrapData> m_Result;
        public IList<TrapData> Result {
            // Creates an empty list on demand, so a read after Result is set to null returns a
            // fresh empty list instead of null.
            get {
                if(m_Result == null) {
                    m_Result = new List<TrapData>();
                }
                return m_Result;
            }
            set {
                m_Result = value;
            }
        }

        private GenericTrap m_Generic;
        public GenericTrap Generic {
            get { return m_Generic; }
            set { m_Generic = value; }
        }

        private string m_V2Specific;
        public string V2Specific {
            get { return m_V2Specific; }
            set { m_V2Specific = value; }
        }

        private string m_V1Enterprise;
        public string V1Enterprise {
            get { return m_V1Enterprise; }
            set { m_V1Enterprise = value; }
        }

        private string m_IPSource;
        public string IPSource {
            get { return m_IPSource; }
            set { m_IPSource = value; }
        }

        private TrapType m_TrapType;
        public TrapType TrapType {
            get { return m_TrapType; }
            set { m_TrapType = value; }
        }

        public SnmpEventInfo() {
        }

        /// <summary>
        /// The pV1Specific argument is stored as V1Enterprise, and a null pResultList becomes an
        /// empty list on the first read of Result.
        /// </summary>
        public SnmpEventInfo(IList<TrapData> pResultList, TrapType pTrapType, string pV1Specific, string pV2Specific, GenericTrap pGeneric, string pSource) :this() {
            Result = pResultList;
            TrapType = pTrapType;
            V1Enterprise = pV1Specific;
            V2Specific = pV2Specific;
            Generic = pGeneric;
            IPSource = pSource;
        }

    }

}
