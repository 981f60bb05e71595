/*
 * A PropertyGrid without a toolbar, sorted alphabetically, that wraps each selected object in a
 * SentinelTypeDescriptor so its properties pass through the sentinel descriptors.
 */
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.Components {
    public class SentinelPropertyGrid : PropertyGrid {
        public SentinelPropertyGrid() {
            this.InitializeComponent();
        }

        public new object SelectedObject {
            get {
                SentinelTypeDescriptor descriptor = base.SelectedObject as SentinelTypeDescriptor;
                if (descriptor != null) {
                    return descriptor.Object;
                }

                return null;
            }
            set {
                object selected = value;
                // Null becomes a blank object, so the grid shows no properties; the getter then
                // returns that blank object rather than null.
                if (value == null) {
                    selected = new object();
                }

                base.SelectedObject = new SentinelTypeDescriptor(selected);
            }
        }

        private void InitializeComponent() {
            this.ToolbarVisible = false;
            this.PropertySort = PropertySort.Alphabetical;
        }
    }
}
