/*
 * Wraps one ROOT\WMI MSStorageDriver_FailurePredictThresholds instance; properties unbox values
 * read through GetValue, InstanceName is the key, and VendorSpecific is returned as raw bytes.
 */
using System.Management;

namespace Cysaren.ServerSentinel.Management.WMI
{
   [Namespace(@"ROOT\WMI")]
   public class MSStorageDriver_FailurePredictThresholds: WmiWrapperBase
   {
      public MSStorageDriver_FailurePredictThresholds(ManagementBaseObject pManagementObject, WmiSession pSession):
         base(pManagementObject, pSession)
      {
      }

      public bool Active => (bool)GetValue("Active");
      [Key]
      public string InstanceName => (string)GetValue("InstanceName");
      public byte[] VendorSpecific => (byte[])GetValue("VendorSpecific");
   }
}
