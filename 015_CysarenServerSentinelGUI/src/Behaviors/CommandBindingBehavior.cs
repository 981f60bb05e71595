/*
 * Routes a WPF RoutedCommand to a bindable ICommand: on attach it adds a CommandBinding to the
 * element, and that binding's can-execute and executed handlers forward to Command. A non-null
 * CommandParameter overrides the parameter carried by the routed command. Command,
 * CommandParameter and RoutedCommand are dependency properties, so they can be bound in XAML.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class CommandBindingBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandBindingBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(CommandBindingBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty RoutedCommandProperty = DependencyProperty.Register("RoutedCommand", typeof(RoutedCommand), typeof(CommandBindingBehavior), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        public RoutedCommand RoutedCommand
        {
            get { return (RoutedCommand)GetValue(RoutedCommandProperty); }
            set { SetValue(RoutedCommandProperty, value); }
        }
        protected override void OnAttached()
        {
            // RoutedCommand is read once here, so it must be set before the behavior attaches;
            // later changes do not rebuild the binding.
            var lCommandBinding = new CommandBinding(RoutedCommand, OnCommandBindingExecuted, OnCommandBindingCanExecute);
            AssociatedObject.CommandBindings.Add(lCommandBinding);
            base.OnAttached();
        }

        private void OnCommandBindingCanExecute(object pSender, CanExecuteRoutedEventArgs pCanExecuteRoutedEventArgs)
        {
            // Example: with CommandParameter null and a routed parameter of 5,
            // Command.CanExecute(5) decides. Command must be set before the command is queried.
            pCanExecuteRoutedEventArgs.CanExecute = Command.CanExecute(CommandParameter ?? pCanExecuteRoutedEventArgs.Parameter);
        }

        private void OnCommandBindingExecuted(object pSender, ExecutedRoutedEventArgs pExecutedRoutedEventArgs)
        {
            Command.Execute(CommandParameter ?? pExecutedRoutedEventArgs.Parameter);
        }
    }
}
