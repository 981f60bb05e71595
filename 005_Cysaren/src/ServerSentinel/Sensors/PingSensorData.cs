using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Result of one <see cref="PingSensor"/> check: how many of the echo requests were answered and
    /// the round-trip times (in milliseconds) of the answered ones. Mapped by PingSensorDataMapping.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PingSensorData : NetworkSensorData
    {
        #region Private Constants
        private const string cPropertyAnswerPackages = "AnswerPackages";
        private const string cPropertyLostPackages = "LostPackages";
        private const string cPropertyAverageTime = "AverageTime";
        private const string cPropertyMinimumTime = "MinimumTime";
        private const string cPropertyMaximumTime = "MaximumTime";
        private const string cPropertyStandardDeviation = "StandardDeviation";
        private const string cPropertyLostPackagesPercentage = "LostPackagesPercentage";
        private const string cPropertyNumPackages = "NumPackages";
        #endregion

        #region Private Fields Data Members
        private int mAnswerPackages;
        private int mLostPackages;
        private double mAverageTime;
        private long mMinimumTime;
        private long mMaximumTime;
        private double mStandardDeviation;
        #endregion

        #region Data Members Fields Properties

        /// <summary>
        /// Number of echo requests that were answered.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyAnswerPackages, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual int AnswerPackages
        {
            get { return mAnswerPackages; }
            set { mAnswerPackages = value; }
        }

        /// <summary>
        /// Number of echo requests that got no answer.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyLostPackages, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual int LostPackages
        {
            get { return mLostPackages; }
            set { mLostPackages = value; }
        }

        /// <summary>
        /// Mean round-trip time of the answered requests in milliseconds.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TypeConverter(typeof(FormattedPingTimeTypeConverter))]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyAverageTime, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual double AverageTime
        {
            get { return mAverageTime; }
            set { mAverageTime = value; }
        }

        /// <summary>
        /// Shortest round-trip time in milliseconds.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TypeConverter(typeof(FormattedPingTimeTypeConverter))]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyMinimumTime, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual long MinimumTime
        {
            get { return mMinimumTime; }
            set { mMinimumTime = value; }
        }

        /// <summary>
        /// Longest round-trip time in milliseconds.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TypeConverter(typeof(FormattedPingTimeTypeConverter))]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyMaximumTime, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual long MaximumTime
        {
            get { return mMaximumTime; }
            set { mMaximumTime = value; }
        }

        /// <summary>
        /// Standard deviation of the round-trip times in milliseconds.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyStandardDeviation, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual double StandardDeviation
        {
            get { return mStandardDeviation; }
            set { mStandardDeviation = value; }
        }

        /// <summary>
        /// Number of echo requests sent (answered and lost); not stored.
        /// </summary>
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyNumPackages, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual int NumPackages
        {
            get { return AnswerPackages + LostPackages; }
        }

        /// <summary>
        /// Share of lost requests in percent (0 when none was sent); not stored.
        /// </summary>
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(PingSensorData), cPropertyLostPackagesPercentage, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual double LostPackagesPercentage
        {
            get { return NumPackages == 0 ? 0d : LostPackages * 100d / NumPackages; }
        }

        #endregion
    }
}
