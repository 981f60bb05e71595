/*
 * Mirrors the attached element's focus state into three bool properties that bind two-way and push
 * every change to their source, so a view model can observe focus. OnAttached subscribes four
 * element events and OnDetaching removes the same four; each handler only writes one of the
 * properties.
 */
#region

using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;

#endregion

namespace Cysaren.UI.Behaviors
{
    public class FocusBehavior : Behavior<UIElement>
    {
        static readonly DependencyProperty IsFocusedProperty;
        static readonly DependencyProperty IsKeyboardFocusedProperty;
        static readonly DependencyProperty IsKeyboardFocusWithinProperty;

        static FocusBehavior()
        {
            // PropertyChanged as the default trigger sends each focus change to the bound source
            // at once instead of waiting for the binding's usual update point.
            IsFocusedProperty = DependencyProperty.Register
            (
                 "IsFocused", typeof(bool), typeof(FocusBehavior), new FrameworkPropertyMetadata
                {
                    BindsTwoWayByDefault = true,
                    DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                }
            );

            IsKeyboardFocusedProperty = DependencyProperty.Register
            (
                 "IsKeyboardFocused", typeof(bool), typeof(FocusBehavior), new FrameworkPropertyMetadata
                {
                    BindsTwoWayByDefault = true,
                    DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                }
            );

            IsKeyboardFocusWithinProperty = DependencyProperty.Register
            (
                 "IsKeyboardFocusWithin", typeof(bool), typeof(FocusBehavior), new FrameworkPropertyMetadata
                {
                    BindsTwoWayByDefault = true,
                    DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                }
            );
        }

        /// <summary>
        /// Logical focus, set by GotFocus and LostFocus; because both are bubbling routed events,
        /// focus moving into or out of a descendant also changes this value.
        /// </summary>
        public bool IsFocused
        {
            get { return (bool)GetValue(IsFocusedProperty); }
            set { SetValue(IsFocusedProperty, value); }
        }

        /// <summary>
        /// True only while the element itself holds keyboard focus.
        /// </summary>
        public bool IsKeyboardFocused
        {
            get { return (bool)GetValue(IsKeyboardFocusedProperty); }
            set { SetValue(IsKeyboardFocusedProperty, value); }
        }

        /// <summary>
        /// True while keyboard focus is on the element or on any element inside it.
        /// </summary>
        public bool IsKeyboardFocusWithin
        {
            get { return (bool)GetValue(IsKeyboardFocusWithinProperty); }
            set { SetValue(IsKeyboardFocusWithinProperty, value); }
        }

        // Methods - Protected

        protected override void OnAttached()
        {
            // All three properties start at their default false; the current focus is not read
            // here, so an element that is already focused reports false until its next focus
            // change.
            AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            AssociatedObject.LostFocus += AssociatedObject_LostFocus;
            AssociatedObject.IsKeyboardFocusedChanged += AssociatedObject_IsKeyboardFocusedChanged;
            AssociatedObject.IsKeyboardFocusWithinChanged += AssociatedObject_IsKeyboardFocusWithinChanged;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            // Removes the same four handlers, so the element no longer holds references to this
            // behavior.
            AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
            AssociatedObject.LostFocus -= AssociatedObject_LostFocus;
            AssociatedObject.IsKeyboardFocusedChanged -= AssociatedObject_IsKeyboardFocusedChanged;
            AssociatedObject.IsKeyboardFocusWithinChanged -= AssociatedObject_IsKeyboardFocusWithinChanged;

            base.OnDetaching();
        }

        // Methods - Private

        void AssociatedObject_GotFocus(object pSender, RoutedEventArgs pArgs)
        {
            IsFocused = true;
        }

        void AssociatedObject_IsKeyboardFocusedChanged(object pSender, DependencyPropertyChangedEventArgs pArgs)
        {
            // NewValue arrives boxed as object and holds the element's new bool state.
            IsKeyboardFocused = (bool)pArgs.NewValue;
        }

        void AssociatedObject_IsKeyboardFocusWithinChanged(object pSender, DependencyPropertyChangedEventArgs pArgs)
        {
            IsKeyboardFocusWithin = (bool)pArgs.NewValue;
        }

        void AssociatedObject_LostFocus(object pSender, RoutedEventArgs pArgs)
        {
            // When focus moves between two children, LostFocus bubbles up before the new element's
            // GotFocus, so the property ends up true.
            IsFocused = false;
        }
    }
}
