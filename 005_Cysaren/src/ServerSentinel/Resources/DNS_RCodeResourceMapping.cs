using LumiSoft.Net.DNS;
using Cysaren.ServerSentinel.Resources;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Resources
{
    /// <summary>
    /// The <see cref="DNS_RCode"/> specific implementation of the attribute mapping.
    /// </summary>
    public class DNS_RCodeResourceMapping : ResourceMapping<DNS_RCode>
    {
        /// <summary>Initializes a new instance of the <see cref="DNS_RCodeResourceMapping"/>.
        /// </summary>
        /// <remarks>
        /// See <see cref="ResourceMapping"/> for more details about string keys generation.
        /// </remarks>
        public DNS_RCodeResourceMapping()
        {
            // The enum member spelling FORMAT_ERRROR comes from LumiSoft.Net and has to match it
            // exactly; the resource key is spelled FORMAT_ERROR.
            Member(DNS_RCode.FORMAT_ERRROR, i => i.DisplayName = DNS_RCodeResources.FORMAT_ERROR);
            Member(DNS_RCode.NAME_ERROR, i => i.DisplayName = DNS_RCodeResources.NAME_ERROR);
            Member(DNS_RCode.NOT_IMPLEMENTED, i => i.DisplayName = DNS_RCodeResources.NOT_IMPLEMENTED);
            // Each answer code maps to a localized display name. A code that is not listed here
            // has no mapped name.
            Member(DNS_RCode.NO_ERROR, i => i.DisplayName = DNS_RCodeResources.NO_ERROR);
            Member(DNS_RCode.REFUSED, i => i.DisplayName = DNS_RCodeResources.REFUSED);
            Member(DNS_RCode.SERVER_FAILURE, i => i.DisplayName = DNS_RCodeResources.SERVER_FAILURE);
        }
    }
}
