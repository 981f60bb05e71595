using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.UI.Commands;
using CoreConditionalOperator = Cysaren.ServerSentinel.Conditions.ConditionalOperator;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    /// <summary>
    /// Edits a group of criteria joined by one conditional operator (and, or, xor); a group holds
    /// comparisons and further groups, which its buttons add.
    /// </summary>
    [TemplatePart(Name = AddCriterionButtonName, Type = typeof(ButtonBase))]
    [TemplatePart(Name = AddGroupButtonName, Type = typeof(ButtonBase))]
    public class CriterionGroupControl : CriterionControlBase
    {
        private const string AddCriterionButtonName = "PART_AddCriterionButton";
        private const string AddGroupButtonName = "PART_AddGroupButton";

        public static readonly DependencyProperty OperatorProperty = DependencyProperty.Register(nameof(Operator), typeof(ConditionalOperator), typeof(CriterionGroupControl), new PropertyMetadata(ConditionalOperator.And));

        private readonly ICommand m_DeleteCommand;
        private ButtonBase m_AddCriterionButton;
        private ButtonBase m_AddGroupButton;

        static CriterionGroupControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CriterionGroupControl), new FrameworkPropertyMetadata(typeof(CriterionGroupControl)));
        }

        /// <summary>
        /// Shows <paramref name="pCriterion"/> on the properties of <paramref name="pDataType"/>.
        /// </summary>
        public CriterionGroupControl(Type pDataType, ConditionalCriterion pCriterion)
            : base(pDataType)
        {
            // Each child gets this command in Add, so a child's delete removes it from its own
            // group only. Removing an item that is not in the collection does nothing.
            m_DeleteCommand = new DelegateCommand<CriterionControlBase>(pItem => Criteria.Remove(pItem));
            Criteria = new ObservableCollection<CriterionControlBase>();
            // The core and editor operator enums are mapped by member name. Both must keep the
            // same names, or Enum.Parse throws an ArgumentException.
            Operator = (ConditionalOperator)Enum.Parse(typeof(ConditionalOperator), pCriterion.Operator.ToString());
            foreach (Criterion lOperand in pCriterion.Operands)
            {
                // Nested groups become nested group editors, recursively. Every other criterion
                // becomes a single comparison editor.
                Add(lOperand is ConditionalCriterion lGroup ? new CriterionGroupControl(pDataType, lGroup) : (CriterionControlBase)new CriterionControl(pDataType, lOperand));
            }
        }

        /// <summary>
        /// The criteria of the group, in their order.
        /// </summary>
        public ObservableCollection<CriterionControlBase> Criteria { get; }

        public ConditionalOperator Operator
        {
            get { return (ConditionalOperator)GetValue(OperatorProperty); }
            set { SetValue(OperatorProperty, value); }
        }

        /// <summary>
        /// The group as a conditional criterion of its criteria.
        /// </summary>
        public override Criterion ToCriterion()
        {
            // This is the reverse mapping by name, so it depends on the same matching member
            // names.
            var lOperator = (CoreConditionalOperator)Enum.Parse(typeof(CoreConditionalOperator), Operator.ToString());
            // The operands are built in the shown order. An empty group yields a conditional
            // criterion with no operands.
            return new ConditionalCriterion(lOperator, Criteria.Select(pItem => pItem.ToCriterion()).ToList());
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Unhooking the old button first keeps a re-applied template from leaving a handler on
            // it. If a part is missing or is not a ButtonBase, that add action is simply
            // unavailable.
            if (m_AddCriterionButton != null)
                m_AddCriterionButton.Click -= OnAddCriterionButtonClick;
            if ((m_AddCriterionButton = GetTemplateChild(AddCriterionButtonName) as ButtonBase) != null)
                m_AddCriterionButton.Click += OnAddCriterionButtonClick;

            if (m_AddGroupButton != null)
                m_AddGroupButton.Click -= OnAddGroupButtonClick;
            if ((m_AddGroupButton = GetTemplateChild(AddGroupButtonName) as ButtonBase) != null)
                m_AddGroupButton.Click += OnAddGroupButtonClick;
        }

        private void Add(CriterionControlBase pCriterionControl)
        {
            // This is set before adding, so every item in Criteria always carries the delete
            // command.
            pCriterionControl.DeleteCommand = m_DeleteCommand;
            Criteria.Add(pCriterionControl);
        }

        /// <summary>
        /// Adds a comparison of the data type's first property.
        /// </summary>
        private void OnAddCriterionButtonClick(object pSender, RoutedEventArgs pEventArgs)
        {
            Add(new CriterionControl(DataType, null));
        }

        /// <summary>
        /// Adds an empty "and" group.
        /// </summary>
        private void OnAddGroupButtonClick(object pSender, RoutedEventArgs pEventArgs)
        {
            Add(new CriterionGroupControl(DataType, new ConditionalCriterion(CoreConditionalOperator.And)));
        }
    }
}
