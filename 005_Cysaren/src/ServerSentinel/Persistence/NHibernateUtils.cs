using System;
using System.Globalization;
using System.IO;
using System.Linq;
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

        /// <summary>
        ///   Gets the types of an assembly that can be loaded. A type whose dependencies are missing
        ///   (e.g. a WPF view where there is no WPF, as under Mono) is left out instead of failing
        ///   the whole lookup; mapped classes do not depend on such types.
        /// </summary>
        /// <param name = "pAssembly">The assembly.</param>
        /// <returns>The loadable types.</returns>
        public static Type[] GetLoadableTypes(Assembly pAssembly)
        {
            Type[] lTypes;

            try
            {
                lTypes = pAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException lException)
            {
                lTypes = lException.Types.Where(t => t != null).ToArray();
            }

            return lTypes.Where(IsLoadable).ToArray();
        }

        /// <summary>
        ///   A type that was found can still fail to load once its fields or interfaces are
        ///   inspected; the interface test below loads them.
        /// </summary>
        private static bool IsLoadable(Type pType)
        {
            try
            {
                typeof(IDisposable).IsAssignableFrom(pType);
                return true;
            }
            catch (TypeLoadException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }

        #endregion
    }
}
