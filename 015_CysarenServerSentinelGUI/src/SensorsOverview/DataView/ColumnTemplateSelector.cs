/*
 * Picks the cell template for a sensors grid column from that column's UnitType. Each template
 * property reads and writes one entry in a shared dictionary, and SelectTemplate looks up the
 * entry for the ColumnInfo it is given. Every UnitType that columns carry needs an assigned
 * template, because lookups index the dictionary directly and fall back to nothing.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    #endregion //Using Directives

    public class ColumnTemplateSelector : DataTemplateSelector {
        /// <summary>
        /// Starts empty and gains an entry only when a template property is set. Reading any
        /// property before its setter has run throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<UnitType, DataTemplate> templates = new Dictionary<UnitType, DataTemplate>();

        public DataTemplate DefaultTemplate
        {
            get { return this.templates[UnitType.Default]; }
            // Adds the entry or replaces it, so setting the same property twice keeps the last
            // template; a null value is stored as an entry too.
            set { this.templates[UnitType.Default] = value; }
        }

        public DataTemplate EnumTemplate
        {
            get { return this.templates[UnitType.Enum]; }
            set { this.templates[UnitType.Enum] = value; }
        }

        public DataTemplate PercentageTemplate
        {
            get { return this.templates[UnitType.Percentage]; }
            set { this.templates[UnitType.Percentage] = value; }
        }

        public DataTemplate SizeUnitTemplate
        {
            get { return this.templates[UnitType.Size]; }
            set { this.templates[UnitType.Size] = value; }
        }

        public DataTemplate TimeUnitTemplate
        {
            get { return this.templates[UnitType.Time]; }
            set { this.templates[UnitType.Time] = value; }
        }

        public DataTemplate SensorStatusTemplate
        {
            get { return this.templates[UnitType.SensorStatus]; }
            set { this.templates[UnitType.SensorStatus] = value; }
        }

        public DataTemplate TemperatureTemplate
        {
            get { return this.templates[UnitType.Temperature]; }
            set { this.templates[UnitType.Temperature] = value; }
        }

        public DataTemplate DateTimeTemplate
        {
            get { return this.templates[UnitType.DateTime]; }
            set { this.templates[UnitType.DateTime] = value; }
        }

        public DataTemplate FormattedNumberTemplate
        {
            get { return this.templates[UnitType.FormattedNumber]; }
            set { this.templates[UnitType.FormattedNumber] = value; }
        }

        public DataTemplate FormattedCounterTemplate
        {
            get { return this.templates[UnitType.FormattedCounter]; }
            set { this.templates[UnitType.FormattedCounter] = value; }
        }

        public DataTemplate FormattedPingTimeTemplate
        {
            get { return this.templates[UnitType.FormattedPingTime]; }
            set { this.templates[UnitType.FormattedPingTime] = value; }
        }

        public DataTemplate NullableNumberTemplate
        {
            get { return this.templates[UnitType.NullableNumber]; }
            set { this.templates[UnitType.NullableNumber] = value; }
        }

        #region Methods

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate" /> based on custom logic.
        /// </summary>
        /// <param name="pIitem">The data object for which to select the template.</param>
        /// <param name="pContainer">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate" /> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object pIitem, DependencyObject pContainer) {
            // The as cast gives null both for a null item and for any object that is not a
            // ColumnInfo, so both take the default path below.
            var lColumn = pIitem as ColumnInfo;

            if (lColumn == null) {
                // Indexes the Default entry directly, so DefaultTemplate must have been set or
                // this throws KeyNotFoundException.
                return this.templates[UnitType.Default];
            }

            // A column whose UnitType is Percentage gets PercentageTemplate. If no template was
            // set for its UnitType, the lookup throws instead of falling back to DefaultTemplate.
            return this.templates[lColumn.UnitType];
        }

        #endregion //Methods
    }
}
