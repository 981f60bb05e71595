/*
 * Describes one filter on sensor data: which property to test, the operator, the value to compare
 * against, the value's Type, and Active and Suppress switches. It is a mutable property bag with
 * no validation or conversion of its own.
 */
using System;
using Cysaren.ServerSentinel.Conditions;

namespace Cysaren.ServerSentinel.Model
{
    public class SensorDataFilterObject
    {
        #region "Fields"
            /// <summary>
            /// The comparison value is always stored as text. ValueType is a separate field, and
            /// nothing here parses Value into that type or checks that they match.
            /// </summary>
            private string _value;
            private string _property;
            private ConditionOperator _operator;
            private bool _active;
            private Type _valueType;
            private bool _suppress;
        #endregion

        #region "Properties"
            public string Value
            {
                get { return this._value; }
                set { this._value = value; }
            }

            public string Property
            {
                get { return this._property; }
                set { this._property = value; }
            }

            /// <summary>
            /// Virtual, so a subclass can override it.
            /// </summary>
            public virtual ConditionOperator Operator
            {
                get { return _operator; }
                set
                {
                    // The equality check only skips a redundant store. No change notification is
                    // raised here.
                    if (_operator == value) return;
                    _operator = value;
                }
            }

            /// <summary>
            /// A new instance starts inactive and unsuppressed, because both flags default to false
            /// until set.
            /// </summary>
            public bool Active
            {
                get { return this._active; }
                set { this._active = value; }
            }

            public Type ValueType
            {
                get { return this._valueType; }
                set { this._valueType = value; }
            }

            public bool Suppress
            {
                get { return this._suppress; }
                set { this._suppress = value; }
            }
        #endregion
    }
}
