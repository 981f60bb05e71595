using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Conditions;
using Jam.Utils;
using Condition = Cysaren.ServerSentinel.Conditions.Condition;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    /// <summary>
    /// Edits one comparison of a sensor data property: the property, the operator and, for the
    /// operators that need one, the value. A TrueCriterion gives an empty control.
    /// </summary>
    public class CriterionControl : CriterionControlBase
    {
        #region Dependency Properties

        public static readonly DependencyProperty PropertyProperty = DependencyProperty.Register(nameof(Property), typeof(Property), typeof(CriterionControl), new PropertyMetadata(null, OnPropertyPropertyChanged));

        public static readonly DependencyProperty OperatorProperty = DependencyProperty.Register(nameof(Operator), typeof(CriterionOperators), typeof(CriterionControl), new PropertyMetadata(CriterionOperators.Equality, OnOperatorPropertyChanged));

        /// <summary>
        /// Two-way by default, so a bound value editor writes its input back without a Mode on the
        /// binding.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(object), typeof(CriterionControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Read-only from outside; replaced only when Property changes.
        /// </summary>
        private static readonly DependencyPropertyKey OperatorsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(Operators), typeof(IEnumerable<CriterionOperator>), typeof(CriterionControl), new PropertyMetadata(null));

        public static readonly DependencyProperty OperatorsProperty = OperatorsPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey ValueVisibilityPropertyKey = DependencyProperty.RegisterReadOnly(nameof(ValueVisibility), typeof(Visibility), typeof(CriterionControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ValueVisibilityProperty = ValueVisibilityPropertyKey.DependencyProperty;

        #endregion

        #region Variables

        private readonly IList<Property> m_Properties;
        private readonly bool m_IsTrueCriterion;

        #endregion

        #region Constructors

        static CriterionControl()
        {
            // The default style is looked up by this type, so the theme must hold a style keyed on
            // CriterionControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CriterionControl), new FrameworkPropertyMetadata(typeof(CriterionControl)));
        }

        /// <summary>
        /// Shows <paramref name="pCriterion"/> on the properties of <paramref name="pDataType"/>.
        /// </summary>
        /// <exception cref="NHibernate.PropertyNotFoundException">The criterion compares a property the data type does not have.</exception>
        public CriterionControl(Type pDataType, Criterion pCriterion)
            : base(pDataType)
        {
            // Only the properties visible for conditions are offered; a criterion on any other
            // property throws below.
            m_Properties = SensorDataItemFactory.GetSensorDataItemFactory(pDataType).PropertyListVisibleCondition.Select(pInfo => new Property(pInfo)).ToList();
            // A TrueCriterion gets no property and converts back to a TrueCriterion whatever the
            // control shows.
            m_IsTrueCriterion = pCriterion is TrueCriterion;

            PropertyOperand lProperty = null;
            IOperand lValue = null;
            // A criterion of any other shape shows the first property, the default Equality
            // operator and no value.
            switch (pCriterion)
            {
                case BinaryCriterion lBinary:
                    lProperty = lBinary.LeftOperand;
                    lValue = lBinary.RightOperand;
                    Operator = GetOperator(lBinary.Operator, lBinary.RightOperand);
                    break;
                case FunctionCriterion lFunction:
                    lProperty = lFunction.Property;
                    lValue = lFunction.Parameter;
                    Operator = GetOperator(lFunction.Function, false);
                    break;
                // Only a negated function is read back; NotContains and NotLike are written in
                // this shape.
                case UnaryCriterion lUnary when lUnary.Operand is FunctionCriterion lNegated:
                    lProperty = lNegated.Property;
                    lValue = lNegated.Parameter;
                    Operator = GetOperator(lNegated.Function, true);
                    break;
            }

            // Property is set after Operator, so its change callback keeps the loaded operator
            // when the property offers it and replaces it otherwise.
            if (lProperty != null)
            {
                Property = m_Properties.FirstOrDefault(pItem => pItem.Value == lProperty.PropertyName)
                    ?? throw new NHibernate.PropertyNotFoundException(pDataType, lProperty.PropertyName);
            }
            else if (!m_IsTrueCriterion)
            {
                // With no properties at all Property stays null and Operators empty; a
                // TrueCriterion sets none, so Operators keeps its null default.
                Property = m_Properties.FirstOrDefault();
            }

            // Only a constant is shown as value; a last-value variable or a missing operand leaves
            // Value null.
            Value = (lValue as ConstantOperand)?.Value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The properties of the data type that a criterion can compare.
        /// </summary>
        public IEnumerable<Property> Properties => m_Properties;

        public Property Property
        {
            get { return (Property)GetValue(PropertyProperty); }
            set { SetValue(PropertyProperty, value); }
        }

        public CriterionOperators Operator
        {
            get { return (CriterionOperators)GetValue(OperatorProperty); }
            set { SetValue(OperatorProperty, value); }
        }

        /// <summary>
        /// The operators that fit the type of the selected property.
        /// </summary>
        public IEnumerable<CriterionOperator> Operators
        {
            get { return (IEnumerable<CriterionOperator>)GetValue(OperatorsProperty); }
            private set { SetValue(OperatorsPropertyKey, value); }
        }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// How the value of the selected property is entered and shown.
        /// </summary>
        public ValueMode ValueMode => Property?.ValueMode ?? ValueMode.String;

        /// <summary>
        /// Collapsed for the operators that compare with no value (changed, applies).
        /// </summary>
        public Visibility ValueVisibility
        {
            get { return (Visibility)GetValue(ValueVisibilityProperty); }
            private set { SetValue(ValueVisibilityPropertyKey, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The comparison as a criterion; changes are compared with the last value of the property.
        /// </summary>
        public override Criterion ToCriterion()
        {
            if (m_IsTrueCriterion)
            {
                return new TrueCriterion();
            }

            // Expects a selected property; Property.Value is read without a null check.
            var lProperty = new PropertyOperand(Property.Value);
            var lValue = new ConstantOperand(Value);
            // The changed operators compare with this variable instead of a constant, and
            // GetOperator recognises it on reading back.
            var lLastValue = new VariableOperand(Condition.LastValueVariable);
            switch (Operator)
            {
                case CriterionOperators.Equality: return new BinaryCriterion(lProperty, BinaryOperator.Equality, lValue);
                case CriterionOperators.Inequality: return new BinaryCriterion(lProperty, BinaryOperator.Inequality, lValue);
                case CriterionOperators.GreaterThan: return new BinaryCriterion(lProperty, BinaryOperator.GreaterThan, lValue);
                case CriterionOperators.GreaterThanOrEqual: return new BinaryCriterion(lProperty, BinaryOperator.GreaterThanOrEqual, lValue);
                case CriterionOperators.LessThan: return new BinaryCriterion(lProperty, BinaryOperator.LessThan, lValue);
                case CriterionOperators.LessThanOrEqual: return new BinaryCriterion(lProperty, BinaryOperator.LessThanOrEqual, lValue);
                case CriterionOperators.HasChanged: return new BinaryCriterion(lProperty, BinaryOperator.Inequality, lLastValue);
                case CriterionOperators.HasNotChanged: return new BinaryCriterion(lProperty, BinaryOperator.Equality, lLastValue);
                // The apply operators are stored as equality with the constant true or false;
                // GetOperator maps them back.
                case CriterionOperators.DoesApply: return new BinaryCriterion(lProperty, BinaryOperator.Equality, new ConstantOperand(true));
                case CriterionOperators.DoestNotApply: return new BinaryCriterion(lProperty, BinaryOperator.Equality, new ConstantOperand(false));
                case CriterionOperators.IsYounger: return new FunctionCriterion(lProperty, Function.IsYounger, lValue);
                case CriterionOperators.IsOlder: return new FunctionCriterion(lProperty, Function.IsOlder, lValue);
                case CriterionOperators.Contains: return new FunctionCriterion(lProperty, Function.Contains, lValue);
                case CriterionOperators.StartsWith: return new FunctionCriterion(lProperty, Function.StartsWith, lValue);
                case CriterionOperators.EndsWith: return new FunctionCriterion(lProperty, Function.EndsWith, lValue);
                case CriterionOperators.Like: return new FunctionCriterion(lProperty, Function.Like, lValue);
                // The negations wrap the function in Not, the shape the constructor reads back for
                // NotContains and NotLike.
                case CriterionOperators.NotContains: return new UnaryCriterion(UnaryOperator.Not, new FunctionCriterion(lProperty, Function.Contains, lValue));
                case CriterionOperators.NotLike: return new UnaryCriterion(UnaryOperator.Not, new FunctionCriterion(lProperty, Function.Like, lValue));
                default: throw new InvalidOperationException(Operator.ToString());
            }
        }

        private static CriterionOperators GetOperator(BinaryOperator pOperator, IOperand pRightOperand)
        {
            bool lIsLastValue = (pRightOperand as VariableOperand)?.Variable == Condition.LastValueVariable;
            object lConstant = (pRightOperand as ConstantOperand)?.Value;
            switch (pOperator)
            {
                case BinaryOperator.Equality:
                    // An Equality whose value is the constant true or false reads back as
                    // DoesApply or DoestNotApply, whatever was chosen when it was written.
                    return lIsLastValue ? CriterionOperators.HasNotChanged : true.Equals(lConstant) ? CriterionOperators.DoesApply : false.Equals(lConstant) ? CriterionOperators.DoestNotApply : CriterionOperators.Equality;
                case BinaryOperator.Inequality:
                    return lIsLastValue ? CriterionOperators.HasChanged : CriterionOperators.Inequality;
                case BinaryOperator.GreaterThan: return CriterionOperators.GreaterThan;
                case BinaryOperator.GreaterThanOrEqual: return CriterionOperators.GreaterThanOrEqual;
                case BinaryOperator.LessThan: return CriterionOperators.LessThan;
                // Any binary operator not named above reads back as LessThanOrEqual.
                default: return CriterionOperators.LessThanOrEqual;
            }
        }

        private static CriterionOperators GetOperator(Function pFunction, bool pNegated)
        {
            switch (pFunction)
            {
                case Function.Contains: return pNegated ? CriterionOperators.NotContains : CriterionOperators.Contains;
                case Function.Like: return pNegated ? CriterionOperators.NotLike : CriterionOperators.Like;
                case Function.StartsWith: return CriterionOperators.StartsWith;
                case Function.EndsWith: return CriterionOperators.EndsWith;
                case Function.IsYounger: return CriterionOperators.IsYounger;
                // Any function not named above reads back as IsOlder; negation is kept only for
                // Contains and Like.
                default: return CriterionOperators.IsOlder;
            }
        }

        /// <summary>
        /// The operators of a property: by its value mode, and the age operators for dates.
        /// </summary>
        private static CriterionOperators GetOperators(Property pProperty)
        {
            // A nullable date gets the date operators as well.
            Type lType = Nullable.GetUnderlyingType(pProperty.Type) ?? pProperty.Type;
            // Dates are checked before the value mode, so a date property gets the date group
            // whatever its mode.
            if (lType == typeof(DateTime)) return CriterionOperators.DateTime;
            switch (pProperty.ValueMode)
            {
                case ValueMode.Boolean: return CriterionOperators.Bool;
                case ValueMode.Enum: return CriterionOperators.Enum;
                case ValueMode.String: return CriterionOperators.String;
                default: return CriterionOperators.Numeric;
            }
        }

        private static void OnPropertyPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEventArgs)
        {
            var lSource = (CriterionControl)pDependencyObject;
            var lProperty = (Property)pEventArgs.NewValue;
            if (lProperty == null)
            {
                lSource.Operators = Enumerable.Empty<CriterionOperator>();
                return;
            }

            CriterionOperators lOperators = GetOperators(lProperty);
            // CriterionOperators is a flag set: the groups are combinations, and only their
            // single-bit members become list entries.
            lSource.Operators = Enum.GetValues(typeof(CriterionOperators)).Cast<CriterionOperators>()
                .Where(pItem => IsSingleFlag(pItem) && lOperators.HasFlag(pItem))
                .Select(pItem => new CriterionOperator(pItem, pItem.GetDisplayName(), pItem.GetIcon(IconSize.Size16)?.ToBitmapImage()))
                .ToList();
            // An operator the new property does not offer is replaced by its first one.
            if (!lOperators.HasFlag(lSource.Operator))
            {
                // The group must hold at least one single-bit operator, or First throws.
                lSource.Operator = lSource.Operators.First().Value;
            }
        }

        private static void OnOperatorPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEventArgs)
        {
            var lOperator = (CriterionOperators)pEventArgs.NewValue;
            // These operators compare with the last value or a fixed boolean, so no value is
            // entered for them.
            bool lHasNoValue = lOperator == CriterionOperators.HasChanged || lOperator == CriterionOperators.HasNotChanged
                || lOperator == CriterionOperators.DoesApply || lOperator == CriterionOperators.DoestNotApply;
            ((CriterionControl)pDependencyObject).ValueVisibility = lHasNoValue ? Visibility.Collapsed : Visibility.Visible;
        }

        private static bool IsSingleFlag(CriterionOperators pOperator)
        {
            int lValue = (int)pOperator;
            // x & (x - 1) clears the lowest set bit, so it is zero only for one bit: 8 & 7 = 0,
            // but 12 & 11 = 8; zero itself is no flag.
            return lValue != 0 && (lValue & (lValue - 1)) == 0;
        }

        #endregion
    }
}
