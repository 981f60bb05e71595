using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

#region AttributeReferences

using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using System.Xml.Serialization;
using Cysaren.DataModel.Interfaces;

using NHibernate.Mapping.Attributes;

#endregion AttributeReferences

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// This class lets the user define "Exclusion times", that is time periods, during which a <see cref="Jam.ServerSentinel.Conditions.Condition"/>
    /// shall not cause any <see cref="Jam.ServerSentinel.Actions.Action"/>s to be performed.
    /// </summary>
    [Class(Polymorphism = PolymorphismType.Explicit)]
    [Serializable()]
    public class ExclusionTimes : IExcludeTime, IDescriptive, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Identifies the Name property. See <see cref="IDescriptive"/>.
        /// </summary>
        public const string cPropertyName = "Name";

        /// <summary>
        /// Identifies the Description property. See <see cref="IDescriptive"/>.
        /// </summary>
        public const string cPropertyDescription = "Description";
        #endregion Constants

        #region Fields

        private string m_Name;
        private string m_Description;

        /// <summary>
        /// Defines the set of <see cref="Jam.DataModel.Time.ExcludeTimeSpan"/>s.
        /// </summary>
        private IList<ExcludeTimeSpan> m_TimeSpans;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets all <see cref="ExcludeTimeSpan"/>s of a certain day
        /// </summary>
        public virtual List<ExcludeTimeSpan> GetTimeSpansOf(DayOfWeek pDayOfWeek)
        {
            List<ExcludeTimeSpan> timeSpans = new List<ExcludeTimeSpan>();
            // Spans keep their list order; an empty list gives an empty result.
            foreach (ExcludeTimeSpan timeSpan in this.ExcludedTimeSpans)
            {
                if (timeSpan.DayOfWeek == pDayOfWeek)
                    timeSpans.Add(timeSpan);
            }
            return (timeSpans);
        }

        /// <summary>
        /// See <see cref="Jam.DataModel.Time.IExcludeTime.IsWithinExcludedTime"/>
        /// </summary>
        public virtual bool IsWithinExcludedTime(DateTime pDateTime)
        {
            // A time is excluded if any one span covers it; with no spans nothing is ever
            // excluded.
            foreach (ExcludeTimeSpan timeSpan in this.ExcludedTimeSpans)
            {
                if (timeSpan.IsWithinExcludedTime(pDateTime))
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Raises the PropertyChanged notification
        /// </summary>
        public virtual void OnPropertyChanged(string pPropertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// See <see cref="INotifyPropertyChanged.PropertyChanged"/>
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;
        #endregion Events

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
        /// See <see cref="IDescriptive.Name"/>. The name of the exclusion times.
        /// </summary>
        [Property(Length = 100)]
        public virtual string Name
        {
            // Setting the name always raises PropertyChanged, even when the value is unchanged.
            set { m_Name = value.Truncate(100); this.OnPropertyChanged(cPropertyName); }
            get { return (m_Name); }
        }

        /// <summary>
        /// See <see cref="IDescriptive.Description"/>. The textual summary of the exclusion times.
        /// </summary>
        [Property(Length = 100)]
        public virtual string Description
        {
            // The description shares the 100 character limit of the name.
            set { m_Description = value.Truncate(100); this.OnPropertyChanged(cPropertyDescription); }
            get { return (m_Description); }
        }

        /// <summary>
        /// Gets or sets the underlying <see cref="ExcludeTimeSpan"/>s
        /// </summary>
        [ManyToMany(3, Column = "Id_ExcludeTimeSpan", ClassType = typeof(ExcludeTimeSpan))]
        [Key(1, Column = "Id_ExclusionTime")]
        [Index(2, Column = "Order_Index")]
        [List(0, Lazy = CollectionLazy.Extra, Table = "MM_ExclTime_ExclTimeSpan", Name = "ExcludedTimeSpans", Cascade = "all",
            CollectionTypeType = typeof(NHibernate.Collection.Observable.ObservableListType<Cysaren.DataModel.Time.ExcludeTimeSpan>),
            Fetch = CollectionFetchMode.Subselect)]
        [XmlIgnore]
        public virtual IList<ExcludeTimeSpan> ExcludedTimeSpans
        {
            get
            {
                // The list is created on first use, so callers never see null, even after the
                // serialized setter was given null.
                if (m_TimeSpans == null)
                    m_TimeSpans = new ObservableCollection<ExcludeTimeSpan>();
                return (m_TimeSpans);
            }
            // NHibernate replaces this list with its own persistent collection when loading.
            protected set { m_TimeSpans = value; }
        }

        /// <summary>
        /// Gets or sets the underlying list of <see cref="ExcludedTimeSpans"/>
        /// </summary>
        public virtual ExcludeTimeSpan[] ExcludedTimeSpansSerialized
        {
            get
            {
                // This copies to a plain array so the spans can be serialized; changes to the
                // array do not reach the stored list.
                ExcludeTimeSpan[] saveTimeSpans = new ExcludeTimeSpan[this.ExcludedTimeSpans.Count];
                int i = 0;
                foreach (ExcludeTimeSpan timeSpan in this.ExcludedTimeSpans)
                    saveTimeSpans[i++] = timeSpan;
                return (saveTimeSpans);
            }
            set
            {
                // A null array drops the list; the next read of ExcludedTimeSpans creates a new
                // empty one.
                if (value == null)
                { this.ExcludedTimeSpans = null; return; }
                this.ExcludedTimeSpans.Clear();
                ExcludeTimeSpan[] timeSpans = value;
                for(int i=0; i < timeSpans.Length; i++)
                {
                    ExcludeTimeSpan timeSpan = timeSpans[i];
                    // Null entries are skipped, so the list may come out shorter than the array.
                    if (timeSpan == null)
                        continue;
                    // Deserialized spans are marked unsaved so that the cascade inserts them as
                    // new rows instead of updating rows whose ids came with the input.
                    timeSpan.Id = -1;
                    this.ExcludedTimeSpans.Add(timeSpan);
                }
            }
        }
        #endregion Properties

        #region implemented abstract members of Cysaren.DataModel.Time.IExcludeTime

        /// <summary>
        /// See <see cref="IExcludeTime"/>
        /// </summary>
        public virtual void CleanUp()
        {
            this.Id = -1;
            // Cleaning up resets this object and every span, so the whole set saves again as new
            // rows.
            foreach (var time in this.ExcludedTimeSpans)
                time.CleanUp();
        }
        #endregion
    }
}
