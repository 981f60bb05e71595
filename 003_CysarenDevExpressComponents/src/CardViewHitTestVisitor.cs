/*
 * Base for the card view hit-test visitors: subclasses call StoreHitElement from the visit methods
 * they override, and FoundElement then holds the element that was hit.
 */
using System.Windows;
using DevExpress.Xpf.Grid;

internal abstract class CardViewHitTestVisitor : CardViewHitTestVisitorBase {
    private readonly DragDropManagerBase mDragDropManager;
    private FrameworkElement mFoundElement;

    protected CardViewHitTestVisitor(DragDropManagerBase pDragDropManager) {
        mDragDropManager = pDragDropManager;
    }

    public FrameworkElement FoundElement {
        get { return mFoundElement; }
        protected set { mFoundElement = value; }
    }

    protected void StoreHitElement() {
        // A hit element that is not a FrameworkElement stores null and replaces any earlier value.
        FoundElement = HitElement as FrameworkElement;
    }
}
