using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
    /// <summary>
    /// An immutable value pairing a status with its tally. Two instances are equal only when both
    /// the status and the count match.
    /// </summary>
    public struct StatusCount : IEquatable<StatusCount>
    {
		private readonly int _Count;

        private readonly SensorStatus _Status;

        public int Count
        {
            get { return _Count; }
        }

        public SensorStatus Status
        {
            get { return _Status; }
        }

        public string StatusDisplayName
        {
            // The name is worked out again on every read, so it always follows the stored status.
            get { return Status.GetDisplayName(); }
        }

        /// <summary>
        /// The count is not checked, so zero or negative values are stored as given.
        /// </summary>
        public StatusCount(SensorStatus pStatus, int pCount)
        {
            _Status = pStatus;
            _Count = pCount;
        }

        #region Implementation of IEquatable<StatusCount>

        /// <summary>Indicates whether this instance and another StatusCount are equal.</summary>
        /// <returns>true if <paramref name="pOther" /> and this instance represent the same value; otherwise, false.</returns>
        /// <param name="pOther">Another StatusCount to compare to. </param>
        /// <filterpriority>2</filterpriority>
        public bool Equals(StatusCount pOther)
        {
            return Count == pOther.Count && Status == pOther.Status;
        }

        #region Overrides of Object

        /// <summary>Indicates whether this instance and a specified object are equal.</summary>
        /// <returns>true if <paramref name="pObject" /> and this instance are the same type and represent the same value; otherwise, false.</returns>
        /// <param name="pObject">Another object to compare to. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object pObject)
        {
            // A null object can never equal a struct instance, so return false before the type
            // test.
            if (ReferenceEquals(null, pObject))
            {
                return false;
            }

            // The type test covers boxed StatusCount values. Any other type, including a boxed
            // SensorStatus, compares unequal.
            return pObject is StatusCount && Equals((StatusCount)pObject);
        }
        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Multiplying Count by the prime 397 before the XOR keeps pairs such as (count 1,
            // status 2) and (count 2, status 1) from colliding. unchecked lets large counts wrap
            // instead of throwing in a checked build. Equal values always hash alike because both
            // fields feed the hash.
            unchecked { return (Count * 397) ^ ((int)Status); }
        }
        /// <summary>
        /// Returns a value indicating whether the values of two specified StatusCount instances are equal.
        /// </summary>
        /// <returns>
        /// true if left and right are equal; otherwise, false.
        /// </returns>
        /// <param name="pRight">A value to compare to left. </param>
        /// <param name="pLeft">A value to compare to right. </param>
        public static bool operator ==(StatusCount pLeft, StatusCount pRight)
        {
            return pLeft.Equals(pRight);
        }

        /// <summary>
        /// Returns a value indicating whether two instances of StatusCount are not equal.
        /// </summary>
        /// <returns>
        /// true if left and right are not equal; otherwise, false.
        /// </returns>
        /// <param name="pRight">A value to compare to left. </param>
        /// <param name="pLeft">A value to compare to right. </param>
        public static bool operator !=(StatusCount pLeft, StatusCount pRight)
        {
            return !pLeft.Equals(pRight);
        }

        #endregion
        #endregion
    }
}
