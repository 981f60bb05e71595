using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Describes a sensor data class that is generated at run time: its name, base type and
    /// properties, and the texts shown for each property.
    /// </summary>
    public interface IClassSpecifier
    {
        /// <summary>
        /// Name of the generated class without namespace.
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// Namespace of the generated class.
        /// </summary>
        string TypeNamespace { get; }

        /// <summary>
        /// Namespace and name of the generated class; the key under which it is registered.
        /// </summary>
        string TypeNameFull { get; }

        /// <summary>
        /// Base class of the generated class; null means SensorData.
        /// </summary>
        Type BaseType { get; set; }

        /// <summary>
        /// The assembly holding the generated class, set once it is compiled.
        /// </summary>
        Assembly Assembly { get; set; }

        /// <summary>
        /// One entry per generated property.
        /// </summary>
        IEnumerable<PropDef> PropertyDefinitionData { get; }

        string DisplayNameOf(PropDef pPropertyDefinition);

        string DescriptionOf(PropDef pPropertyDefinition);
    }
}
