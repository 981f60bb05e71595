/*
 * Offers one shared instance that forwards each OID lookup for a name, a description or an access
 * value to a MibAccessRepository it creates once.
 */
namespace Cysaren.ServerSentinel.Sensors.General
{
    using System;
    using Briderix.Snmp;

    public class MIBAccess : IMibAccess
    {
        /// <summary>
        /// With PublicationOnly, concurrent first reads may each construct an instance, but only
        /// one is published and returned to all callers.
        /// </summary>
        private static readonly Lazy<MIBAccess> sLazy = new Lazy<MIBAccess>(() => new MIBAccess(), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        private readonly IMibAccess mMibAccess;

        private MIBAccess()
        {
            this.mMibAccess = new MibAccessRepository();
        }

        public static MIBAccess Instance
        {
            get
            {
                return sLazy.Value;
            }
        }

        public string GetNameByOid(string pOid)
        {
            return this.mMibAccess.GetNameByOid(pOid);
        }

        public string GetDescriptionByOid(string pOid)
        {
            return this.mMibAccess.GetDescriptionByOid(pOid);
        }

        public string GetAccessByOid(string pOid)
        {
            return this.mMibAccess.GetAccessByOid(pOid);
        }
    }
}
