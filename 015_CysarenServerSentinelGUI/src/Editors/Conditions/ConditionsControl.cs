/*
 * Edits a list of conditions in a templated WPF control by keeping one ConditionControl entry per
 * condition in ConditionControls next to the Conditions list it mirrors. The entries are rebuilt
 * when DataType, Conditions or AvailableActions changes. Conditions added by the three add
 * buttons, deleted through a shared command, or reordered by drag and drop are changed in both
 * lists so the two stay in step. A reorder is applied only to ConditionControls, and its
 * CollectionChanged handler carries the move over to Conditions. Error reports that bubble up from
 * action controls inside the entries are collected in a set, from which HasErrors is recomputed
 * before ErrorsChanged is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Condition = Cysaren.ServerSentinel.Conditions.Condition;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    /// <summary>
    /// Every part is optional to OnApplyTemplate: it looks each one up with an as-cast and skips
    /// any that is missing or of another type.
    /// </summary>
    [TemplatePart(Name = "PART_AddSimpleConditionButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_AddComplexConditionButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_AddTrueConditionButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    public class ConditionsControl : Control
    {
        #region Template Parts

        /// <summary>
        /// These names must match the TemplatePart attributes above and the x:Name values in the
        /// control's template, or GetTemplateChild returns null for that part.
        /// </summary>
        private const string AddSimpleConditionButtonName = "PART_AddSimpleConditionButton";
        private const string AddComplexConditionButtonName = "PART_AddComplexConditionButton";
        private const string AddTrueConditionButtonName = "PART_AddTrueConditionButton";
        private const string ItemsControlName = "PART_ItemsControl";

        #endregion

        #region Dependency Properties

        /// <summary>
        /// AvailableActions, Conditions and DataType all lead into
        /// ApplyConditionsToConditionControls, so they may be set in any order; the entries are
        /// built once the last of the three is non-null.
        /// </summary>
        public static readonly DependencyProperty AvailableActionsProperty = DependencyProperty.Register(nameof(AvailableActions), typeof(IEnumerable<Actions.Action>), typeof(ConditionsControl), new PropertyMetadata(null, OnAvailableActionsChanged));

        /// <summary>
        /// The list is edited in place: added, deleted and reordered conditions are applied to it
        /// directly, so the owner of the list sees the changes without copying them back.
        /// </summary>
        public static readonly DependencyProperty ConditionsProperty = DependencyProperty.Register(nameof(Conditions), typeof(IList<Condition>), typeof(ConditionsControl), new PropertyMetadata(null, OnConditionsChanged));

        /// <summary>
        /// Read-only from outside: only the private setter can assign the collection. The
        /// constructor assigns it once and later code only clears, fills or reorders it, so the
        /// CollectionChanged subscription made there stays attached to the live collection.
        /// </summary>
        private static readonly DependencyPropertyKey ConditionControlsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(ConditionControls), typeof(ObservableCollection<ConditionControl>), typeof(ConditionsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ConditionControlsProperty = ConditionControlsPropertyKey.DependencyProperty;

        public static readonly DependencyProperty DataTypeProperty = DependencyProperty.Register(nameof(DataType), typeof(Type), typeof(ConditionsControl), new PropertyMetadata(null, OnDataTypePropertyChanged));

        /// <summary>
        /// Recomputed from m_ErrorEmitters after every error report and every deletion, so a value
        /// set from outside lasts only until the next one.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register(nameof(HasErrors), typeof(bool), typeof(ConditionsControl), new PropertyMetadata(false));

        #endregion
        #region Properties

        public IEnumerable<Actions.Action> AvailableActions
        {
            get { return (IEnumerable<Actions.Action>)GetValue(AvailableActionsProperty); }
            set { SetValue(AvailableActionsProperty, value); }
        }

        public IList<Condition> Conditions
        {
            get { return (IList<Condition>)GetValue(ConditionsProperty); }
            set { SetValue(ConditionsProperty, value); }
        }

        public ObservableCollection<ConditionControl> ConditionControls
        {
            get { return (ObservableCollection<ConditionControl>)GetValue(ConditionControlsProperty); }
            private set { SetValue(ConditionControlsPropertyKey, value); }
        }

        public Type DataType
        {
            get { return (Type)GetValue(DataTypeProperty); }
            set { SetValue(DataTypeProperty, value); }
        }

        public bool HasErrors
        {
            get { return (bool)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }

        #endregion
        #region Commands

        /// <summary>
        /// One command instance is shared by every entry; it receives the entry to delete as its
        /// parameter.
        /// </summary>
        private readonly ICommand m_DeleteCommand;

        #endregion
        #region Variables

        /// <summary>
        /// Holds the action controls that last reported HasErrors as true; being a set, repeated
        /// reports from the same control count once.
        /// </summary>
        private readonly ISet<Control> m_ErrorEmitters;

        private ButtonBase m_AddComplexConditionButton;
        private ButtonBase m_AddSimpleConditionButton;
        private ButtonBase m_AddTrueConditionButton;
        private ItemsControl m_ItemsControl;

        private ConditionDropAdorner m_ConditionDropAdorner;
        /// <summary>
        /// The (entry index, side) pair for which the drop indicator was last drawn, or null when
        /// no indicator is current.
        /// </summary>
        private Tuple<int, Dock> m_LocationInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// The style key override makes WPF look up this control's default style by its own type,
        /// and Focusable false keeps keyboard focus off the container so it goes to the buttons and
        /// entries inside.
        /// </summary>
        static ConditionsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ConditionsControl), new FrameworkPropertyMetadata(typeof(ConditionsControl)));
            FocusableProperty.OverrideMetadata(typeof(ConditionsControl), new FrameworkPropertyMetadata(false));
        }

        /// <summary>
        /// Starts with no entries; the entries are built once DataType, Conditions and
        /// AvailableActions are set, and the errors of their action rows are collected here.
        /// </summary>
        public ConditionsControl()
        {
            m_ErrorEmitters = new HashSet<Control>();
            m_DeleteCommand = new UI.Commands.DelegateCommand<ConditionControl>(DeleteCondition);
            ConditionControls = new ObservableCollection<ConditionControl>();
            ConditionControls.CollectionChanged += OnConditionsChanged;
            AddHandler(ActionControl.ErrorsChangedEvent, new RoutedEventHandler(HandleActionControlErrorChangedEvent));
        }

        #endregion
        #region Events

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #endregion

        #region Methods
        #region Private

        /// <summary>
        /// Simple gives an unnamed condition with the criterion StatusFlag == SensorStatus.OK,
        /// Complex wraps that same comparison in an Or group and gives it a numbered name, and True
        /// gives a criterion with no comparison under a fixed resource name.
        /// </summary>
        private void AddCondition(InsertPosition pPosition)
        {
            var condition = new Condition();
            switch (pPosition)
            {
                case InsertPosition.Simple:
                    condition.Criterion = new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Equality, new ConstantOperand(SensorStatus.OK));
                    break;
                case InsertPosition.Complex:
                    // The number is taken before the new condition is added, so with two existing
                    // conditions the new one is numbered 3.
                    condition.Name = Properties.Resources.Condition_Header_Complex.FormatStringInv(Conditions.Count + 1);
                    condition.Criterion = new ConditionalCriterion(ServerSentinel.Conditions.ConditionalOperator.Or, new Criterion[] { new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Equality, new ConstantOperand(SensorStatus.OK)) });
                    break;
                case InsertPosition.True:
                    condition.Name = Properties.Resources.Condition_Header_ExecuteAlways;
                    condition.Criterion = new TrueCriterion();
                    break;
            }

            var conditionControl = new ConditionControl(condition, DataType, AvailableActions) { DeleteCommand = m_DeleteCommand };

            // The entry and the condition are appended at the same end, which keeps the entries
            // in the order of their conditions.
            ConditionControls.Add(conditionControl);
            Conditions.Add(condition);
            // Requests focus traversal downward starting from the new entry.
            conditionControl.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
        }

        private void ApplyConditionsToConditionControls()
        {
            // When the counts already match, the entries are taken as built; otherwise any entries
            // left from an earlier build are dropped, so a later change to one of the three
            // properties does not add a second set of entries.
            if (DataType == null || Conditions == null || AvailableActions == null || ConditionControls.Count == Conditions.Count)
            {
                return;
            }

            ConditionControls.Clear();

            foreach (Condition condition in Conditions)
            {
                // A condition whose entry cannot be built because its criterion names a property
                // missing from DataType gets no entry. A message box names its criterion and that
                // property, and the remaining conditions are still built.
                try
                {
                    ConditionControls.Add(new ConditionControl(condition, DataType, AvailableActions) { DeleteCommand = m_DeleteCommand });
                }
                catch (NHibernate.PropertyNotFoundException exception)
                {
                    MessageBox.Show(
                        Properties.Resources.PropertyNotFound.FormatString(condition.Criterion, exception.PropertyName),
                        Properties.Resources.ErrorCaption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Removes the condition and its entry. The entry's action controls are then dropped from
        /// the error set because, once they are gone, they can no longer report that their errors
        /// were cleared; without this step HasErrors could stay true for good.
        /// </summary>
        private void DeleteCondition(ConditionControl pConditionControl)
        {
            Conditions.Remove(pConditionControl.Condition);
            ConditionControls.Remove(pConditionControl);
            foreach (ActionControl actionControl in pConditionControl.Actions)
            {
                m_ErrorEmitters.Remove(actionControl);
            }

            HasErrors = m_ErrorEmitters.Count > 0;
            RaiseErrorsChanged(null);
        }

        /// <summary>
        /// Returns the index of the entry under the pointer and whether the pointer is in its upper
        /// (Top) or lower (Bottom) half, or (-1, Bottom) when no entry contains it. Example: an
        /// entry 80 units tall including margins gives Top at Y = 30 and Bottom at Y = 50.
        /// </summary>
        private static Tuple<int, Dock> GetDragDropPosition(DragEventArgs pDragEventArgs, ItemsControl pItemsControl)
        {
            for (int i = 0; i < pItemsControl.Items.Count; i++)
            {
                FrameworkElement element = (FrameworkElement)pItemsControl.ItemContainerGenerator.ContainerFromIndex(i);
                Rect bounds = VisualTreeHelper.GetDescendantBounds(element);
                // The margins are added so that the gap around an entry counts as part of it, and
                // a pointer between two entries still hits one of them.
                bounds.Width += element.Margin.Left + element.Margin.Right;
                bounds.Height += element.Margin.Top + element.Margin.Bottom;
                Point mousePosition = pDragEventArgs.GetPosition(element);

                if (!bounds.Contains(mousePosition))
                {
                    continue;
                }

                return mousePosition.Y < bounds.Height / 2 ? Tuple.Create(i, Dock.Top) : Tuple.Create(i, Dock.Bottom);
            }

            return Tuple.Create(-1, Dock.Bottom);
        }

        /// <summary>
        /// The routed event bubbles up from any ActionControl in the visual tree below this
        /// control. Its current HasErrors value adds it to the error set or removes it, and the
        /// control's overall state is then recomputed.
        /// </summary>
        private void HandleActionControlErrorChangedEvent(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            // OriginalSource is used because the sender is always this control, which registered
            // the handler.
            var actionControl = pRoutedEventArgs.OriginalSource as ActionControl;
            if (actionControl != null)
            {
                if (actionControl.HasErrors)
                {
                    m_ErrorEmitters.Add(actionControl);
                }
                else
                {
                    m_ErrorEmitters.Remove(actionControl);
                }
            }

            HasErrors = m_ErrorEmitters.Count > 0;
            RaiseErrorsChanged(null);
        }

        #region Conditions / AvailableActions

        private static void OnAvailableActionsChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pDependencyPropertyChangedEventArgs)
        {
            var source = (ConditionsControl)pDependencyObject;
            source.ApplyConditionsToConditionControls();
        }

        /// <summary>
        /// The entries are cleared before rebuilding because a new list with the same count as the
        /// old one, for example three conditions replaced by three others, would otherwise pass the
        /// count check and keep the stale entries.
        /// </summary>
        private static void OnConditionsChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pDependencyPropertyChangedEventArgs)
        {
            var source = (ConditionsControl)pDependencyObject;
            source.ConditionControls.Clear();
            source.ApplyConditionsToConditionControls();
        }
        #endregion

        /// <summary>
        /// Callers pass null, which by the INotifyDataErrorInfo convention marks the errors of the
        /// control as a whole rather than of one property.
        /// </summary>
        private void RaiseErrorsChanged(string pPropertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(pPropertyName));
        }

        #endregion
        #region Public

        /// <summary>
        /// Looks up the template parts and wires the three add buttons. m_ItemsControl is stored
        /// for the drag handlers, which read the entries' containers and positions from it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are removed from the buttons of an earlier template before new ones are
            // wired, so applying a template again does not leave old buttons adding conditions.
            if (m_AddComplexConditionButton != null)
            {
                m_AddComplexConditionButton.Click -= BtnAddCondition_OnClick;
            }

            var addComplexConditionButton = GetTemplateChild(AddComplexConditionButtonName) as ButtonBase;
            if (addComplexConditionButton != null)
            {
                addComplexConditionButton.Click += BtnAddCondition_OnClick;
                m_AddComplexConditionButton = addComplexConditionButton;
            }

            if (m_AddSimpleConditionButton != null)
            {
                m_AddSimpleConditionButton.Click -= BtnAddSimpleCondition_OnClick;
            }

            var addSimpleConditionButton = GetTemplateChild(AddSimpleConditionButtonName) as ButtonBase;
            if (addSimpleConditionButton != null)
            {
                addSimpleConditionButton.Click += BtnAddSimpleCondition_OnClick;
                m_AddSimpleConditionButton = addSimpleConditionButton;
            }

            if (m_AddTrueConditionButton != null)
            {
                m_AddTrueConditionButton.Click -= BtnAddTrueCondition_OnClick;
            }

            var addTrueConditionButton = GetTemplateChild(AddTrueConditionButtonName) as ButtonBase;
            if (addTrueConditionButton != null)
            {
                addTrueConditionButton.Click += BtnAddTrueCondition_OnClick;
                m_AddTrueConditionButton = addTrueConditionButton;
            }

            var itemsControl = GetTemplateChild(ItemsControlName) as ItemsControl;
            if (itemsControl != null)
            {
                m_ItemsControl = itemsControl;
            }
        }

        private void BtnAddCondition_OnClick(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            AddCondition(InsertPosition.Complex);
        }

        private void BtnAddSimpleCondition_OnClick(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            AddCondition(InsertPosition.Simple);
        }

        private void BtnAddTrueCondition_OnClick(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            AddCondition(InsertPosition.True);
        }

        #region Conditions

        /// <summary>
        /// Mirrors a reorder of the entries onto Conditions, so the saved order follows the order
        /// shown on screen. The moved condition takes the place of the condition whose entry it
        /// displaced, looked up by condition, since a condition without an entry (one naming a
        /// property the data type lacks) shifts the indices of Conditions.
        /// </summary>
        private void OnConditionsChanged(object pSender, NotifyCollectionChangedEventArgs pNotifyCollectionChangedEventArgs)
        {
            if (pNotifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Move)
            {
                // Example: entries A, B, C, D and Move(0, 2) give B, C, A, D. The entry moved
                // down, so the displaced one is at 2 - 1, which is C, and Conditions moves A from
                // its own index to C's index.
                Conditions.Move(Conditions.IndexOf(ConditionControls[pNotifyCollectionChangedEventArgs.NewStartingIndex].Condition),
                    Conditions.IndexOf(ConditionControls[pNotifyCollectionChangedEventArgs.NewStartingIndex + (pNotifyCollectionChangedEventArgs.NewStartingIndex < pNotifyCollectionChangedEventArgs.OldStartingIndex ? 1 : -1)].Condition));
            }
        }
        #endregion

        #region DataType

        private static void OnDataTypePropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pDependencyPropertyChangedEventArgs)
        {
            var source = (ConditionsControl)pDependencyObject;
            source.ApplyConditionsToConditionControls();
        }

        #endregion

        #region Drag/Drop

        /// <summary>
        /// Reorders entries only when the dropped data carries a ConditionControl. The move on
        /// ConditionControls then reaches Conditions through the CollectionChanged handler.
        /// </summary>
        protected override void OnDrop(DragEventArgs pEventArgs)
        {
            base.OnDrop(pEventArgs);

            if (!pEventArgs.Data.GetDataPresent(typeof(ConditionControl)))
            {
                return;
            }

            var draggedElement = (ConditionControl)pEventArgs.Data.GetData(typeof(ConditionControl));
            Tuple<int, Dock> locationInfo = GetDragDropPosition(pEventArgs, m_ItemsControl);
            var sourceIndex = ConditionControls.IndexOf(draggedElement);
            var targetIndex = locationInfo.Item1;

            // Turns a slot into a Move target. Example with four entries: entry 0 dropped on the
            // lower half of entry 2 gives 2, then 3 for Bottom, then 2 because the source sits
            // before it, so Move(0, 2) places it after the old entry 2. Entry 3 dropped on the
            // upper half of entry 1 gives Move(3, 1).
            if (locationInfo.Item2 == Dock.Bottom)
            {
                targetIndex++;
            }

            if (sourceIndex < targetIndex)
            {
                targetIndex--;
            }

            if (sourceIndex != targetIndex)
            {
                ConditionControls.Move(sourceIndex, targetIndex);
            }

            // The indicator is removed and the cached slot cleared, so the next drag draws a fresh
            // indicator even over the same slot.
            if (m_ConditionDropAdorner != null)
            {
                AdornerLayer.GetAdornerLayer(this).Remove(m_ConditionDropAdorner);
            }

            m_LocationInfo = null;
            pEventArgs.Handled = true;
        }

        /// <summary>
        /// Draws a line at the top or bottom edge of the entry under the pointer to show where a
        /// drop would land, replacing the previous indicator.
        /// </summary>
        protected override void OnDragOver(DragEventArgs pEventArgs)
        {
            base.OnDragOver(pEventArgs);

            // The effect is Move on every drag-over, before any slot is found.
            pEventArgs.Effects = DragDropEffects.Move;

            Tuple<int, Dock> locationInfo = GetDragDropPosition(pEventArgs, m_ItemsControl);
            if (locationInfo.Item1 == -1)
            {
                return;
            }

            DependencyObject container = m_ItemsControl.ItemContainerGenerator.ContainerFromIndex(locationInfo.Item1);
            if (container == null)
            {
                return;
            }

            // Tuple equality compares index and side, so while the pointer stays in the same half
            // of the same entry the existing indicator is kept rather than rebuilt on every
            // drag-over.
            if (object.Equals(m_LocationInfo, locationInfo))
            {
                pEventArgs.Handled = true;
                return;
            }

            m_LocationInfo = locationInfo;
            var adornerLayer = AdornerLayer.GetAdornerLayer(this);
            var oldAdorner = m_ConditionDropAdorner;
            var newAdorner = new ConditionDropAdorner((FrameworkElement)container, locationInfo.Item2 == Dock.Bottom) { IsHitTestVisible = false };

            if (oldAdorner != null)
            {
                adornerLayer.Remove(oldAdorner);
            }

            adornerLayer.Add(newAdorner);
            m_ConditionDropAdorner = newAdorner;

            pEventArgs.Handled = true;
        }

        /// <summary>
        /// DragLeave is also raised when the pointer only passes from one child element to another,
        /// so the indicator is removed only when the pointer has left this control's own bounds.
        /// </summary>
        protected override void OnDragLeave(DragEventArgs pEventArgs)
        {
            base.OnDragLeave(pEventArgs);

            Point mousePosition = pEventArgs.GetPosition(this);
            Rect bounds = VisualTreeHelper.GetDescendantBounds(this);
            if (bounds.Contains(mousePosition))
            {
                return;
            }

            if (m_ConditionDropAdorner != null)
            {
                AdornerLayer.GetAdornerLayer(this).Remove(m_ConditionDropAdorner);
            }

            m_LocationInfo = null;
        }
        #endregion

        /// <summary>
        /// Asks each entry to validate itself. Conditions that got no entry during a rebuild are
        /// not reached.
        /// </summary>
        public void Validate()
        {
            ConditionControls.ForEach(pConditionControl => pConditionControl.Validate());
        }

        #endregion
        #endregion

        /// <summary>
        /// Chooses which default criterion and name AddCondition gives a new condition; the three
        /// values are bound to the three add buttons.
        /// </summary>
        private enum InsertPosition
        {
            Simple = 0,
            Complex = 1,
            True = 2
        }
    }
}
