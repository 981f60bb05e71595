using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Cysaren.ServerSentinel.Configuration;
using NHibernate.Cfg.MappingSchema;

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
        ///   Removes the empty table and column names from a compiled by-code mapping, so NHibernate
        ///   uses its default names there. The code hides some of these names (pg.ihs), and a hidden
        ///   name reads as an empty string, which NHibernate would reject.
        /// </summary>
        /// <param name = "pMapping">The compiled mapping.</param>
        /// <returns>The same mapping.</returns>
        public static HbmMapping WithoutEmptyNames(HbmMapping pMapping)
        {
            foreach (var lItem in pMapping.Items ?? new object[0])
            {
                var lClass = lItem as HbmClass;
                var lUnionSubclass = lItem as HbmUnionSubclass;
                var lJoinedSubclass = lItem as HbmJoinedSubclass;

                if (lClass != null)
                {
                    if (lClass.table == string.Empty)
                        lClass.table = null;
                    ClearEmptyColumns(lClass.Items);
                }
                else if (lUnionSubclass != null)
                {
                    if (lUnionSubclass.table == string.Empty)
                        lUnionSubclass.table = null;
                    ClearEmptyColumns(lUnionSubclass.Items);
                }
                else if (lJoinedSubclass != null)
                {
                    if (lJoinedSubclass.table == string.Empty)
                        lJoinedSubclass.table = null;
                    ClearEmptyColumns(lJoinedSubclass.Items);
                }
            }

            return pMapping;
        }

        private static void ClearEmptyColumns(object[] pItems)
        {
            foreach (var lProperty in (pItems ?? new object[0]).OfType<HbmProperty>())
            {
                if (lProperty.column == string.Empty)
                    lProperty.column = null;

                if (lProperty.Items != null && lProperty.Items.OfType<HbmColumn>().Any(c => string.IsNullOrEmpty(c.name)))
                    lProperty.Items = lProperty.Items.Where(c => !(c is HbmColumn) || !string.IsNullOrEmpty(((HbmColumn) c).name)).ToArray();

                if (lProperty.Items != null && lProperty.Items.Length == 0)
                    lProperty.Items = null;
            }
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
        ///   inspected; the interface test below loads them, then the fields' types and the type
        ///   arguments of a generic base (e.g. the class a resource mapping describes).
        /// </summary>
        private static bool IsLoadable(Type pType)
        {
            try
            {
                foreach (Type lType in new[] { pType }.Concat(pType.BaseType?.GetGenericArguments() ?? Type.EmptyTypes))
                {
                    typeof(IDisposable).IsAssignableFrom(lType);
                    lType.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Select(f => f.FieldType).ToList();
                }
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
