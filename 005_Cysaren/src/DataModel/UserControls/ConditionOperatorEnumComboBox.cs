/*
 * Fills a combo box with ConditionOperator values, optionally narrowed to the subset that fits one
 * ConditionFilter. The static constructor builds, for each filter, an operator array and a name
 * array of equal length in the same order. Assigning a new ConditionFilter calls UpdateItems,
 * which points base.EnumValues at the chosen operator array, rewrites the matching name array with
 * each operator's display name, then loads those strings into Items and selects the first. None
 * and any unlisted filter value leave the list to EnumComboBox. The name arrays are static, so
 * every instance writes into and displays the same arrays.
 */
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Conditions;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.DataModel.UserControls
{
    public class ConditionOperatorEnumComboBox : EnumComboBox
    {
        /// <summary>
        /// Current filter; it is changed only through the ConditionFilter setter, so each change
        /// rebuilds the item list.
        /// </summary>
        private ConditionFilter conditionFilter;

        /// <summary>
        /// Text for numericOperators, index for index. The static constructor fills it with
        /// ToString names, and UpdateItems overwrites them with display names.
        /// </summary>
        private static readonly string[] numericNames;

        private static readonly ConditionOperator[] numericOperators;

        private static readonly string[] stringNames;

        private static readonly ConditionOperator[] stringOperators;

        private static readonly string[] enumerationNames;

        private static readonly ConditionOperator[] enumerationOperators;

        private static readonly string[] dateTimeNames;

        private static readonly ConditionOperator[] dateTimeOperators;

        /// <summary>
        /// Names for DualPropertyOperators. Unlike the other name arrays, its operators come from a
        /// lazily built property rather than a readonly field.
        /// </summary>
        private static readonly string[] dualPropertyNames;

        /// <summary>
        /// Not readonly because the DualPropertyOperators getter creates it on first use, so read
        /// it only through that property.
        /// </summary>
        private static ConditionOperator[] dualPropertyOperators;

        public ConditionFilter ConditionFilter
        {
            get
            {
                return this.conditionFilter;
            }
            set
            {
                // An unchanged filter skips the rebuild, so assigning the same value again does
                // not reset the selection to the first item.
                if (this.conditionFilter == value)
                {
                    return;
                }
                this.conditionFilter = value;
                this.UpdateItems();
            }
        }

        /// <summary>
        /// Builds the dual-property list on first read. The static constructor reads it, so the
        /// array exists before any instance is made. Its 11 entries are the first five string
        /// operators, the four ordering comparisons, then NOT_CHANGED and CHANGED.
        /// </summary>
        private static ConditionOperator[] DualPropertyOperators
        {
            get
            {
                if (ConditionOperatorEnumComboBox.dualPropertyOperators == null)
                {
                    ConditionOperatorEnumComboBox.dualPropertyOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.CONTAINS, ConditionOperator.NOT_CONTAINS, ConditionOperator.MATCHES_REGEX, ConditionOperator.GREATER, ConditionOperator.GREATER_EQUAL, ConditionOperator.LESSER, ConditionOperator.LESSER_EQUAL, ConditionOperator.NOT_CHANGED, ConditionOperator.CHANGED };
                }
                return ConditionOperatorEnumComboBox.dualPropertyOperators;
            }
        }

        /// <summary>
        /// Hides the base property behind a getter only, so code typed as this class cannot replace
        /// the enum type, and the designer does not serialize it. The constructor sets the value
        /// through base.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EnumType
        {
            get
            {
                return base.EnumType;
            }
        }

        /// <summary>
        /// Each name array is sized from its operator array and filled in the same order, and
        /// UpdateItems relies on this when it writes name i for operator i. For example,
        /// numericOperators has 8 entries, so numericNames gets 8 slots, beginning with EQUAL's
        /// ToString text.
        /// </summary>
        static ConditionOperatorEnumComboBox()
        {
            ConditionOperatorEnumComboBox.numericOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.GREATER, ConditionOperator.GREATER_EQUAL, ConditionOperator.LESSER, ConditionOperator.LESSER_EQUAL, ConditionOperator.CHANGED, ConditionOperator.NOT_CHANGED };
            ConditionOperatorEnumComboBox.stringOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.CONTAINS, ConditionOperator.NOT_CONTAINS, ConditionOperator.MATCHES_REGEX, ConditionOperator.CHANGED, ConditionOperator.NOT_CHANGED };
            ConditionOperatorEnumComboBox.enumerationOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.CHANGED, ConditionOperator.NOT_CHANGED };
            ConditionOperatorEnumComboBox.dateTimeOperators = new ConditionOperator[] { ConditionOperator.YOUNGER, ConditionOperator.OLDER, ConditionOperator.CHANGED, ConditionOperator.NOT_CHANGED };
            int num = 0;
            ConditionOperatorEnumComboBox.numericNames = new string[ConditionOperatorEnumComboBox.numericOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorEnumComboBox.numericOperators)
            {
                ConditionOperatorEnumComboBox.numericNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            ConditionOperatorEnumComboBox.stringNames = new string[ConditionOperatorEnumComboBox.stringOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorEnumComboBox.stringOperators)
            {
                ConditionOperatorEnumComboBox.stringNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            ConditionOperatorEnumComboBox.enumerationNames = new string[ConditionOperatorEnumComboBox.enumerationOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorEnumComboBox.enumerationOperators)
            {
                ConditionOperatorEnumComboBox.enumerationNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            ConditionOperatorEnumComboBox.dateTimeNames = new string[ConditionOperatorEnumComboBox.dateTimeOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorEnumComboBox.dateTimeOperators)
            {
                ConditionOperatorEnumComboBox.dateTimeNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            // Reads the property rather than the field so that the lazy array is created here.
            ConditionOperatorEnumComboBox.dualPropertyNames = new string[ConditionOperatorEnumComboBox.DualPropertyOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorEnumComboBox.DualPropertyOperators)
            {
                ConditionOperatorEnumComboBox.dualPropertyNames[num++] = conditionOperator.ToString();
            }
        }

        public ConditionOperatorEnumComboBox()
        {
            // The setter rebuilds the items only if None differs from the field's current value.
            this.ConditionFilter = ConditionFilter.None;
            base.EnumType = typeof(ConditionOperator);
        }

        /// <summary>
        /// The switch picks both arrays for the filter. Filtered cases continue to the shared fill
        /// code below, while None and unknown values return right after base.UpdateItems.
        /// </summary>
        protected override void UpdateItems()
        {
            object[] objArray;
            string[] strArrays = null;
            switch (this.ConditionFilter)
            {
                case ConditionFilter.None:
                    base.UpdateItems();
                    return;
                case ConditionFilter.Numeric:
                    strArrays = ConditionOperatorEnumComboBox.numericNames;
                    base.EnumValues = ConditionOperatorEnumComboBox.numericOperators;
                    break;
                case ConditionFilter.DateTime:
                    strArrays = ConditionOperatorEnumComboBox.dateTimeNames;
                    base.EnumValues = ConditionOperatorEnumComboBox.dateTimeOperators;
                    break;
                case ConditionFilter.Enumeration:
                    strArrays = ConditionOperatorEnumComboBox.enumerationNames;
                    base.EnumValues = ConditionOperatorEnumComboBox.enumerationOperators;
                    break;
                case ConditionFilter.String:
                    strArrays = ConditionOperatorEnumComboBox.stringNames;
                    base.EnumValues = ConditionOperatorEnumComboBox.stringOperators;
                    break;
                case ConditionFilter.DualProperty:
                    strArrays = ConditionOperatorEnumComboBox.dualPropertyNames;
                    base.EnumValues = ConditionOperatorEnumComboBox.DualPropertyOperators;
                    break;
                default:
                    base.UpdateItems();
                    return;
            }
            // Old entries are removed before AddRange; otherwise items from the previous filter
            // would stay in the list.
            base.Items.Clear();
            // EnumValues and strArrays come from the same case and have the same length, so index
            // i stays in range. The display names written here replace the ToString names in the
            // shared static array.
            for (int i = 0; i < base.EnumValues.Length; i++)
            {
                strArrays[i] = ((Enum)base.EnumValues.GetValue(i)).GetDisplayName();
            }
            ComboBox.ObjectCollection items = base.Items;
            objArray = strArrays;
            items.AddRange(objArray);
            // Selects the first operator, for example YOUNGER for DateTime. The check avoids
            // setting index 0 on an empty list.
            if (strArrays.Length != 0)
            {
                this.SelectedIndex = 0;
            }
        }
    }
}
