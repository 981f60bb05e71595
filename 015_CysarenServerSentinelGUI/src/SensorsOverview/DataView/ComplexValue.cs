/*
 * Holds one immutable reading: an optional value, an optional raw value and an optional unit enum,
 * plus the unit's runtime enum type taken when it is built; Empty leaves all of these null.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    public class ComplexValue
    {
        public static ComplexValue Empty { get; } =
            new ComplexValue(null, null, null);

        private readonly double? _rawValue;

        private readonly Enum _unit;

        private readonly Type _unitType;

        private readonly double? _value;

        public ComplexValue(double? pValue, double? pRawValue, Enum pUnit)
        {
            this._rawValue = pRawValue;
            this._value = pValue;
            this._unit = pUnit;

            // Without a unit there is no type to read, so _unitType stays null and UnitType
            // returns null.
            if(pUnit != null)
            {
                this._unitType = pUnit.GetType();
            }
        }

        public double? RawValue => this._rawValue;

        public Enum Unit => this._unit;

        public Type UnitType => this._unitType;

        public double? Value => this._value;
    }
}
