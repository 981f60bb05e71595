/*
 * Caps a size-to-content window during its first layout and then frees it. On attach, MaxHeight
 * 768 and/or MaxWidth 550 are set according to SizeToContent. After the first content render, the
 * window switches to manual sizing with no limits.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class EditorResizeBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            // Manual leaves the limits unchanged. Height caps only MaxHeight at 768, and
            // WidthAndHeight caps both.
            switch (AssociatedObject.SizeToContent)
            {
                case SizeToContent.Height:
                    AssociatedObject.MaxHeight = 768d;
                    break;
                case SizeToContent.Width:
                    AssociatedObject.MaxWidth = 550d;
                    break;
                case SizeToContent.WidthAndHeight:
                    AssociatedObject.MaxHeight = 768d;
                    AssociatedObject.MaxWidth = 550d;
                    break;
            }
            AssociatedObject.Loaded += OnAssociatedObjectLoaded;
        }

        private void OnAssociatedObjectLoaded(object pSender, RoutedEventArgs pEventArgs)
        {
            // ContentRendered is hooked only after Loaded, so the limits stay in force through the
            // first render.
            AssociatedObject.ContentRendered += OnAssociatedObjectContentRendered;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
        }

        private void OnAssociatedObjectContentRendered(object pSender, EventArgs pE)
        {
            AssociatedObject.SizeToContent = SizeToContent.Manual;
            AssociatedObject.MaxHeight = Double.PositiveInfinity;
            AssociatedObject.MaxWidth = Double.PositiveInfinity;
        }
    }
}
