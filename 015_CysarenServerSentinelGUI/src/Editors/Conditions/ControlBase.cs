/*
 * Abstract WPF control base that shows a delete button only while a delete command is assigned and
 * runs that command when the button is clicked. The static constructor registers a public command
 * property and a read-only visibility property whose change callback links the two.
 * OnApplyTemplate finds the template's delete button and hooks its click, and the click handler
 * executes the command with the control itself as parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    /// <summary>
    /// Templates for derived controls are expected to supply a ButtonBase with this name; without
    /// it the click is never wired.
    /// </summary>
    [TemplatePart(Name = "PART_DeleteButton", Type = typeof(ButtonBase))]
    public abstract class ControlBase : Control
    {
        private const string DeleteButtonTemplateName = "PART_DeleteButton";

        public static readonly DependencyProperty DeleteCommandProperty;
        /// <summary>
        /// Holding the key privately lets only this class set DeleteButtonVisibility, while
        /// templates can still bind to the public read-only property.
        /// </summary>
        private static readonly DependencyPropertyKey DeleteButtonVisibilityPropertyKey;
        public static readonly DependencyProperty DeleteButtonVisibilityProperty;

        static ControlBase()
        {
            DeleteCommandProperty = DependencyProperty.Register(nameof(DeleteCommand), typeof(ICommand),
                typeof(ControlBase), new PropertyMetadata(null, DeleteCommandPropertyChanged));
            // The Collapsed default matches the null default of DeleteCommand, so the button stays
            // hidden until a command is assigned.
            DeleteButtonVisibilityPropertyKey = DependencyProperty.RegisterReadOnly(nameof(DeleteButtonVisibility), typeof(Visibility),
                typeof(ControlBase), new PropertyMetadata(Visibility.Collapsed));

            DeleteButtonVisibilityProperty = DeleteButtonVisibilityPropertyKey.DependencyProperty;
            // The control itself does not take keyboard focus.
            FocusableProperty.OverrideMetadata(typeof(ControlBase), new FrameworkPropertyMetadata(false));
        }


        private ButtonBase _mDeleteButton;

        //  - Properties

        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public Visibility DeleteButtonVisibility
        {
            get { return (Visibility)GetValue(DeleteButtonVisibilityProperty); }
            private set { SetValue(DeleteButtonVisibilityPropertyKey, value); }
        }


        //  - Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Detaching from the previous template's button stops a re-applied template from
            // leaving a live handler on the old button.
            if (_mDeleteButton != null)
                _mDeleteButton.Click -= OnDeleteButtonClick;

            ButtonBase vDeleteButton;
            if ((vDeleteButton = GetTemplateChild(DeleteButtonTemplateName) as ButtonBase) != null)
            {
                vDeleteButton.Click += OnDeleteButtonClick;
                _mDeleteButton = vDeleteButton;
            }
        }


        //  - Event Handlers and related Methods

        protected virtual void OnDeleteButtonClick(object pSender, RoutedEventArgs pEventArgs)
        {
            var vDeleteCommand = DeleteCommand;

            if (vDeleteCommand == null)
                return;

            // The control passes itself as the command parameter; CanExecute is not consulted
            // here.
            vDeleteCommand.Execute(this);
        }

        private static void DeleteCommandPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEventArgs)
        {
            var vSender = (ControlBase)pDependencyObject;

            // Any non-null command shows the button; setting it back to null collapses it again.
            vSender.DeleteButtonVisibility = pEventArgs.NewValue != null ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
