/*
 * Holds a named regular expression as a data-contract object with value equality over its two
 * strings. Both setters pass the incoming value through Truncate with a limit of 1024, and Equals
 * and GetHashCode read the same two backing fields, so equal instances hash alike.
 */
using System;
using System.Runtime.Serialization;
using Cysaren.ExtensionMethods;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public class HttpSensorRegularExpression
    {
        private string name;
        private string regex;

        [DataMember]
        public virtual string Name
        {
            get { return name; }
            set { name = value.Truncate(1024); }
        }

        [DataMember]
        public virtual string RegularExpression
        {
            get { return regex; }
            set { regex = value.Truncate(1024); }
        }

        /// <summary>
        /// Compares both strings ordinally; pOther is not null-checked here, so callers go through
        /// Equals(object), which rejects null and other runtime types first.
        /// </summary>
        protected bool Equals(HttpSensorRegularExpression pOther)
        {
            return
                string.Equals(name, pOther.name) &&
                string.Equals(regex, pOther.regex);
        }

        public override bool Equals(object pObject)
        {
            if (pObject == null)
                return false;

            if (ReferenceEquals(this, pObject))
                return true;

            // Requires the exact runtime type, so a subclass instance never equals a base instance
            // even with identical strings.
            if (pObject.GetType() != GetType())
                return false;

            return Equals((HttpSensorRegularExpression)pObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null string contributes 0; unchecked lets the multiplication by 397 wrap
                // instead of throwing on overflow.
                return ((name != null ? name.GetHashCode() : 0) * 397)
                    ^ (regex != null ? regex.GetHashCode() : 0);
            }
        }
    }
}
