/*
 * Wraps one other behavior and adds it to the associated element's behavior collection once, when
 * the element raises Initialized, and only if IsEnabled is true at that moment. The
 * ContentProperty attribute lets markup nest the wrapped behavior directly inside this one. Later
 * changes to IsEnabled have no effect, because the handler unsubscribes itself on its first run
 * and nothing here removes a behavior once it has been added.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    [ContentProperty("BehaviorToAttach")]
    public class BehaviorSwitchOnOffBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(BehaviorSwitchOnOffBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty BehaviorToAttachProperty =
            DependencyProperty.Register("BehaviorToAttach", typeof(Behavior), typeof(BehaviorSwitchOnOffBehavior), new PropertyMetadata(null));

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public Behavior BehaviorToAttach
        {
            get { return (Behavior)GetValue(BehaviorToAttachProperty); }
            set { SetValue(BehaviorToAttachProperty, value); }
        }

        protected override void OnAttached()
        {
            // Initialized is raised once per element, so if the element is already initialized
            // when this attaches, the handler never runs and nothing is added.
            AssociatedObject.Initialized += onAssociatedObjectInitialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Initialized -= onAssociatedObjectInitialized;
        }

        private void onAssociatedObjectInitialized(object sender, System.EventArgs e)
        {
            // Unsubscribing first makes the handler run only once, whatever IsEnabled does later.
            AssociatedObject.Initialized -= onAssociatedObjectInitialized;
            var lBehaviorList = Interaction.GetBehaviors(AssociatedObject);

            if (IsEnabled) {
                // Adding to the element's behavior collection attaches the wrapped behavior to
                // this same element.
                lBehaviorList.Add(BehaviorToAttach);
            }
        }
    }
}
