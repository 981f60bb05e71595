using System;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.ExtensionMethods;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Components {
    public class SelectionLessCheckListBox : CheckedListBox {
        /// <summary>
        /// Redraws every item with DrawItemState.None and the control's back colour so no selection
        /// highlight appears, while the base class still draws the check marks.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs pDrawItemEventArgs) {
            // super hack which remove selected (blue) colors and keep check-mark rendering
            // since there is no way to pass partial flag to the parent call we have to create new class with changed state
            DrawItemEventArgs drawItemEventArgs = new DrawItemEventArgs(pDrawItemEventArgs.Graphics,
                pDrawItemEventArgs.Font, new Rectangle(pDrawItemEventArgs.Bounds.Location, pDrawItemEventArgs.Bounds.Size),
                pDrawItemEventArgs.Index, DrawItemState.None, Color.Black, this.BackColor);

            base.OnDrawItem(drawItemEventArgs);
        }
    }
}
