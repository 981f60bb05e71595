using System;
using Cysaren.ServerSentinel.Conditions;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    /// <summary>
    /// An editor of one criterion of a condition: a single comparison or a group of criteria.
    /// </summary>
    public abstract class CriterionControlBase : ControlBase
    {
        private readonly Type m_DataType;

        protected CriterionControlBase(Type pDataType)
        {
            m_DataType = pDataType;
        }

        /// <summary>
        /// The sensor data type whose properties the criterion compares.
        /// </summary>
        public Type DataType => m_DataType;

        /// <summary>
        /// The criterion as the editor shows it now.
        /// </summary>
        public abstract Criterion ToCriterion();
    }
}
