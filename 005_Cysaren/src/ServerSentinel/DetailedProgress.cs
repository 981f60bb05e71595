using System;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Represents partial progress of an ExecutionTask
    /// </summary>
    public sealed class DetailedProgress
    {
        public Int32? Delta { get; set; }
        public String Description { get; private set; }
        public Int32 Maximum { get; private set; }
        public Double Percentage { get; private set; }
        public Int32 Value { get; private set; }

        /// <param name="pValue">Current value of this progress</param>
        /// <param name="pMaximum">Maximum value of this progress</param>
        /// <param name="pDescription">Description of the progress. May be 'null'</param>
        public DetailedProgress(Int32 pValue, Int32 pMaximum, String pDescription = null)
        {
            Value = pValue;
            Maximum = pMaximum;
            // Percentage is a fraction, not a percent: value 25 of maximum 200 gives 0.125. A
            // Maximum of 0 yields infinity or NaN instead of an exception, because the division is
            // done in Double.
            Percentage = (Double)Value / (Double)Maximum;
            Description = pDescription;
        }
    }
}
