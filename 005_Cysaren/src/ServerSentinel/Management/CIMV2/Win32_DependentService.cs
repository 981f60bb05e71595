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
        /// The values are cast to short, so GetValue has to return a boxed Int16; any other type
        /// makes the cast throw.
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

        public ushort TypeOfDependency
        {
            get { return (ushort)GetValue(@"TypeOfDependency"); }
        }
    }
}
