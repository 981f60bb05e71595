/*
 * Holds one object identifier entry with a name and a data value, used as an element of a hash
 * set. Equality and hashing look at Oid alone, so two nodes with the same Oid but different Name
 * or Data count as the same element.
 */
using System;

namespace Cysaren.ServerSentinel.Actions
{
    public class ActionOidNode : IEquatable<ActionOidNode>
    {
        private string oid;
        public string Oid
        {
            get
            {
                return oid;
            }
            set
            {
                oid = value;
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string data;
        public string Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        #region F) Equals (ActionOidNode pOther) ...
        /// <summary>
        /// The two-argument Equals here is the static object.Equals, so two nodes whose Oid is null
        /// are equal. Name and Data are never compared.
        /// </summary>
        public bool Equals(ActionOidNode pOther)
        {
            if (ReferenceEquals(null, pOther)) return false;
            if (ReferenceEquals(this, pOther)) return true;
            return Equals(pOther.Oid, Oid);
        }
        #endregion

        #region F) Equals (object pObject) ...
        public override bool Equals(object pObject)
        {
            if (ReferenceEquals(null, pObject)) return false;
            if (ReferenceEquals(this, pObject)) return true;
            // An exact type check, so an instance of a derived type never equals a base instance.
            if (pObject.GetType() != GetType()) return false;
            return Equals((ActionOidNode) pObject);
        }
        #endregion

        #region F) GetHashCode () ...
        public override int GetHashCode()
        {
            // A null Oid hashes to 0, which agrees with Equals treating two null Oids as equal.
            return Oid != null ? Oid.GetHashCode() : 0;
        }
        #endregion
    }
}
