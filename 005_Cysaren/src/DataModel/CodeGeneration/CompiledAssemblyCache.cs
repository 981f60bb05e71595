using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Keeps the in-memory assemblies of generated sensor data classes. They have no file, so
    /// the cache answers the AppDomain's assembly resolution for them (deserialization and
    /// NHibernate look types up by assembly-qualified name).
    /// </summary>
    public sealed class CompiledAssemblyCache
    {
        private readonly Dictionary<string, Assembly> mAssemblies = new Dictionary<string, Assembly>();

        public CompiledAssemblyCache()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        /// <summary>
        /// Registers the assembly of the generated type with the given full name; a later
        /// compilation of the same type replaces the earlier one.
        /// </summary>
        public void Register(string pTypeNameFull, Assembly pAssembly)
        {
            if (pTypeNameFull == null) throw new ArgumentNullException(nameof(pTypeNameFull));
            if (pAssembly == null) throw new ArgumentNullException(nameof(pAssembly));

            lock (mAssemblies)
                mAssemblies[pTypeNameFull] = pAssembly;
        }

        /// <summary>
        /// The assembly registered for the type name, or null.
        /// </summary>
        public Assembly this[string pTypeNameFull]
        {
            get
            {
                lock (mAssemblies)
                    return mAssemblies.TryGetValue(pTypeNameFull, out var lAssembly) ? lAssembly : null;
            }
        }

        private Assembly OnAssemblyResolve(object pSender, ResolveEventArgs pArgs)
        {
            lock (mAssemblies)
                return mAssemblies.Values.LastOrDefault(a => string.Equals(a.FullName, pArgs.Name, StringComparison.Ordinal));
        }
    }
}
