/*
 * Detects which Windows release runs on a local or remote host. The constructor queries
 * Win32_OperatingSystem over WMI for the version string and product type, then parses the version.
 * GetVersion uses the product type to choose the server or the workstation table, and that table
 * maps the major and minor numbers to an OSVersion value. The results are exposed as read-only
 * properties, and CurrentOS is built lazily from PlatformId and Version.
 */
namespace Cysaren.ServerSentinel.Configuration
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Linq;
    using global::System.Management;
    using Cysaren.ServerSentinel.Management;
    using Cysaren.ServerSentinel.Management.CIMV2;
    using Cysaren.ServerSentinel.Net;
    public class OperatingSystemEx
    {
        public OperatingSystemEx(String pHost, Credential pCredential)
        {
            // This is set before the query, so it holds even when the constructor returns early.
            PlatformId = PlatformID.Win32NT;
            // A null or empty host means the local machine.
            if (String.IsNullOrEmpty(pHost)) pHost = "localhost";
            // A UNC-style prefix is dropped, so "\\host" and "host" reach WmiSession as the same
            // name.
            if (pHost.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase)) pHost = pHost.Substring(2);

            var client = new WmiSession(pHost, pCredential);
            // Only Version and ProductType are selected, and only the first row returned is used.
            var os = client.Query<Win32_OperatingSystem>()
                .Select(o => o.Version, o => o.ProductType)
                .FirstOrDefault();

            OsType = os.ProductType;
            // When the version string does not parse, m_Version stays null and OSVersion keeps the
            // enum's default value, because the mapping is skipped.
            if (!Version.TryParse(os.Version, out m_Version)) return;

            // For example, "10.0.19045" on a workstation gives Major 10 and Minor 0, which maps to
            // Windows10; the same string on a server gives Unknown, because the server table has
            // no 10.0 case.
            OSVersion = GetVersion(OsType, m_Version);
        }

        /// <summary>
        /// Any other defined product type, such as a domain controller, is read as a server; an
        /// undefined value throws InvalidEnumArgumentException.
        /// </summary>
        private static OSVersion GetVersion(ProductType p, Version v)
        {
            switch (p)
            {                
                case ProductType.Server: return GetServerVersion(v);
   
                case ProductType.WorkStation: return GetWorkstationVersion(v);
                default:
                    if (Enum.IsDefined(typeof(ProductType), p)) return GetServerVersion(v);
                    throw new InvalidEnumArgumentException(@"Invalid product type.", (int)p, typeof(ProductType));
            }
        }

        /// <summary>
        /// Only Major and Minor are compared, so build and revision numbers never change the
        /// result.
        /// </summary>
        private static OSVersion GetServerVersion(Version v)
        {
            if (v.Major == 5 && v.Minor == 2) { return OSVersion.WindowsServer2003; }
            if (v.Major == 6 && v.Minor == 0) { return OSVersion.WindowsServer2008; }
            if (v.Major == 6 && v.Minor == 1) { return OSVersion.WindowsServer2008R2; }
            if (v.Major == 6 && v.Minor == 2) { return OSVersion.WindowsServer2012; }
            if (v.Major == 6 && v.Minor == 3) { return OSVersion.WindowsServer2012R2; }

            return OSVersion.Unknown;
        }

        /// <summary>
        /// Here 5.2 means XP x64, while the server table reads 5.2 as Server 2003, so the product
        /// type must decide which table is used.
        /// </summary>
        private static OSVersion GetWorkstationVersion(Version v)
        {
            if (v.Major == 5 && v.Minor == 1) { return OSVersion.WindowsXP; }
            if (v.Major == 5 && v.Minor == 2) { return OSVersion.WindowsXPx64; }
            if (v.Major == 6 && v.Minor == 0) { return OSVersion.WindowsVista; }
            if (v.Major == 6 && v.Minor == 1) { return OSVersion.Windows7; }
            if (v.Major == 6 && v.Minor == 2) { return OSVersion.Windows8; }
            if (v.Major == 6 && v.Minor == 3) { return OSVersion.Windows81; }
            if (v.Major == 10 && v.Minor == 0) { return OSVersion.Windows10; }
            return OSVersion.Unknown;
        }

        /// <summary>
        /// The value is created on first read and cached; the setter replaces the cached value.
        /// </summary>
        public OperatingSystem CurrentOS { get { return operatingSystem ?? (operatingSystem = new OperatingSystem(PlatformId, Version)); } set { operatingSystem = value; } }
        public ProductType OsType { get; private set; }
        public OSVersion OSVersion { get; private set; }
        public PlatformID PlatformId { get; private set; }
        private readonly Version m_Version;
        public Version Version { get { return m_Version; } }

        private OperatingSystem operatingSystem;
    }
}
