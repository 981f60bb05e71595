using System.Windows;
using System.Windows.Media;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Walks up the visual or logical tree of WPF elements. Public: the GUI (015) calls
    /// <see cref="FindVisualParent{T}"/> by its class name.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// The nearest ancestor of type <typeparamref name="T"/> in the visual tree, or null. The
        /// element itself is not tested. Content elements (e.g. a Run) that have no visual parent
        /// continue through their logical parent.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject pChild) where T : DependencyObject
        {
            DependencyObject lParent = GetVisualOrLogicalParent(pChild);
            while (lParent != null)
            {
                if (lParent is T lMatch)
                    return lMatch;

                lParent = GetVisualOrLogicalParent(lParent);
            }
            return null;
        }

        /// <summary>
        /// The nearest ancestor of type <typeparamref name="T"/> in the logical tree, or null. The
        /// element itself is not tested.
        /// </summary>
        public static T FindLogicalParent<T>(this DependencyObject pChild) where T : DependencyObject
        {
            DependencyObject lParent = pChild == null ? null : LogicalTreeHelper.GetParent(pChild);
            while (lParent != null)
            {
                if (lParent is T lMatch)
                    return lMatch;

                lParent = LogicalTreeHelper.GetParent(lParent);
            }
            return null;
        }

        private static DependencyObject GetVisualOrLogicalParent(DependencyObject pChild)
        {
            if (pChild == null)
                return null;

            if (pChild is Visual || pChild is System.Windows.Media.Media3D.Visual3D)
                return VisualTreeHelper.GetParent(pChild) ?? LogicalTreeHelper.GetParent(pChild);

            return LogicalTreeHelper.GetParent(pChild);
        }
    }
}
