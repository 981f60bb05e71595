/*
 * Draws a 5-unit-tall rounded grey bar across the full width of the adorned element, just outside
 * its top edge, or its bottom edge when constructed with the bottom flag.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    public class ConditionDropAdorner : Adorner
    {
        /// <summary>
        /// Set only in the constructor, so which edge gets the bar is fixed for this adorner's
        /// lifetime.
        /// </summary>
        private readonly bool _isBottom;

        public ConditionDropAdorner(UIElement pAdornedElement, bool pIsBottom) : base(pAdornedElement)
        {
            _isBottom = pIsBottom;
        }

        protected override void OnRender(DrawingContext pDrawingContext)
        {
            double left = 0;
            // The top bar spans y from -7.5 to -2.5, leaving a 2.5 gap above the element.
            double top = -7.5;
            var start = new Point(left, top);
            double right = AdornedElement.RenderSize.Width;
            double bottom = -2.5;
            var end = new Point(right, bottom);

            if (_isBottom)
            {
                // Mirrors the top offsets below the element: a height of 20 gives a bar from 22.5
                // to 27.5.
                start.Y = AdornedElement.RenderSize.Height + 2.5;
                end.Y = AdornedElement.RenderSize.Height + 7.5;
            }

            pDrawingContext.DrawRoundedRectangle(
                new SolidColorBrush
                    {
                        Color = Color.FromArgb(255, 172, 172, 172)
                    },
                new Pen(new SolidColorBrush
                            {
                                Color = Color.FromArgb(255, 172, 172, 172)
                            },
                        1),
                new Rect(start, end),
                2,
                2);
        }
    }
}
