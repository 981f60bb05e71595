/*
 * Wraps an integer SQL error number in an object and provides named instances for common numbers.
 * A raw int can be compared with them through the int-on-the-left == operator. Equality and
 * hashing depend only on the number, so an instance made by the implicit int conversion equals the
 * named instance with the same number.
 */
using System;

namespace Cysaren.ServerSentinel.Database
{
    /// <summary>
    ///     Describes data access errors that are transient.
    ///     http://msdn.microsoft.com/en-us/library/bb986660.aspx#WANTBIRTTRANSIENT
    /// </summary>
    public class SqlErrorCode : IEquatable<SqlErrorCode>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SqlErrorCode"/> class.
        /// </summary>
        /// <param name="pCode">Code</param>
        private SqlErrorCode(int pCode) { this.Code = pCode; }

        private int Code { get; }

        public static SqlErrorCode AccessDenied { get; } = new SqlErrorCode(5);
        public static SqlErrorCode LoginFailed { get; } = new SqlErrorCode(4060);
        public static SqlErrorCode ServerPaused { get; } = new SqlErrorCode(17142);
        public static SqlErrorCode Timeout { get; } = new SqlErrorCode(-2);
        public static SqlErrorCode TransactionDeadlock { get; } = new SqlErrorCode(1205);
        public static SqlErrorCode UnableToConnectToHost { get; } = new SqlErrorCode(2);
        public static SqlErrorCode UnableToConnectToHost2 { get; } = new SqlErrorCode(10060);
        public static SqlErrorCode ForeignKeyConstraint { get; } = new SqlErrorCode(547);

        /// <summary>
        /// Every int converts, including numbers with no named instance. Each conversion builds a
        /// new object, so compare with Equals or the int operator rather than by reference.
        /// </summary>
        public static implicit operator SqlErrorCode(int pValue)
        {
            return new SqlErrorCode(pValue);
        }


        public bool Equals(SqlErrorCode pOther)
        {
            if (ReferenceEquals(null, pOther)) return false;
            if (ReferenceEquals(this, pOther)) return true;
            return Code == pOther.Code;
        }

        public override bool Equals(object pObject)
        {
            if (ReferenceEquals(null, pObject)) return false;
            if (ReferenceEquals(this, pObject)) return true;
            if (pObject.GetType() != this.GetType()) return false;
            return Equals((SqlErrorCode) pObject);
        }

        public override int GetHashCode()
        {
            // The number itself is the hash, which matches Equals comparing only Code.
            return this.Code;
        }

        /// <summary>
        /// Only the int-on-the-left form is defined. For example, 1205 == TransactionDeadlock is
        /// true, and 1205 == null is false because of the null check.
        /// </summary>
        public static bool operator ==(int pLeft, SqlErrorCode pRight)
        {
            if (ReferenceEquals(pRight, null))
                return false;

            return pLeft == pRight.Code;
        }

        /// <summary>
        /// Negation of the operator above, so comparing any int with null gives true.
        /// </summary>
        public static bool operator !=(int pLeft, SqlErrorCode pRight)
        {
            return !(pLeft == pRight);
        }
    }
}
