namespace Cysaren.ServerSentinel.GUI.Editors
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    using Cysaren.ServerSentinel.GUI.Controls;
    using Cysaren.ServerSentinel.GUI.Editors.Conditions;
    using Jam.Observables;

    #endregion

    /// <summary>
    /// Behavior that can be attached to Buttons. Validates the attached controls and fires the command if the button is enabled.
    /// </summary>
    public class ValidationButtonBehavior : Behavior<System.Windows.Controls.Button>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationButtonBehavior" /> class.
        /// </summary>
        public ValidationButtonBehavior()
        {
        }

        /// <summary>
        /// Identifies the Command dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", 
            typeof(ICommand), 
            typeof(ValidationButtonBehavior), 
            new PropertyMetadata(null, CommandPropertyChanged));

        /// <summary>
        /// Identifies the ConditionsControl dependency property.
        /// </summary>
        public static readonly DependencyProperty ConditionsControlProperty = DependencyProperty.Register(
            "ConditionsControl", 
            typeof(ConditionsControl), 
            typeof(ValidationButtonBehavior), 
            new PropertyMetadata(null, ConditionsControlPropertyChanged));

        /// <summary>
        /// Identifies the GenericControl dependency property.
        /// </summary>
        public static readonly DependencyProperty GenericControlProperty = DependencyProperty.Register(
            "GenericControl",
            typeof(GenericControl),
            typeof(ValidationButtonBehavior),
            new PropertyMetadata(null, PinControlPropertyChanged));

        /// <summary>
        /// Identifies the HasErrors dependency property.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register(
            "HasErrors", 
            typeof(bool), 
            typeof(ValidationButtonBehavior), 
            new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the conditions conditions control.
        /// </summary>
        public ConditionsControl ConditionsControl
        {
            get { return (ConditionsControl)this.GetValue(ConditionsControlProperty); }
            set { this.SetValue(ConditionsControlProperty, value); }
        }

        /// <summary>
        /// Gets or sets the validation view.
        /// </summary>
        public GenericControl GenericControl
        {
            get { return (GenericControl)this.GetValue(GenericControlProperty); }
            set { this.SetValue(GenericControlProperty, value); }
        }

        /// <summary>
        /// Gets or sets HasErrors.
        /// </summary>
        public bool HasErrors
        {
            get { return (bool)this.GetValue(HasErrorsProperty); }
            set { this.SetValue(HasErrorsProperty, value); }
        }

        /// <summary>
        /// Called when [attached].
        /// </summary>
        protected override void OnAttached()
        {
            // Click is handled here so validation can run before the command. The command is
            // executed from the handler, not through a Command set on the button.
            this.AssociatedObject.Click += this.AssociatedObjectClick;
            this.UpdateSubscriptions(true);
            
            base.OnAttached();
        }

        /// <summary>
        /// Called when [detaching].
        /// </summary>
        protected override void OnDetaching()
        {
            // Removing the handler stops clicks from reaching this behavior once it is detached.
            this.AssociatedObject.Click -= this.AssociatedObjectClick;
            this.UpdateSubscriptions(false);
            base.OnDetaching();
        }

        /// <summary>
        /// Removes, and optionally adds again, the handlers on the current command and controls.
        /// </summary>
        /// <param name="subscribe">Whether the handlers are added after being removed.</param>
        private void UpdateSubscriptions(bool subscribe)
        {
            ICommand command = this.Command;
            ConditionsControl conditionsControl = this.ConditionsControl;
            GenericControl genericControl = this.GenericControl;
            if (command != null)
            {
                command.CanExecuteChanged -= this.CommandCanExecuteChanged;
                if (subscribe)
                {
                    command.CanExecuteChanged += this.CommandCanExecuteChanged;
                }
            }

            if (conditionsControl != null)
            {
                conditionsControl.ErrorsChanged -= this.ConditionsControlErrorsChanged;
                if (subscribe)
                {
                    conditionsControl.ErrorsChanged += this.ConditionsControlErrorsChanged;
                }
            }

            if (genericControl != null)
            {
                genericControl.ErrorsChanged -= this.PinControlErrorsChanged;
                if (subscribe)
                {
                    genericControl.ErrorsChanged += this.PinControlErrorsChanged;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the AssociatedObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void AssociatedObjectClick(object sender, RoutedEventArgs e)
        {
            // Moving focus first makes a control that is still being edited give up focus, so
            // bindings that update on lost focus can push their values before validation runs. The
            // result is not used, and a failed focus change does not stop the click.
            bool focusSuccess = this.AssociatedObject.Focus();

            GenericControl genericControl = this.GenericControl;
            if (genericControl != null)
            {
                genericControl.Validate();
            }

            ConditionsControl conditionsControl = this.ConditionsControl;
            if (conditionsControl != null)
            {
                conditionsControl.Validate();
            }

            // IsEnabled is read after both Validate calls because validation can raise
            // ErrorsChanged, which goes through CheckErrors and may disable the button within this
            // same click. So the command runs only if the fresh validation left the button
            // enabled.
            if (this.AssociatedObject.IsEnabled)
            {
                ICommand command = this.Command;
                if (command != null)
                {
                    // The button's own CommandParameter is used here, the same value CheckErrors
                    // passes to CanExecute, so the check and the call see the same argument.
                    command.Execute(this.AssociatedObject.CommandParameter);
                }
            }
        }

        /// <summary>
        /// Commands the property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void CommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast cannot fail, because the property is registered with this class as its
            // owner.
            ValidationButtonBehavior behavior = (ValidationButtonBehavior)d;
            
            ICommand command = e.NewValue as ICommand;
            if (command != null)
            {
                // Every CanExecuteChanged from the bound command re-evaluates the enabled state,
                // so the button follows the command as well as the validation errors.
                command.CanExecuteChanged += behavior.CommandCanExecuteChanged;
            }

            ICommand oldCommand = e.OldValue as ICommand;
            if (oldCommand != null)
            {
                // The old command is unsubscribed when it is replaced, so it stops driving this
                // behavior once it is no longer bound.
                oldCommand.CanExecuteChanged -= behavior.CommandCanExecuteChanged;
            }
        }
        
        /// <summary>
        /// Commands the can execute changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void CommandCanExecuteChanged(object sender, EventArgs e)
        {
            // CheckErrors writes AssociatedObject.IsEnabled, and leaves it alone while the
            // behavior is detached.
            this.CheckErrors();
        }

        /// <summary>
        /// Conditions the control property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void ConditionsControlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValidationButtonBehavior behavior = (ValidationButtonBehavior)d;
            
            ConditionsControl conditionsControl = e.NewValue as ConditionsControl;
            if (conditionsControl != null)
            {
                // Subscribing here, rather than in OnAttached, follows the property value. Each
                // new control is hooked and the previous one is released below.
                conditionsControl.ErrorsChanged += behavior.ConditionsControlErrorsChanged;
            }

            ConditionsControl oldConditionsControl = e.OldValue as ConditionsControl;
            if (oldConditionsControl != null)
            {
                oldConditionsControl.ErrorsChanged -= behavior.ConditionsControlErrorsChanged;
            }
        }

        /// <summary>
        /// Conditions the control errors changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataErrorsChangedEventArgs" /> instance containing the event data.</param>
        private void ConditionsControlErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            this.CheckErrors();
        }

        /// <summary>
        /// Pins the control property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void PinControlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValidationButtonBehavior validationButtonBehavior = (ValidationButtonBehavior)d;

            GenericControl pinControl = e.NewValue as GenericControl;
            if (pinControl != null)
            {
                // ErrorsChanged on the GenericControl triggers CheckErrors, which reads this
                // control's ValidationErrors.
                pinControl.ErrorsChanged += validationButtonBehavior.PinControlErrorsChanged;
            }

            GenericControl oldPinControl = e.OldValue as GenericControl;
            if (oldPinControl != null)
            {
                oldPinControl.ErrorsChanged -= validationButtonBehavior.PinControlErrorsChanged;
            }
        }

        /// <summary>
        /// Pins the control errors changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataErrorsChangedEventArgs"/> instance containing the event data.</param>
        private void PinControlErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            this.CheckErrors();
        }

        /// <summary>
        /// Checks the errors.
        /// </summary>
        private void CheckErrors()
        {
            GenericControl pinControl = this.GenericControl;
            
            // Only entries with Error severity disable the button; entries of any other severity
            // are ignored. A null GenericControl counts as having no errors.
            bool hasErrors = pinControl != null
                && pinControl.ValidationErrors.SelectMany(k => k.Value.Cast<ValidationError>())
                    .Any(k => k.Severity == ValidationSeverity.Error);

            // The ConditionsControl reports through its own HasErrors flag rather than by
            // severity. Either source being in error is enough.
            hasErrors = hasErrors || (this.ConditionsControl != null && this.ConditionsControl.HasErrors);

            // HasErrors is stored as a dependency property so that bindings can see it, and the
            // enabled state below is computed from that stored value.
            this.HasErrors = hasErrors;

            // The button is enabled only when no errors are reported and the command can run. A
            // null command counts as runnable, so with no command the errors alone decide.
            // Example: no errors but CanExecute returns false gives a disabled button.
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.IsEnabled = !this.HasErrors
                && (this.Command == null || this.Command.CanExecute(this.AssociatedObject.CommandParameter));
        }
    }
}
