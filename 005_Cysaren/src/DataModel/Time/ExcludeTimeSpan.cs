using System;
using Cysaren.DataModel;

#region ClassAttributes

using System.ComponentModel;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Attributes;
using System.Xml.Serialization;

#endregion ClassAttributes

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// This class represents a time of day span used for exclusion times
    /// </summary>
    [Class(Polymorphism = PolymorphismType.Explicit)]
    [Key(Column = "ExcludeTimeSpan_Id")]
    public class ExcludeTimeSpan : IExcludeTime
    {
        #region Properties

        /// <summary>
        /// See <see cref="Jam.DataModel.IPersistant"/>
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", UnsavedValue = "-1")]
        [Generator(1, Class = "native")]
        [Browsable(false), Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual int Id { get; set; } = -1;

        /// <summary>
        /// Gets or sets day of week
        /// </summary>
        [Property(TypeType = typeof(NHibernate.Type.EnumStringType<DayOfWeek>))]
        public virtual DayOfWeek DayOfWeek { get; set; }

        /// <summary>
        /// Gets or sets the first quarter index
        /// </summary>
        [Property()]
        public virtual int QuartersBegin { get; set; }

        /// <summary>
        /// Gets or sets the number of quarters
        /// </summary>
        [Property()]
        public virtual int QuartersCount { get; set; }

        /// <summary>
        /// Gets the time span length
        /// </summary>
        public virtual TimeSpan TimeSpan
        {
            get
            {
                int quarters = this.QuartersCount;
                // Quarters are split into hours (count divided by 4) and leftover quarter hours
                // times 15 minutes; for example 10 quarters gives 2 hours 30 minutes.
                return (new TimeSpan(quarters >> 2, 15 * (quarters & 3), 0));
            }
        }

        /// <summary>
        /// Gets the time span's begin
        /// </summary>
        public virtual DateTime? TimeBegin
        {
            // The begin index is read the same way on the placeholder date 1 January of year 1;
            // for example index 37 gives 09:15.
            get { return (new DateTime(1, 1, 1, this.QuartersBegin >> 2, 15 * (this.QuartersBegin & 3), 0)); }
        }

        /// <summary>
        /// Gets the time span's end
        /// </summary>
        public virtual DateTime? TimeEnd
        {
            get
            {
                // A span running to midnight or past it rolls into the following day; for example
                // begin 88 with count 8 ends on 2 January 00:00.
                DateTime timeEnd = this.TimeBegin.Value.Add(TimeSpan);
                return new DateTime(timeEnd.Ticks);
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// See <see cref="Jam.DataModel.Time.IExcludeTime.IsWithinExcludedTime"/>
        /// </summary>
        public virtual bool IsWithinExcludedTime(DateTime pDateTime)
        {
            if (pDateTime.DayOfWeek != this.DayOfWeek)
                return (false);

            // Minutes are rounded down to their quarter, so 09:14 is quarter 36 and 09:15 is
            // quarter 37.
            int now = (pDateTime.Hour * 4) + (pDateTime.Minute / 15);

            // The end quarter is excluded. The check never reaches past midnight, so any part of a
            // span beyond quarter 95 never matches on the next day.
            if ((this.QuartersBegin <= now) && (now < this.QuartersBegin + this.QuartersCount))
                return (true);

            return (false);
        }

        /// <summary>
        /// See <see cref="IExcludeTime"/>
        /// </summary>
        public virtual void CleanUp()
        {
            // Resetting the id to the unsaved value makes NHibernate treat the span as new on the
            // next save.
            this.Id = -1;
        }
        #endregion Methods
    }
}
