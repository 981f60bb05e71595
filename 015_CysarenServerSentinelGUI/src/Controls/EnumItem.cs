/*
 * Exposes one enum value's flag state as a bindable boolean: IsFlagSet reads and writes through
 * GetFunc and SetFunc, so both must be assigned before use.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class EnumItem
    {
        public string DisplayName { get; internal set; }
        public Enum EnumValue { get; internal set; }
        public Func<Enum, bool> GetFunc { get; internal set; }
        public bool IsFlagSet
        {
            get { return GetFunc.Invoke(EnumValue); }
            set { SetFunc.Invoke(EnumValue, value); }
        }
        public Action<Enum, bool> SetFunc { get; internal set; }
    }
}
