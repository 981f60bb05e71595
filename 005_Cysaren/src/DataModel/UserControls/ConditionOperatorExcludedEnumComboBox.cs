/*
 * Lists ConditionOperator values in a combo box, limited for each ConditionFilter to operators
 * that compare values, without CHANGED and NOT_CHANGED. Four lazy properties hold the operator
 * subsets for Numeric, String, Enumeration and DateTime. The static constructor reads each
 * property to build a name array of the same length. Changing ConditionFilter calls UpdateItems,
 * which sets base.EnumValues to the subset, writes display names into the static name array, fills
 * Items from it and selects the first entry. Any other filter value, including DualProperty and
 * None, hands the list back to EnumComboBox.
 */
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Conditions;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.DataModel.UserControls
{
    public class ConditionOperatorExcludedEnumComboBox : EnumComboBox
    {
        /// <summary>
        /// Shared by all instances and parallel to DateTimeOperators. UpdateItems overwrites its
        /// ToString names with display names.
        /// </summary>
        private static readonly string[] dateTimeNames;

        /// <summary>
        /// Filter chosen through the ConditionFilter property; the setter rebuilds the list when
        /// the value changes.
        /// </summary>
        private ConditionFilter conditionFilter;

        private static readonly string[] numericNames;

        /// <summary>
        /// Not readonly because the first read of NumericOperators fills it. The other operator
        /// fields should likewise be read through their properties.
        /// </summary>
        private static ConditionOperator[] numericOperators;

        private static readonly string[] stringNames;

        private static ConditionOperator[] stringOperators;

        private static readonly string[] enumerationNames;

        private static ConditionOperator[] enumerationOperators;

        private static ConditionOperator[] dateTimeOperators;

        public ConditionFilter ConditionFilter
        {
            get
            {
                return this.conditionFilter;
            }
            set
            {
                // Assigning the same value returns early, which keeps the current selection
                // instead of jumping back to the first item.
                if (this.conditionFilter == value)
                {
                    return;
                }
                this.conditionFilter = value;
                this.UpdateItems();
            }
        }

        /// <summary>
        /// Six comparisons, EQUAL through LESSER_EQUAL: the numeric list of
        /// ConditionOperatorEnumComboBox without its last two entries.
        /// </summary>
        private static ConditionOperator[] NumericOperators
        {
            get
            {
                if (ConditionOperatorExcludedEnumComboBox.numericOperators == null)
                {
                    ConditionOperatorExcludedEnumComboBox.numericOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.GREATER, ConditionOperator.GREATER_EQUAL, ConditionOperator.LESSER, ConditionOperator.LESSER_EQUAL };
                }
                return ConditionOperatorExcludedEnumComboBox.numericOperators;
            }
        }

        /// <summary>
        /// Five entries, ending with MATCHES_REGEX, so a String filter offers no change-tracking
        /// operators.
        /// </summary>
        private static ConditionOperator[] StringOperators
        {
            get
            {
                if (ConditionOperatorExcludedEnumComboBox.stringOperators == null)
                {
                    ConditionOperatorExcludedEnumComboBox.stringOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.CONTAINS, ConditionOperator.NOT_CONTAINS, ConditionOperator.MATCHES_REGEX };
                }
                return ConditionOperatorExcludedEnumComboBox.stringOperators;
            }
        }

        /// <summary>
        /// Two entries, so an Enumeration filter offers only EQUAL and NOT_EQUAL.
        /// </summary>
        private static ConditionOperator[] EnumerationOperators
        {
            get
            {
                if (ConditionOperatorExcludedEnumComboBox.enumerationOperators == null)
                {
                    ConditionOperatorExcludedEnumComboBox.enumerationOperators = new ConditionOperator[] { ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL };
                }
                return ConditionOperatorExcludedEnumComboBox.enumerationOperators;
            }
        }

        /// <summary>
        /// YOUNGER and OLDER only; YOUNGER becomes the default selection for a DateTime filter.
        /// </summary>
        private static ConditionOperator[] DateTimeOperators
        {
            get
            {
                if (ConditionOperatorExcludedEnumComboBox.dateTimeOperators == null)
                {
                    ConditionOperatorExcludedEnumComboBox.dateTimeOperators = new ConditionOperator[] { ConditionOperator.YOUNGER, ConditionOperator.OLDER };
                }
                return ConditionOperatorExcludedEnumComboBox.dateTimeOperators;
            }
        }

        /// <summary>
        /// A getter-only replacement of the base property, kept out of designer serialization. The
        /// enum type is fixed in the constructor.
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
        /// Runs before any instance exists. Reading each property here creates its operator array,
        /// and each name array takes that array's length. For example, StringOperators yields 5
        /// slots holding the ToString text of EQUAL, NOT_EQUAL, CONTAINS, NOT_CONTAINS and
        /// MATCHES_REGEX.
        /// </summary>
        static ConditionOperatorExcludedEnumComboBox()
        {
            int num = 0;
            ConditionOperatorExcludedEnumComboBox.numericNames = new string[ConditionOperatorExcludedEnumComboBox.NumericOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorExcludedEnumComboBox.NumericOperators)
            {
                ConditionOperatorExcludedEnumComboBox.numericNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            ConditionOperatorExcludedEnumComboBox.stringNames = new string[ConditionOperatorExcludedEnumComboBox.StringOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorExcludedEnumComboBox.StringOperators)
            {
                ConditionOperatorExcludedEnumComboBox.stringNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            ConditionOperatorExcludedEnumComboBox.enumerationNames = new string[ConditionOperatorExcludedEnumComboBox.EnumerationOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorExcludedEnumComboBox.EnumerationOperators)
            {
                ConditionOperatorExcludedEnumComboBox.enumerationNames[num++] = conditionOperator.ToString();
            }
            num = 0;
            ConditionOperatorExcludedEnumComboBox.dateTimeNames = new string[ConditionOperatorExcludedEnumComboBox.DateTimeOperators.Length];
            foreach (ConditionOperator conditionOperator in ConditionOperatorExcludedEnumComboBox.DateTimeOperators)
            {
                ConditionOperatorExcludedEnumComboBox.dateTimeNames[num++] = conditionOperator.ToString();
            }
        }

        public ConditionOperatorExcludedEnumComboBox()
        {
            // Goes through the setter, which calls UpdateItems only if None differs from the
            // field's current value.
            this.ConditionFilter = ConditionFilter.None;
            base.EnumType = typeof(ConditionOperator);
        }

        protected override void UpdateItems()
        {
            object[] objArray;
            string[] strArrays = null;
            // There is no DualProperty case, so that value and None both reach default and return
            // after base.UpdateItems.
            switch (this.ConditionFilter)
            {
                case ConditionFilter.Numeric:
                    {
                        strArrays = ConditionOperatorExcludedEnumComboBox.numericNames;
                        base.EnumValues = ConditionOperatorExcludedEnumComboBox.NumericOperators;
                        break;
                    }
                case ConditionFilter.DateTime:
                    {
                        strArrays = ConditionOperatorExcludedEnumComboBox.dateTimeNames;
                        base.EnumValues = ConditionOperatorExcludedEnumComboBox.DateTimeOperators;
                        break;
                    }
                case ConditionFilter.Enumeration:
                    {
                        strArrays = ConditionOperatorExcludedEnumComboBox.enumerationNames;
                        base.EnumValues = ConditionOperatorExcludedEnumComboBox.EnumerationOperators;
                        break;
                    }
                case ConditionFilter.String:
                    {
                        strArrays = ConditionOperatorExcludedEnumComboBox.stringNames;
                        base.EnumValues = ConditionOperatorExcludedEnumComboBox.StringOperators;
                        break;
                    }
                default:
                    {
                        base.UpdateItems();
                        return;
                    }
            }
            // Clearing first makes the new subset replace the previous list rather than add to it.
            base.Items.Clear();
            // strArrays and EnumValues come from the same case and have equal length, so index i
            // stays in range. Each slot gets the display name of its operator.
            for (int i = 0; i < base.EnumValues.Length; i++)
            {
                strArrays[i] = ((Enum)base.EnumValues.GetValue(i)).GetDisplayName();
            }
            ComboBox.ObjectCollection items = base.Items;
            objArray = strArrays;
            items.AddRange(objArray);
            // Selects the first entry; for example, an Enumeration filter shows two items and
            // selects EQUAL.
            if (strArrays.Length != 0)
            {
                this.SelectedIndex = 0;
            }
        }
    }
}
