using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    ///   Helpers around the NHibernate mapping files.
    /// </summary>
    public static class NHibernateUtils
    {
        #region Methods

        /// <summary>
        ///   Gets the path of the hbm.xml file that holds the attribute mappings of an assembly.
        ///   The name carries the module version id of the assembly, so every build of the
        ///   assembly gets its own file and a file of an older build is never reused.
        /// </summary>
        /// <param name = "pAssembly">The mapped assembly.</param>
        /// <returns>The full path of the mapping file.</returns>
        public static string GetMappingPath(Assembly pAssembly)
        {
            if (pAssembly == null)
                throw new ArgumentNullException("pAssembly");

            var lDirectory = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "Mappings");

            Directory.CreateDirectory(lDirectory);

            var lFileName = string.Format(CultureInfo.InvariantCulture, "{0}.{1:N}.hbm.xml", pAssembly.GetName().Name, pAssembly.ManifestModule.ModuleVersionId);

            return Path.Combine(lDirectory, lFileName);
        }

        #endregion
    }
}
