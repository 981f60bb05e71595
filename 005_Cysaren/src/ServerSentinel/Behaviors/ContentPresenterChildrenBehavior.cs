/*
 * Exposes the first visual child of the attached ContentPresenter through the bindable VisualChild
 * dependency property, and reads it when the presenter raises Loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Cysaren.ServerSentinel.Behaviors
{
    public class ContentPresenterChildrenBehavior : Behavior<ContentPresenter>
    {
        #region VisualChild
        public UIElement VisualChild
        {
            get { return (UIElement) GetValue(VisualChildProperty); }
            set { SetValue(VisualChildProperty, value); }
        }

        // Using a DependencyProperty as the backing store for VisualChild.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty VisualChildProperty =
            DependencyProperty.Register("VisualChild", typeof(UIElement), typeof(ContentPresenterChildrenBehavior), new PropertyMetadata(null));
        #endregion

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += ContentLoaded;
        }

        /// <summary>
        /// Runs each time the presenter raises Loaded and reads only child index 0. If the
        /// presenter has no visual children yet, or that child is not a UIElement, VisualChild
        /// becomes null.
        /// </summary>
        private void ContentLoaded(object pSender, EventArgs pRoutedEventArgs)
        {
            VisualChild = VisualTreeHelper.GetChildrenCount(AssociatedObject) > 0
                ? VisualTreeHelper.GetChild(AssociatedObject, 0) as UIElement
                : null;
        }
    }
}
