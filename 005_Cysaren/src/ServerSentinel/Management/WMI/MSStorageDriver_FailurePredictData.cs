/*
 * Wraps one ROOT\WMI MSStorageDriver_FailurePredictData instance; each property reads its named
 * value through GetValue and unboxes it, InstanceName is the key, and VendorSpecific stays an
 * unparsed byte array.
 */
using System.Management;

namespace Cysaren.ServerSentinel.Management.WMI
{
   [Namespace(@"ROOT\WMI")]
   public class MSStorageDriver_FailurePredictData: WmiWrapperBase
   {
      public MSStorageDriver_FailurePredictData(ManagementBaseObject pManagementObject, WmiSession pSession):
         base(pManagementObject, pSession)
      {
      }

      public bool Active => (bool)GetValue("Active");
      [Key]
      public string InstanceName => (string)GetValue("InstanceName");
      public uint Length => (uint)GetValue("Length");
      public byte[] VendorSpecific => (byte[])GetValue("VendorSpecific");
   }
}
