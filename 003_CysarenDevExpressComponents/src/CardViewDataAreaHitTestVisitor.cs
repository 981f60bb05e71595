/*
 * Records the hit element only when the hit test reaches the card view's data area.
 */
using DevExpress.Xpf.Grid;

internal class CardViewDataAreaHitTestVisitor : CardViewHitTestVisitor {
    public CardViewDataAreaHitTestVisitor(DragDropManagerBase pDragDropManager) : base(pDragDropManager) {
    }

    public override void VisitDataArea() {
        StoreHitElement();
    }
}
