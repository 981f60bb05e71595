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
        /// The values are object paths of the drive and the partition, which the provider returns
        /// as strings.
        /// </summary>
        [Key]
        public string Antecedent
        {
            get { return (string)GetValue(@"Antecedent"); }
        }

        [Key]
        public string Dependent
        {
            get { return (string)GetValue(@"Dependent"); }
        }
    }
}
