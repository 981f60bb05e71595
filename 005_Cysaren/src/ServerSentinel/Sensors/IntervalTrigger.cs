/*
 * Describes a trigger that fires on a fixed TimeSpan interval, with value equality on that
 * interval and its own XML form. Interval is set by the public constructor or by ReadXml, which
 * parses with the invariant culture; WriteXml emits TimeSpan's default text, which that parse
 * reads back. IsValid rejects intervals under one second.
 */
using System;
using System.Xml;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Triggers the detection on a specified interval.
    /// </summary>
    public class IntervalTrigger : TriggerBase, IEquatable<IntervalTrigger>
    {
        /// <summary>
        /// Interval
        /// </summary>
        public TimeSpan Interval { get; private set; }


        /// <summary>
        /// Private and parameterless so a serializer can create the instance before ReadXml fills
        /// Interval.
        /// </summary>
        private IntervalTrigger()
        {
            // for serialization only.
        }

        public IntervalTrigger(TimeSpan pInterval)
        {
            Interval = pInterval;
        }



        public bool Equals(IntervalTrigger pIntervalTrigger)
        {
            if (pIntervalTrigger == null)
                return false;

            if (ReferenceEquals(this, pIntervalTrigger))
                return true;

            return Interval.Equals(pIntervalTrigger.Interval);
        }

        public override bool Equals(object pObject)
        {
            if (pObject == null)
                return false;

            if (ReferenceEquals(this, pObject))
                return true;

            if (pObject.GetType() != GetType())
                return false;

            return Equals((IntervalTrigger) pObject);
        }

        public override int GetHashCode()
        {
            return Interval.GetHashCode();
        }

        public override string ToString()
        {
            return Interval.ToString();
        }



        public override void ReadXml(XmlReader pReader)
        {
            pReader.ReadStartElement();
            // For example, the text 00:01:30 written by WriteXml parses back to 90 seconds.
            Interval = TimeSpan.Parse(pReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
            pReader.ReadEndElement();
        }

        public override void WriteXml(XmlWriter pWriter)
        {
            pWriter.WriteValue(Interval.ToString());
        }



        public override bool IsValid()
        {
            // Checks total seconds, so 500 ms (0.5) fails while 1 s or 1 minute passes; zero and
            // negative intervals also fail.
            return Interval.TotalSeconds >= 1;
        }
    }
}
