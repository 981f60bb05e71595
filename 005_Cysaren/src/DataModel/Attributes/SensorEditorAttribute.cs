using System;
using System.Collections.Generic;
using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    ///   Use this attribute to specify a custom editor type for a sensor class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SensorEditorAttribute : Attribute
    {
        /// <summary>
        /// Shared cache of one editor instance per editor type, created lazily. Access is not
        /// synchronized.
        /// </summary>
        private static Dictionary<Type, IEditSentinelObject<Sensor>> editors;
        private readonly Type _type;

        private static Dictionary<Type, IEditSentinelObject<Sensor>> Editors
        {
            get { return editors ?? (editors = new Dictionary<Type, IEditSentinelObject<Sensor>>()); }
        }

        /// <summary>
        ///   Default constructor.
        /// </summary>
        /// <param name="editorType"> Specify the type of the editor </param>
        /// <exception cref="System.ArgumentException"> Thrown when editor type does not implement the IEditSentinelObject interface </exception>
        public SensorEditorAttribute(Type editorType)
        {
            if (!typeof (IEditSentinelObject<Sensor>).IsAssignableFrom(editorType))
            {
                throw new ArgumentException("Invalid Editor type");
            }

            _type = editorType;
        }

        /// <summary>
        ///   Retrieves the type of the editor
        /// </summary>
        public Type EditorType
        {
            get { return _type; }
        }

        /// <summary>
        ///   Retrieves an instance to the editor the attribute points to
        /// </summary>
        public IEditSentinelObject<Sensor> Editor
        {
            // The first read creates the editor through its public parameterless constructor and
            // caches it. Later reads for the same type return that same instance. A type without
            // such a constructor fails here.
            get
            {
                if (!Editors.ContainsKey(EditorType))
                {
                    var result = (IEditSentinelObject<Sensor>) EditorType.GetConstructor(new Type[0]).Invoke(new object[0]);
                    Editors.Add(EditorType, result);
                    return result;
                }
                return Editors[EditorType];
            }
        }
    }
}
