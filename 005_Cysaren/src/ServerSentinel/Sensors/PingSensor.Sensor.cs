using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Sends NumSamples ICMP echo requests to RemoteHost, IntermediateTime milliseconds apart, and
    /// records how many were answered and their round-trip times. The check is OK when at least one
    /// request was answered and ERROR when none was.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    [DataContract]
    [SentinelObject(HelpUrl = "Sensors_PingSensor.html")]
    [TypeCategory(SensorCategory.Network)]
    public class PingSensor : NetworkSensor
    {
        #region Constants

        /// <summary>
        /// How long one echo request waits for its answer, in milliseconds.
        /// </summary>
        private const int cTimeout = 5000;

        #endregion

        #region Fields

        private string mRemoteHost;
        /// <summary>
        /// These defaults match the DefaultValue attributes below; keep both in step.
        /// </summary>
        private int mNumSamples = 4;
        private int mIntermediateTime = 1000;

        #endregion

        #region Properties

        /// <summary>
        /// Host name or IP address to ping.
        /// </summary>
        [Property(Length = 255)]
        [DataMember]
        public virtual string RemoteHost
        {
            get { return mRemoteHost; }
            set
            {
                // Setting an equal value raises no PropertyChanged.
                if (mRemoteHost == value) return;
                mRemoteHost = value;
                OnPropertyChanged(nameof(RemoteHost));
            }
        }

        /// <summary>
        /// Number of echo requests sent per check.
        /// </summary>
        [Property]
        [DataMember]
        [DefaultValue(4)]
        public virtual int NumSamples
        {
            get { return mNumSamples; }
            set
            {
                if (mNumSamples == value) return;
                mNumSamples = value;
                OnPropertyChanged(nameof(NumSamples));
            }
        }

        /// <summary>
        /// Wait between two echo requests in milliseconds.
        /// </summary>
        [Property]
        [DataMember]
        [DefaultValue(1000)]
        public virtual int IntermediateTime
        {
            get { return mIntermediateTime; }
            set
            {
                if (mIntermediateTime == value) return;
                mIntermediateTime = value;
                OnPropertyChanged(nameof(IntermediateTime));
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual PingSensorData PingSensorData
        {
            // SensorData is expected to come from CreateSensorData; any other type makes this cast
            // throw.
            get { return (PingSensorData)SensorData; }
        }

        #endregion

        #region Methods

        public override SensorData CreateSensorData()
        {
            return new PingSensorData();
        }

        public override CheckResult Check()
        {
            // Without a host no request is sent and the check is an ERROR.
            if (string.IsNullOrEmpty(RemoteHost))
                return new CheckResult(PingSensorResources.PingSensor_RemoteHost_InvalidDomainName, SensorStatus.ERROR);

            var lTimes = new List<long>();
            int lLost = 0;
            Exception lLastException = null;
            // At least one request is sent, even when NumSamples is zero or negative.
            int lSamples = Math.Max(1, NumSamples);

            using (var lPing = new Ping())
            {
                for (int i = 0; i < lSamples; i++)
                {
                    // The wait comes only between requests, never before the first. Four samples
                    // at 1000 ms that all time out take up to 3 s of waiting plus 4 × 5 s.
                    if (i > 0 && IntermediateTime > 0)
                        Thread.Sleep(IntermediateTime);

                    try
                    {
                        PingReply lReply = lPing.Send(RemoteHost, cTimeout);
                        // Any status other than Success counts as lost without an exception.
                        if (lReply != null && lReply.Status == IPStatus.Success)
                            lTimes.Add(lReply.RoundtripTime);
                        else
                            lLost++;
                    }
                    catch (PingException ex)
                    {
                        lLost++;
                        // The inner exception, when present, is kept as the cause; only the last
                        // one is reported.
                        lLastException = ex.InnerException ?? ex;
                    }
                }
            }

            PingSensorData lData = PingSensorData;
            lData.AnswerPackages = lTimes.Count;
            lData.LostPackages = lLost;
            if (lTimes.Count > 0)
            {
                double lAverage = lTimes.Average();
                lData.AverageTime = lAverage;
                lData.MinimumTime = lTimes.Min();
                lData.MaximumTime = lTimes.Max();
                // Population deviation, divided by the count: times 10 and 30 average 20 and give
                // sqrt((100 + 100) / 2) = 10.
                lData.StandardDeviation = Math.Sqrt(lTimes.Sum(t => (t - lAverage) * (t - lAverage)) / lTimes.Count);
                return new CheckResult(SensorStatus.OK);
            }

            // Times are reset so values from an earlier check do not remain beside the new counts.
            lData.AverageTime = 0;
            lData.MinimumTime = 0;
            lData.MaximumTime = 0;
            lData.StandardDeviation = 0;

            // ERROR carries the message of the last exception when any request threw.
            if (lLastException != null)
                return new CheckResult(lLastException.Message, lLastException, SensorStatus.ERROR);
            return new CheckResult(SensorStatus.ERROR);
        }

        #endregion
    }
}
