/*
 * Lets markup bind a command that runs when Enter is pressed on a UIElement. Setting Command finds
 * or creates an EnterKeyCommandBehavior in the element's Interactivity behaviors collection and
 * hands it the new command. The behavior listens to PreviewKeyDown on the element and executes the
 * command with a null parameter. Because an existing behavior is reused on later changes, each
 * element keeps one key subscription however often the command is replaced.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.UI.AttachedProperties
{
    public static class EnterKey
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command",
            typeof(ICommand), typeof(EnterKey), new FrameworkPropertyMetadata(OnCommandChanged));

        public static readonly DependencyProperty cEnterKeyCommandBehavior =
            DependencyProperty.RegisterAttached("EnterKeyCommandBehavior", typeof(EnterKeyCommandBehavior), typeof(EnterKey));

        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static ICommand GetCommand(UIElement pUIElement)
        {
            return pUIElement.GetValue(CommandProperty) as ICommand;
        }

        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static void SetCommand(UIElement pUIElement, ICommand pValue)
        {
            pUIElement.SetValue(CommandProperty, pValue);
        }

        public static void OnCommandChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEvent)
        {
            if (pDependencyObject is UIElement element)
            {
                var behaviors = Interaction.GetBehaviors(element);
                // Any checks for an existing behavior first, so Single only runs when at least one
                // is present; Single throws if the collection holds more than one.
                var enterkeyCommandBehavior = (behaviors.Any(d => d is EnterKeyCommandBehavior))
                    ? (EnterKeyCommandBehavior)behaviors.Single(d => d is EnterKeyCommandBehavior)
                    : null;

                if (enterkeyCommandBehavior == null)
                {
                    // The constructor subscribes to the element's key events itself; adding the
                    // behavior to the collection lets the lookup above find and reuse it next
                    // time.
                    enterkeyCommandBehavior = new EnterKeyCommandBehavior(element);
                    Interaction.GetBehaviors(element).Add(enterkeyCommandBehavior);
                }

                // A null or non-command value leaves the behavior attached but makes its key
                // handler do nothing.
                enterkeyCommandBehavior.Command = pEvent.NewValue as ICommand;
            }
        }
    }

    internal class EnterKeyCommandBehavior : Behavior<UIElement>
    {
        private readonly UIElement _uiElement;

        private ICommand _command;

        public EnterKeyCommandBehavior(UIElement pElement)
        {
            _uiElement = pElement;
            _uiElement.PreviewKeyDown += PreviewKeyDown;
        }

        public ICommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// PreviewKeyDown tunnels, so this runs before the element's own key handling, and the
        /// event is not marked handled, so Enter still reaches the element.
        /// </summary>
        private void PreviewKeyDown(object pSender, KeyEventArgs pEvent)
        {
            if (pEvent.Key == Key.Enter)
            {
                if (_command != null && _command.CanExecute(null))
                    _command.Execute(null);
            }
        }
    }
}
