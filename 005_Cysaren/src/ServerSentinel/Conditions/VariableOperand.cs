/*
 * Represents an operand whose value is not stored but looked up by variable name through a
 * caller-supplied callback each time it is read. Its text form wraps the name in braces. Equality
 * and hashing go by the name alone.
 */
using System;

namespace Cysaren.ServerSentinel.Conditions
{
    public class VariableOperand : IOperand, IEquatable<VariableOperand>
    {
        #region Properties
        private readonly string mVarName;

        /// <summary>
        /// Gets the variable.
        /// </summary>
        /// <value>The variable.</value>
        public string Variable
        {
            get { return mVarName; }
        }
        #endregion

        #region Constructors
        public VariableOperand(string pVariable)
        {
            mVarName = pVariable;
        }
        #endregion

        #region Equality
        public bool Equals(VariableOperand pOther)
        {
            // Names are compared ordinally and case-sensitively, and two operands with null names
            // are equal.
            return null != pOther
                   && (ReferenceEquals(this, pOther) || string.Equals(Variable, pOther.Variable));
        }

        public override bool Equals(object pObject)
        {
            return null != pObject
                   && (ReferenceEquals(this, pObject)
                       || (pObject.GetType() == GetType()
                           && Equals((VariableOperand) pObject)));
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0, in line with Equals treating two null names as equal.
            return (Variable != null) ? Variable.GetHashCode() : 0;
        }
        #endregion

        #region IOperand Member

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="pVariableCallback">The variable callback.</param>
        /// <returns></returns>
        public object GetValue(Func<string, object> pVariableCallback)
        {
            if (null == pVariableCallback)
                throw new ArgumentNullException("pVariableCallback");

            // The result is whatever the callback returns for the name, so the same operand can
            // give different values on each call.
            return pVariableCallback(Variable);
        }
        #endregion

        #region Overrides of Object
        public override string ToString()
        {
            // A name X is written as "{X}", and a null name gives "{}".
            return "{" + Variable + "}";
        }
        #endregion
    }
}
