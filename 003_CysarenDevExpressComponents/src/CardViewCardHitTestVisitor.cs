/*
 * Records the element under the pointer when the hit falls on a card, a card header, a card header
 * button or a group row; a group row hit also ends the hit test.
 */
using DevExpress.Xpf.Grid;

internal class CardViewCardHitTestVisitor : CardViewHitTestVisitor {
    public CardViewCardHitTestVisitor(DragDropManagerBase pDragDropManager) : base(pDragDropManager) {
    }

    public override void VisitCard(int pRowHandle) {
        StoreHitElement();
    }

    public override void VisitCardHeader(int pRowHandle) {
        StoreHitElement();
    }

    public override void VisitCardHeaderButton(int pRowHandle) {
        StoreHitElement();
    }

    public override void VisitGroupRow(int pRowHandle) {
        StoreHitElement();
        StopHitTesting();
    }
}
