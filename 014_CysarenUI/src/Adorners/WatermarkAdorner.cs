/*
 * Two adorners that draw on top of a control. WatermarkAdorner hosts any watermark content in a
 * single ContentPresenter. That presenter is offset by the control's left and top margin and
 * padding, sized to the control's render size, and hidden whenever the control is not visible.
 * ZoomOverlayAdorner paints a translucent filled rectangle over a FrameworkElement with one line
 * of centered text. Its text and font size change through Update, which rebuilds the cached
 * FormattedText and asks for a redraw.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cysaren.UI.Adorners
{
    /// <summary>
    /// Shows watermark content at half opacity over a Control. The adorned element must be a
    /// Control, because the constructor and the layout overrides cast it through
    /// AdornedElementAsControl.
    /// </summary>
    public class WatermarkAdorner : Adorner
    {
        /// <summary>
        /// Sole visual child: GetVisualChild returns it, and MeasureOverride and ArrangeOverride
        /// measure and arrange it.
        /// </summary>
        private readonly ContentPresenter mContentPresenter;

        public WatermarkAdorner(UIElement pAdornedElement, object pWatermark) : base(pAdornedElement)
        {
            // The adorner mustn't catch any kind of input, by default adorners are HitTestVisible.
            IsHitTestVisible = false;

            // The left offset is the control's left margin plus its left padding, and the top
            // offset is built the same way; for example, a left margin of 2 and a left padding of
            // 3 give a left offset of 5.
            mContentPresenter = new ContentPresenter
            {
                Content = pWatermark,
                Opacity = 0.5,
                Margin = new Thickness(AdornedElementAsControl.Margin.Left + AdornedElementAsControl.Padding.Left, 
                    AdornedElementAsControl.Margin.Top + AdornedElementAsControl.Padding.Top, 0, 0)
            };

            // Only a ComboBox gets centered placement; other ItemsControls and plain controls keep
            // the presenter's default alignment.
            if (AdornedElementAsControl is ItemsControl)
            {
                if (AdornedElementAsControl is ComboBox)
                {
                    mContentPresenter.VerticalAlignment = VerticalAlignment.Center;
                    mContentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
                }
            }

            // Bind the presenter's visibility to the adorned element, so as to hide the WatermarkPresenter when the adorned element is not visible.
            Binding visibilityBinding = new Binding(nameof(IsVisible))
            {
                Source = pAdornedElement,
                Converter = new BooleanToVisibilityConverter()
            };

            // BooleanToVisibilityConverter maps false to Collapsed, so the adorner takes no space
            // while the adorned element is not visible.
            SetBinding(VisibilityProperty, visibilityBinding);
        }

        /// <summary>  
        /// Must override this method since we derived from framework element and want to render more then one visual  
        /// If not overridden only the first visual from this adorner would be rendered  
        /// </summary>  
        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// Throws InvalidCastException if the adorned element is not a Control.
        /// </summary>
        private Control AdornedElementAsControl => (Control)AdornedElement;

        /// <summary>
        /// Ignores the index and returns the presenter, matching a VisualChildrenCount of 1.
        /// </summary>
        protected override Visual GetVisualChild(int pIndex)
        {
            return mContentPresenter;
        }

        protected override Size MeasureOverride(Size pConstraint)
        {
            // Here's the secret to getting the adorner to cover the whole adorned   
            // element, by default it'll just be the size of the adorner control.   
            mContentPresenter.Measure(AdornedElementAsControl.RenderSize);

            return AdornedElementAsControl.RenderSize;
        }

        protected override Size ArrangeOverride(Size pFinalSize)
        {
            // The presenter gets the whole final rectangle, and its Margin then moves the content
            // inward from the top-left corner.
            mContentPresenter.Arrange(new Rect(pFinalSize));

            return pFinalSize;
        }
    }

    /// <summary>
    /// Covers a FrameworkElement with a translucent background and centered text. The property
    /// setters only store values, so a new OverlayText, OverlayFontSize or OverlayForeground
    /// appears only after LoadFormattedText runs again through Update.
    /// </summary>
    public class ZoomOverlayAdorner : Adorner
    {
        private readonly System.Windows.Media.Typeface mTypeface = new System.Windows.Media.Typeface(SystemFonts.MessageFontFamily.Source);
        /// <summary>
        /// Cached text built from OverlayText, OverlayFontSize and OverlayForeground in the
        /// constructor and on each Update; OnRender reads it without rebuilding it.
        /// </summary>
        FormattedText mFormattedText;
        /// <summary>
        /// Null when the adorned element is not a FrameworkElement, in which case OnRender draws
        /// nothing of its own.
        /// </summary>
        private readonly FrameworkElement mAdornedElement;

        private string mOverlayText = string.Empty;
        public string OverlayText
        {
            get => mOverlayText;
            set => mOverlayText = value;
        }

        private double mOverlayFontSize = SystemFonts.MessageFontSize;
        public double OverlayFontSize
        {
            get => mOverlayFontSize;
            set => mOverlayFontSize = value;
        }

        private Brush mOverlayForeground = Brushes.Black;
        public Brush OverlayForeground
        {
            get => mOverlayForeground;
            set => mOverlayForeground = value;
        }

        private Brush mOverlayBackground = Brushes.White;
        public Brush OverlayBackground
        {
            get => mOverlayBackground;
            set => mOverlayBackground = value;
        }

        /// <summary>
        /// Applied through PushOpacity to both the rectangle and the text.
        /// </summary>
        private double mOverlayOpacity = 0.75;
        public double OverlayOpacity
        {
            get => mOverlayOpacity;
            set => mOverlayOpacity = value;
        }

        public ZoomOverlayAdorner(UIElement pAdornedElement) : base(pAdornedElement)
        {
            mAdornedElement = pAdornedElement as FrameworkElement;

            // Builds the first, empty text with the default font size and black foreground, so
            // OnRender never sees a null mFormattedText.
            LoadFormattedText();
        }

        private void LoadFormattedText()
        {
            mFormattedText = new FormattedText(OverlayText, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, mTypeface, OverlayFontSize, OverlayForeground);
        }

        protected override void OnRender(DrawingContext pDrawingContext)
        {
            if (mAdornedElement != null)
            {
                pDrawingContext.PushOpacity(OverlayOpacity);

                // Spans the element from its top-left corner using ActualWidth and ActualHeight.
                Rect renderRect = new Rect(new Point(0, 0), new Point(mAdornedElement.ActualWidth, mAdornedElement.ActualHeight));

                // The outline pen uses the background brush, so the border matches the fill.
                pDrawingContext.DrawRectangle(OverlayBackground, new Pen(OverlayBackground, 1.0), renderRect);

                // Centers the text: an element 200 by 100 with text 80 by 20 draws it at (60, 40).
                // Text larger than the element gets a negative offset and overflows both sides
                // equally.
                double textX = (renderRect.Width - mFormattedText.Width) / 2;
                double textY = (renderRect.Height - mFormattedText.Height) / 2;

                pDrawingContext.DrawText(mFormattedText, new Point(textX, textY));
            }

            base.OnRender(pDrawingContext);
        }

        public void Update(string pOverlayText, double pOverlayFontSize)
        {
            OverlayText = pOverlayText;
            OverlayFontSize = pOverlayFontSize;

            LoadFormattedText();
            // Makes OnRender run again with the new text; without it the old text stays until some
            // other redraw.
            InvalidateVisual();
        }
    }

}
