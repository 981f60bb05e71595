/*
 * Wraps one enum value with a display name and a description for use as a list item. Equality and
 * hashing look only at the enum value, so two wrappers of the same member compare equal even when
 * their names differ.
 */
using Cysaren.ExtensionMethods;

using System;

namespace Cysaren.ServerSentinel.Behaviors
{
    public class EnumMemberInfo
    {
        #region Construction

        /// <summary>
        /// Leaves both names null, so ToString falls back to the enum member's own name.
        /// </summary>
        public EnumMemberInfo(Enum pEnumMember)
            : this(pEnumMember, null, null)
        {}

        public EnumMemberInfo(Enum pEnumMember, string pDisplayName, string pDescription)
        {
            DisplayName = pDisplayName;
            Description = pDescription;
            EnumMember = pEnumMember;
        }

        #endregion

        #region Properties

        public string Description { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Typed as object, so the enum is stored boxed. object.Equals on two boxed enums compares
        /// both type and value.
        /// </summary>
        public object EnumMember { get; private set; }

        #endregion

        #region Methods

        protected bool Equals(EnumMemberInfo pOther)
        {
            return Equals(EnumMember, pOther.EnumMember);
        }

        public override bool Equals(object pObject)
        {
            if (pObject == null)
				return false;
			if (ReferenceEquals(this, pObject))
				return true;
			// Requires an exact type match, so an instance of a derived class never equals a base
			// instance.
			if (pObject.GetType() != GetType())
				return false;
            return Equals((EnumMemberInfo)pObject);
        }

        public override int GetHashCode()
        {
            return EnumMember != null ? EnumMember.GetHashCode() : 0;
        }

        public override string ToString()
        {
            // A null or empty DisplayName falls back to the enum member's name.
            return DisplayName.IsNotNullOrEmpty() ? DisplayName : EnumMember.ToString();
        }

        #endregion
    }
}
