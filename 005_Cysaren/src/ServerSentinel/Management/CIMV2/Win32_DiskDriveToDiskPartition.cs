using System.Management;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Association linking a disk drive to a partition, keyed on both Antecedent and Dependent.
    /// </summary>
    [Namespace(@"ROOT\CIMV2")]
    public class Win32_DiskDriveToDiskPartition : WmiWrapperBase
    {
        public Win32_DiskDriveToDiskPartition(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>
        /// Unboxing to short succeeds only when GetValue returns an Int16; any other runtime type
        /// throws InvalidCastException.
        /// </summary>
        [Key]
        public short Antecedent
        {
            get { return (short)GetValue(@"Antecedent"); }
        }

        [Key]
        public short Dependent
        {
            get { return (short)GetValue(@"Dependent"); }
        }
    }
}
