/*
 * A list of HardDiskInfo whose Add simply forwards to the base list.
 */
#region Using

using System.Collections.Generic;

#endregion Using

namespace Cysaren.ServerSentinel.Components
{
    public class HardDiskList : List<HardDiskInfo>
    {
        #region Methods...

        public new void Add(HardDiskInfo pItem)
        {
            base.Add(pItem);
        }

        #endregion Methods...
    }
}
