namespace Cysaren.DevExpressComponents.Behaviors
{
    using System.Windows;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.DragDrop;

    /// <summary>
    /// Drag-and-drop manager for a grid shown as a card view. The grid's own manager finds the
    /// row under the pointer by table-view hit tests; this one asks the card view, so hit infos
    /// are <see cref="CardViewHitInfo"/> and a row element is the card (or card header, header
    /// button or group row) under the pointer. Subclasses decide where rows may be dropped
    /// through <see cref="DragDropManagerBase.GetDragIndicatorPositionForRowElement"/>.
    /// </summary>
    public class CardDragDropManager : GridDragDropManager
    {
        #region Properties

        /// <summary>
        /// The card view this manager works on, or null while it is attached to another view.
        /// </summary>
        protected DevExpress.Xpf.Grid.CardView CardView
        {
            get { return View as DevExpress.Xpf.Grid.CardView; }
        }

        #endregion

        #region Hit tests

        /// <summary>
        /// The card view's hit info for <paramref name="pElement"/>; other views keep the grid's.
        /// </summary>
        protected override GridViewHitInfoBase GetHitInfo(DependencyObject pElement)
        {
            DevExpress.Xpf.Grid.CardView lCardView = CardView;
            if (lCardView == null)
                return base.GetHitInfo(pElement);

            return pElement == null ? null : lCardView.CalcHitInfo(pElement);
        }

        /// <summary>
        /// The card view's hit info at the mouse position of <paramref name="pEventArgs"/>.
        /// </summary>
        protected override GridViewHitInfoBase GetHitInfo(IndependentMouseEventArgs pEventArgs)
        {
            DevExpress.Xpf.Grid.CardView lCardView = CardView;
            if (lCardView == null || pEventArgs == null || pEventArgs.MouseEventArgs == null)
                return base.GetHitInfo(pEventArgs);

            return lCardView.CalcHitInfo(pEventArgs.MouseEventArgs.GetPosition(lCardView));
        }

        /// <summary>
        /// The card, card header, header button or group row that <paramref name="pHitElement"/>
        /// belongs to, or null.
        /// </summary>
        protected override FrameworkElement GetRowElement(UIElement pHitElement)
        {
            if (CardView == null)
                return base.GetRowElement(pHitElement);

            return FindElement(pHitElement, new CardViewCardHitTestVisitor(this));
        }

        /// <summary>
        /// Over a card that takes rows (drag indicator InRow) the rows go into it as into a group;
        /// over the free data area they go to the view; elsewhere they cannot be dropped.
        /// </summary>
        protected override DropTargetType GetDropTargetTypeByHitElement(UIElement pHitElement)
        {
            if (CardView == null)
                return base.GetDropTargetTypeByHitElement(pHitElement);

            FrameworkElement lRowElement = GetRowElement(pHitElement);
            if (lRowElement != null)
                return GetDragIndicatorPositionForRowElement(lRowElement) == TableDragIndicatorPosition.InRow
                    ? DropTargetType.InsertRowsIntoGroup
                    : DropTargetType.None;

            if (FindElement(pHitElement, new CardViewDataAreaHitTestVisitor(this)) != null)
                return DropTargetType.DataArea;

            return DropTargetType.None;
        }

        /// <summary>
        /// Lets <paramref name="pVisitor"/> walk the card view's hit info of the element and
        /// returns what it recorded.
        /// </summary>
        private FrameworkElement FindElement(UIElement pHitElement, CardViewHitTestVisitor pVisitor)
        {
            var lHitInfo = GetHitInfo(pHitElement) as CardViewHitInfo;
            if (lHitInfo == null)
                return null;

            lHitInfo.Accept(pVisitor);
            return pVisitor.FoundElement;
        }

        #endregion
    }
}
