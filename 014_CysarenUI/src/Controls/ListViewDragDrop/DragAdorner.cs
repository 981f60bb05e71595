namespace Cysaren.UI.Controls.ListViewDragDrop
{
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    /// <summary>
    /// Shows a picture of an element that is being dragged over the element it adorns, moved by
    /// <see cref="SetOffsets"/> as the mouse moves.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly Rect mBounds;
        private readonly Brush mBrush;
        private double mLeft;
        private double mTop;

        /// <summary>
        /// An adorner of <paramref name="pAdornedElement"/> that shows <paramref name="pDraggedElement"/> at its size.
        /// </summary>
        public DragAdorner(UIElement pAdornedElement, UIElement pDraggedElement)
            : base(pAdornedElement)
        {
            mBounds = new Rect(pDraggedElement.RenderSize);
            mBrush = new VisualBrush(pDraggedElement) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Top };
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Moves the picture to <paramref name="pLeft"/>, <paramref name="pTop"/> relative to the adorned element.
        /// </summary>
        public void SetOffsets(double pLeft, double pTop)
        {
            mLeft = pLeft;
            mTop = pTop;
            (Parent as AdornerLayer)?.Update(AdornedElement);
        }

        /// <inheritdoc />
        public override GeneralTransform GetDesiredTransform(GeneralTransform pTransform)
        {
            var lResult = new GeneralTransformGroup();
            lResult.Children.Add(base.GetDesiredTransform(pTransform));
            lResult.Children.Add(new TranslateTransform(mLeft, mTop));
            return lResult;
        }

        /// <inheritdoc />
        protected override void OnRender(DrawingContext pDrawingContext)
        {
            pDrawingContext.DrawRectangle(mBrush, null, mBounds);
        }
    }
}
