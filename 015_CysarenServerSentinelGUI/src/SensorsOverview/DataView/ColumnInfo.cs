/*
 * Holds the saved layout of one grid column: which bound property it shows, whether it is visible,
 * and its position, grouping, sort and width. XmlSerializer writes each instance as a Column
 * element. PropertyName becomes the Property attribute, and the other read/write properties
 * without XmlIgnore become child elements. The members marked XmlIgnore are not stored and are
 * left for the running view to fill in. ColumnTemplateSelector reads UnitType from each instance
 * to pick the cell template.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    using DevExpress.Xpf.Grid;
    using Cysaren.DevExpressComponents.Controls;
    using Jam.Observables;
    using System;
    using System.Xml.Serialization;
    using DevExpress.Data;

    /// <summary>
    /// Header, Unit and UnitType are not read back from the XML, so after loading they hold
    /// whatever the view assigns, not what was last shown.
    /// </summary>
    [Serializable, XmlRoot("Column")]
    public class ColumnInfo : ObservableObject {
        private bool isVisible = true;

        /// <summary>
        /// GroupIndex, SortIndex and VisibleIndex all start at -1, and FixedColumn treats that
        /// start value as a leading position.
        /// </summary>
        private int groupIndex = -1;

        private string header;

        private int sortIndex = -1;

        private string propertyName;

        private ColumnSortOrder sortOrder;

        private int visibleIndex = -1;

        /// <summary>
        /// New columns start 120 wide; GridColumnWidth converts this value to and from the grid's
        /// width type.
        /// </summary>
        private double width = 120;

        private UnitType unitType;

        [XmlIgnore]
        public FixedStyle FixedColumn
        {
            get
            {
                // This pins the first two columns to the left. VisibleIndex 0 or 1 gives Left, 2
                // or more gives None, and the start value -1 also gives Left.
                if (this.VisibleIndex >= 2) {
                    return FixedStyle.None;
                }
                return FixedStyle.Left;
            }
        }

        [XmlIgnore]
        public string Header
        {
            get
            {
                return this.header;
            }

            set
            {
                this.header = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
            }
        }

        public int GroupIndex
        {
            get
            {
                return this.groupIndex;
            }

            set
            {
                this.groupIndex = value;
            }
        }

        [XmlAttribute("Property")]
        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }

            set
            {
                this.propertyName = value;
            }
        }

        public int SortIndex
        {
            get
            {
                return this.sortIndex;
            }

            set
            {
                this.sortIndex = value;
            }
        }

        public ColumnSortOrder SortOrder
        {
            get
            {
                return this.sortOrder;
            }

            set
            {
                this.sortOrder = value;
            }
        }

        [XmlIgnore]
        public Enum Unit
        {
            get
            {
                // Unit has no backing field and is kept by the base class under the key "Unit", so
                // both accessors must use the same key string.
                return this.GetValue<Enum>("Unit");
            }
            set
            {
                this.SetValue(value, "Unit");
            }
        }

        [XmlIgnore]
        public UnitType UnitType
        {
            get
            {
                return this.unitType;
            }
            set
            {
                this.unitType = value;
            }
        }

        public int VisibleIndex
        {
            get
            {
                return this.visibleIndex;
            }

            set
            {
                this.visibleIndex = value;
            }
        }

        public double Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        [XmlIgnore]
        public GridColumnWidth GridColumnWidth
        {
            // Each read builds a new GridColumnWidth from Width.
            get { return new GridColumnWidth(this.Width); }
            // Only the numeric Value is stored, so nothing else the assigned GridColumnWidth
            // carries is kept.
            set { this.Width = value.Value; }
        }
    }
}
