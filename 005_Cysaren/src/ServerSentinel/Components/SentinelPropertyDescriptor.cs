/*
 * Describes each property in the sentinel property grid with an empty category. Properties of
 * classes derived from SensorData are read-only, and all others keep the base read-only flag.
 */
using System;
using System.ComponentModel;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Components {
    public class SentinelPropertyDescriptor : Jam.ComponentModel.ResourceAwarePropertyDescriptor {
        public SentinelPropertyDescriptor(PropertyDescriptor pPropertyDescriptor, Type pOwnerType)
            : base(pPropertyDescriptor, pOwnerType) {
        }

        public override string Category {
            get {
                if (this.ComponentType == typeof (SensorData)) {
                    return "";
                }

                return "";
            }
        }

        public override bool IsReadOnly {
            get {
                // IsSubclassOf is false for SensorData itself, so a SensorData component falls
                // through to the base value.
                if (this.ComponentType.IsSubclassOf(typeof (SensorData))) {
                    return true;
                }

                return base.IsReadOnly;
            }
        }
    }
}
