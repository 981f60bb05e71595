using System.Management;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Association between services. Antecedent and Dependent are keys, so both are needed to
    /// identify an instance.
    /// </summary>
    [Namespace(@"ROOT\CIMV2")]
    public class Win32_DependentService : WmiWrapperBase
    {
        public Win32_DependentService(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>
        /// The values are object paths of the two services, which the provider returns as strings.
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

        public ushort TypeOfDependency
        {
            get { return (ushort)GetValue(@"TypeOfDependency"); }
        }
    }
}
