/*
 * Shows NullValueText as the header of any group whose grouped value is null, using the grid's
 * CustomGroupDisplayText event. Groups with non-null values keep the grid's own text.
 */
using System;
using System.Windows.Interactivity;

using DevExpress.Xpf.Grid;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView {
    public class GroupValueNullBehavior : Behavior<GridControl> {
        public GroupValueNullBehavior() {
        }
        /// <summary>
        /// Defaults to empty, so null groups show a blank header unless this property is set.
        /// </summary>
        private string mNullValueText = String.Empty;

        public string NullValueText {
            get => this.mNullValueText;
            set => this.mNullValueText = value;
        }

        protected override void OnAttached() {
            this.AssociatedObject.CustomGroupDisplayText += this.onCustomGroupDisplayText;

            base.OnAttached();
        }

        private void onCustomGroupDisplayText(object pSender, CustomGroupDisplayTextEventArgs pEventArgs) {
            if (pEventArgs.Value != null) return;

            pEventArgs.DisplayText = this.NullValueText;
        }
    }
}
