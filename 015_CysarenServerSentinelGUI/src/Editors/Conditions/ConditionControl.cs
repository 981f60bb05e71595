/*
 * Provides a WPF control that edits one Condition: a criterion editor, a list of action rows, and
 * a name that can follow the criterion automatically. The constructor picks a group editor or a
 * single criterion editor from the criterion's runtime type. For a single criterion it watches
 * Property, Operator and Value, and rebuilds the name through CreateName while the name is still
 * automatic. Automatic names are stored on the condition with a "$$" marker, which the constructor
 * reads back to restore that state. When keyboard focus leaves the control, the edited criterion
 * and action list are written back into the Condition, and the whole control can be dragged out as
 * a drag-and-drop data object.
 */
namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
    using Cysaren.ServerSentinel.Actions;
    using Cysaren.ServerSentinel.Conditions;
    using HelperForms;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Cysaren;
    using Cysaren.ExtensionMethods;
    using UI.Adorners;
    using UI.Commands;
    using JetBrains.Annotations;
    using UI.Controls.ListViewDragDrop;
    using Action = Cysaren.ServerSentinel.Actions.Action;
    using Condition = Cysaren.ServerSentinel.Conditions.Condition;
    using ListControl = System.Windows.Controls.ListBox;
    using ListItemControl = System.Windows.Controls.ListBoxItem;
    using Windows = System.Windows.Controls;

    /// <summary>
    /// Both parts are optional: OnApplyTemplate wires a Click handler only when the template
    /// supplies a ButtonBase under that name.
    /// </summary>
    [TemplatePart(Name = AddActionButtonTemplateName, Type = typeof(ButtonBase))]
    [TemplatePart(Name = ConfigureButtonTemplateName, Type = typeof(ButtonBase))]
    public class ConditionControl : ControlBase {
        private const string AddActionButtonTemplateName = "PART_AddActionButton";

        private const string ConfigureButtonTemplateName = "PART_ConfigureButton";

        /// <summary>
        /// Read-only dependency properties keep their keys private, so only this class can set the
        /// value while the public property stays bindable.
        /// </summary>
        private static readonly DependencyPropertyKey ActionsPropertyKey;

        public static readonly DependencyProperty ActionsProperty;

        private static readonly DependencyPropertyKey AvailableActionsPropertyKey;

        public static readonly DependencyProperty AvailableActionsProperty;

        public static readonly DependencyProperty CriterionProperty;

        private static readonly DependencyPropertyKey CriterionVisibilityPropertyKey;

        public static readonly DependencyProperty CriterionVisibilityProperty;

        public static readonly DependencyProperty ConditionNameProperty;

        /// <summary>
        /// One command instance is shared by every action row; it removes the row it is invoked
        /// with from Actions.
        /// </summary>
        private readonly ICommand _DeleteCommand;

        /// <summary>
        /// True while the shown name equals what CreateName would produce; only then do criterion
        /// edits regenerate the name.
        /// </summary>
        private bool _IsConditionNameAutomatic;

        private ButtonBase _PART_AddActionButton;

        private ButtonBase _PART_ConfigureButton;

        /// <summary>
        /// Exists only while DoDragDrop runs, so AdjustDrag has something to move.
        /// </summary>
        private DragAdorner _DragAdorner;

        /// <summary>
        /// Set on left button down and cleared on button up or after a drag; OnMouseMove starts a
        /// drag only while it has a value.
        /// </summary>
        private Point? _DragStartPoint;

        private readonly Condition _Condition;

        static ConditionControl() {
            ActionsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(Actions), typeof(ICollection<ActionControl>), typeof(ConditionControl), new PropertyMetadata(null));
            ActionsProperty = ActionsPropertyKey.DependencyProperty;

            // Makes the control itself focusable by default, not only its child editors.
            FocusableProperty.OverrideMetadata(typeof(ConditionControl), new FrameworkPropertyMetadata(true));

            AvailableActionsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(AvailableActions), typeof(IEnumerable<Action>), typeof(ConditionControl), new PropertyMetadata(null));
            AvailableActionsProperty = AvailableActionsPropertyKey.DependencyProperty;

            CriterionVisibilityPropertyKey = DependencyProperty.RegisterReadOnly(nameof(CriterionVisibility), typeof(Visibility), typeof(ConditionControl), new PropertyMetadata(Visibility.Visible));
            CriterionVisibilityProperty = CriterionVisibilityPropertyKey.DependencyProperty;
            // Points the default style lookup at this type, so the themed template with the PART_
            // buttons is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ConditionControl), new FrameworkPropertyMetadata(typeof(ConditionControl)));

            // Binds two-way by default, and every change runs ConditionNameProperty_Changed, which
            // is what writes the name into Condition.Name.
            ConditionNameProperty = DependencyProperty.Register("ConditionName", typeof(string), typeof(ConditionControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ConditionNameProperty_Changed));
            CriterionProperty = DependencyProperty.Register("Criterion", typeof(Windows.Control), typeof(ConditionControl), new PropertyMetadata(null));
        }

        public ConditionControl([NotNull] Condition pCondition, Type pDataType, IEnumerable<Action> pAvailableActions) {
            _DeleteCommand = new DelegateCommand<ActionControl>(DeleteDataCommand);

            // Must exist before the action rows are added at the end of the constructor.
            Actions = new System.Collections.ObjectModel.ObservableCollection<ActionControl>();
            AvailableActions = pAvailableActions;

            _Condition = pCondition;
            // Criterion is still null here, so the change callback returns early and neither
            // Condition.Name nor the automatic flag is touched.
            ConditionName = pCondition.Name;
            // Criterion types not matched here leave Criterion null, which makes the naming logic
            // and the write-back on focus loss skip it.
            switch (pCondition.Criterion) {
                case ConditionalCriterion vGroup:
                    Criterion = new CriterionGroupControl(pDataType, vGroup);

                    break;

                case BinaryCriterion _:
                case FunctionCriterion _:
                case UnaryCriterion _:
                    Criterion = new CriterionControl(pDataType, pCondition.Criterion);

                    // An empty name is replaced by a generated one; since Criterion is now set,
                    // the change callback sees it equals CreateName, marks it automatic and stores
                    // it with "$$". A non-empty stored name that carries the "$$" marker is
                    // treated as automatic again.
                    if (String.IsNullOrEmpty(ConditionName)) {
                        ConditionName = CreateName();
                    } else if (pCondition.NameInternal.StartsWith("$$", StringComparison.Ordinal)) {
                        _IsConditionNameAutomatic = true;
                    }

                    // Each edit of the single criterion calls AdjustName, which regenerates the
                    // name only while it is automatic.
                    System.ComponentModel.DependencyPropertyDescriptor.
                        FromProperty(CriterionControl.PropertyProperty, typeof(CriterionControl)).
                        AddValueChanged(Criterion, Criterion_PropertyPropertyChanged);
                    System.ComponentModel.DependencyPropertyDescriptor.
                        FromProperty(CriterionControl.OperatorProperty, typeof(CriterionControl)).
                        AddValueChanged(Criterion, Criterion_OperatorPropertyChanged);
                    System.ComponentModel.DependencyPropertyDescriptor.
                        FromProperty(CriterionControl.ValueProperty, typeof(CriterionControl)).
                        AddValueChanged(Criterion, Criterion_ValuePropertyChanged);
                    break;

                case TrueCriterion _:
                    Criterion = new CriterionControl(pDataType, pCondition.Criterion);
                    // A true criterion has nothing to edit, so its area is hidden and no name
                    // tracking is set up.
                    CriterionVisibility = Visibility.Collapsed;

                    break;
            }

            // Rebuilds one row per associated action, in stored order.
            foreach (var vPair in pCondition.AssociatedActions)
                AddAction(vPair);
        }

        /// <summary>
        /// A null action gives an empty row, as the Add button creates; every row gets the same
        /// action list and delete command.
        /// </summary>
        private void AddAction([CanBeNull] Action pAction = null) {
            Actions.Add(new ActionControl(pAction, AvailableActions) {
                DeleteCommand = _DeleteCommand
            });
        }

        /// <summary>
        /// Builds "property operator value" text. The value is formatted per ValueMode only while
        /// the value field is visible; for example Percentage 50 becomes 50 / 100 = 0.5, shown as
        /// 50.00% in en-US, and Decimal 3.14159 becomes "3.14". A hidden value yields null, leaving
        /// "Prop Op " which Trim turns into "Prop Op".
        /// </summary>
        private string CreateName() {
            if (!(Criterion is CriterionControl vCriterionControl)) {
                throw new InvalidOperationException("CreateName is only valid for CriterionControl");
            }

            var vValue = vCriterionControl.ValueVisibility == Visibility.Visible
                ? vCriterionControl.ValueMode switch
                {
                    ValueMode.Byte => (string.Format("{0} {1}",
                        new ByteConverter().Convert(vCriterionControl.Value, null, null, null),
                        new ByteUnitConverter().Convert(vCriterionControl.Value, null, null, null))),

                    ValueMode.Enum => ((Enum)vCriterionControl.Value).GetDisplayName(),

                    ValueMode.Decimal => string.Format(CultureInfo.CurrentCulture, "{0:0.00}", vCriterionControl.Value),

                    ValueMode.Percentage => string.Format(CultureInfo.CurrentCulture, "{0:P2}",
                        Convert.ToDouble(vCriterionControl.Value, NumberFormatInfo.InvariantInfo) / 100),

                    ValueMode.Time => string.Format("{0} {1}", new TimeConverter().Convert(vCriterionControl.Value, null, null, null),
                        new TimeUnitConverter().Convert(vCriterionControl.Value, null, null, null)),

                    _ => vCriterionControl.Value?.ToString()
                }
                : null;

            return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", vCriterionControl.Property.DisplayName,
                vCriterionControl.Operator.GetDisplayName(), vValue).Trim();
        }

        /// <summary>
        /// Receives the row whose delete command fired.
        /// </summary>
        private void DeleteDataCommand([NotNull] ActionControl pData) => Actions.Remove(pData);

        /// <summary>
        /// Called when a template is applied to the control.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // Detaches the button from any earlier template first, so a reapplied template does
            // not leave the old button wired; removal works with a new delegate because delegates
            // compare by target and method.
            _PART_AddActionButton?.RemoveHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(PART_AddActionButton_Click));

            if (GetTemplateChild(AddActionButtonTemplateName) is System.Windows.Controls.Primitives.ButtonBase vButtonBase) {
                vButtonBase.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(PART_AddActionButton_Click));
                _PART_AddActionButton = vButtonBase;
            }

            _PART_ConfigureButton?.RemoveHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(PART_ConfigureButton_Click));

            if (GetTemplateChild(ConfigureButtonTemplateName) is System.Windows.Controls.Primitives.ButtonBase button) {
                button.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(PART_ConfigureButton_Click));
                _PART_ConfigureButton = button;
            }
        }

        private void PART_AddActionButton_Click([NotNull] object sender, [NotNull] RoutedEventArgs e) => AddAction();

        /// <summary>
        /// Skipped during construction while Criterion is null. For a single criterion, a name
        /// equal to the generated one becomes automatic and is stored with the "$$" marker; any
        /// other name is stored as typed. Group criteria always store the name as typed.
        /// </summary>
        private static void ConditionNameProperty_Changed([NotNull] DependencyObject pD, DependencyPropertyChangedEventArgs e) {
            var pSource = (ConditionControl)pD;
            var vName = e.NewValue as string;

            if (pSource.Criterion == null)
                return;

            if (pSource.Criterion is CriterionControl) {
                var vNewName = pSource.CreateName();
                pSource._IsConditionNameAutomatic = String.Equals(vName, vNewName, StringComparison.Ordinal);

                // Setting the generated name re-enters this callback with non-empty text, which
                // then marks it automatic and stores it; the return keeps the empty value from
                // being stored.
                if (String.IsNullOrEmpty(vName)) {
                    pSource.ConditionName = vNewName;
                    return;
                }

                if (pSource._IsConditionNameAutomatic)
                    vName = "$$" + vName;
            }

            pSource.Condition.Name = vName;
        }

        /// <summary>
        /// Shows the shared ConditionEditor dialog for this condition, owned by the window
        /// containing this control, and detaches the condition afterwards. Copying Condition.Name
        /// back runs the change callback so the displayed name and automatic state match the
        /// condition.
        /// </summary>
        private void PART_ConfigureButton_Click([NotNull] object sender, [NotNull] RoutedEventArgs e) {
            ConditionEditor.Instance.Condition = Condition;
            ConditionEditor.Instance.ShowDialog(new Wpf32Window(Window.GetWindow(this)));
            ConditionEditor.Instance.Condition = null;
            ConditionName = Condition.Name;
        }

        private void Criterion_PropertyPropertyChanged(object sender, EventArgs e) => AdjustName();

        private void Criterion_OperatorPropertyChanged(object sender, EventArgs e) => AdjustName();

        private void Criterion_ValuePropertyChanged(object sender, EventArgs e) => AdjustName();

        /// <summary>
        /// Called when <see cref="F:System.Windows.UIElement.GiveFeedback" /> is invoked on this element in the event route.
        /// </summary>
        /// <param name="pEventArgs">Event data for the event.</param>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs pEventArgs) {
            // Raised repeatedly while DoDragDrop runs, which keeps the drag adorner following the
            // mouse.
            base.OnGiveFeedback(pEventArgs);
            AdjustDrag();
        }

        /// <summary>
        /// Called when an unhandled <see cref="E:System.Windows.Input.Keyboard.IsKeyboardFocusWithinChanged" /> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="pEventArgs">The <see cref="T:System.Windows.DependencyPropertyChangedEventArgs" /> that contains the event data.</param>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs pEventArgs) {
            // Only losing focus matters. The criterion is rebuilt from the editor (null if it is
            // not a CriterionControlBase), and the associated actions are replaced by each row's
            // Action in row order.
            var vHasFocus = (bool)pEventArgs.NewValue;
            if (vHasFocus)
                return;

            _Condition.Criterion = (Criterion as CriterionControlBase)?.ToCriterion();
            _Condition.AssociatedActions.Clear();
            _Condition.AssociatedActions.AddRange(Actions.Select(x => x.Action));
            AdjustName();
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Input.Mouse.MouseLeftButtonDown" /> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="pEventArgs">The <see cref="T:System.Windows.Input.MouseButtonEventArgs" /> that contains the event data. The event data reports that the left mouse button was pressed.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs pEventArgs) {
            base.OnMouseLeftButtonDown(pEventArgs);
            // Records the drag origin; the same call is used in OnMouseMove and AdjustDrag so
            // positions compare consistently.
            _DragStartPoint = MouseUtilities.GetMousePosition(null);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs pEventArgs) {
            base.OnMouseLeftButtonDown(pEventArgs);
            // Clearing the origin stops later mouse moves without a press from starting a drag.
            _DragStartPoint = null;
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Input.Mouse.MouseMove" /> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="pEventArgs">The <see cref="T:System.Windows.Input.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs pEventArgs) {
            base.OnMouseMove(pEventArgs);
            if (!_DragStartPoint.HasValue)
                return;

            // Get the current mouse position
            var vCurrentPoint = MouseUtilities.GetMousePosition(null);

            // Determine the drag offset
            var vOffset = _DragStartPoint.Value - vCurrentPoint;

            // If the mouse has not move far enough, return
            if (Math.Abs(vOffset.X) <= SystemParameters.MinimumHorizontalDragDistance && Math.Abs(vOffset.Y) <= SystemParameters.MinimumVerticalDragDistance)
                return;

            // Distance is checked before the button state, and a move with the button released
            // does not clear the origin.
            if (pEventArgs.LeftButton != MouseButtonState.Pressed)
                return;

            // The mouse has moved far enough so we want to start the drag operation
            AdornerLayer vAdornerLayer = null;

            try {
                // Keyed by the ConditionControl type, so a drop target can fetch this control by
                // that type.
                var vData = new DataObject(typeof(ConditionControl), this);

                vAdornerLayer = AdornerLayer.GetAdornerLayer(this);
                // Drawn at 75% opacity on this control's adorner layer for the duration of the
                // drag.
                _DragAdorner = new DragAdorner(this, this) {
                    Opacity = 0.75
                };
                vAdornerLayer.Add(_DragAdorner);

                // Blocks until the drop completes or is cancelled; OnGiveFeedback moves the
                // adorner meanwhile.
                DragDrop.DoDragDrop(this, vData, DragDropEffects.Move);

                return;
            } finally {
                // Runs after a drop, a cancel or an exception: removes the adorner, resets the
                // origin and marks the move handled.
                if (_DragAdorner != null) {
                    vAdornerLayer?.Remove(_DragAdorner);
                    _DragAdorner = null;
                }

                _DragStartPoint = null;
                pEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Group criteria and names the user typed are left alone.
        /// </summary>
        private void AdjustName() {
            if (Criterion is CriterionControl && _IsConditionNameAutomatic) {
                ConditionName = CreateName();
            }
        }

        private void AdjustDrag() {
            if (!_DragStartPoint.HasValue)
                return;

            if (_DragAdorner == null) {
                return;
            }

            // Get the current mouse position
            var vCurrentPoint = MouseUtilities.GetMousePosition(null);

            // Determine the drag offset
            var vOffset = vCurrentPoint - _DragStartPoint.Value;

            _DragAdorner.SetOffsets(vOffset.X, vOffset.Y);
        }

        /// <summary>
        /// Forwards to every action row; an empty list does nothing.
        /// </summary>
        internal void AcceptChanges() {
            Actions.ForEach(x => x.AcceptChanges());
        }

        /// <summary>
        /// Checks the action rows; a row without an action reports its error through
        /// ActionControl.ErrorsChangedEvent.
        /// </summary>
        public void Validate() {
            AcceptChanges();
        }

        /// <summary>
        /// Row order here is the order written back to Condition.AssociatedActions.
        /// </summary>
        public ICollection<ActionControl> Actions {
            get {
                return (ICollection<ActionControl>)GetValue(ActionsProperty);
            }
            private set {
                SetValue(ActionsPropertyKey, value);
            }
        }

        public IEnumerable<Action> AvailableActions {
            get {
                return (IEnumerable<Action>)GetValue(AvailableActionsProperty);
            }
            private set {
                SetValue(AvailableActionsPropertyKey, value);
            }
        }

        /// <summary>
        /// The instance given to the constructor; name and focus-loss edits are written into it.
        /// </summary>
        [NotNull]
        public Condition Condition => _Condition;

        public string ConditionName {
            get {
                return (string)GetValue(ConditionNameProperty);
            }
            set {
                SetValue(ConditionNameProperty, value);
            }
        }

        public Windows.Control Criterion {
            get {
                return (Windows.Control)GetValue(CriterionProperty);
            }
            set {
                SetValue(CriterionProperty, value);
            }
        }

        /// <summary>
        /// Collapsed only for a true criterion; visible otherwise.
        /// </summary>
        public Visibility CriterionVisibility {
            get {
                return (Visibility)GetValue(CriterionVisibilityProperty);
            }
            private set {
                SetValue(CriterionVisibilityPropertyKey, value);
            }
        }
    }
}
